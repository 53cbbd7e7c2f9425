namespace Valdelio.AtgNotification;

/// <summary>
/// Which shut down mode is requested.
/// </summary>
public enum eSystemShutDown
{
	/// <summary> normal operation </summary>
	SYSTEM_SHUT_DOWN_NO_REQUEST = 0,

	/// <summary> Configurations are stable</summary>
	SYSTEM_SHUT_DOWN_STABLE = 1,

	/// <summary> Request to reboot</summary>
	SYSTEM_SHUT_DOWN_REBOOT = 2,

	/// <summary> Request to free resources for download</summary>
	SYSTEM_SHUT_DOWN_DOWNLOAD = 3,

	/// <summary> machine is shuting down</summary>
	SYSTEM_SHUTING_DOWN = 4,
}
