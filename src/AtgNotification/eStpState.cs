namespace Valdelio.AtgNotification;

/// <summary>
/// For Submersible Turbine pump/valve State Notifiers
/// </summary>
public enum eStpState
{
	/// <summary>
	/// Unlike eOutputState, unknown here is 2 and there is no flash state.
	/// </summary>
	STP_STATE_OFF       = 0,
	STP_STATE_ON        = 1,
	STP_STATE_UNKNOWN   = 2
}
