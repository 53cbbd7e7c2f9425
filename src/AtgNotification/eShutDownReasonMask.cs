namespace Valdelio.AtgNotification;

/// <summary>
/// Bits of the line setup's ShutdownEnableMask. REASON_NONE is bit 0, the bit the line profiles
/// always set in the stored mask.
/// </summary>
public enum eShutDownReasonMask
{
	REASON_NONE = 0x01,
}
