namespace Valdelio.AtgNotification;

/// <summary>
/// Which Temperature will be used For all temperature calculation
/// </summary>
public enum eReferenceTemperature
{
	/// <summary>
	/// Zero selects 15 °C, so an unset setting falls back to that reference.
	/// </summary>
	T_15_CENTIGRADE = 0,
	T_20_CENTIGRADE = 1,
}
