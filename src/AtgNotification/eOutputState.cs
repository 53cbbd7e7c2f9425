namespace Valdelio.AtgNotification;

/// <summary>
///  For Output Notifiers
/// </summary>
public enum eOutputState
{
	/// <summary>
	/// Zero, so a default eOutputState reads as off.
	/// </summary>
	OUTPUT_STATE_OFF = 0,
	OUTPUT_STATE_ON = 1,
	OUTPUT_STATE_FLASH = 2,
	OUTPUT_STATE_UNKNOWN = 3,
}
