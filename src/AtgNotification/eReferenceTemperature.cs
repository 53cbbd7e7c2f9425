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

	/// <summary>
	/// The names the tank manager profile uses. The gauge has no 60 °F reference and 60 °F is
	/// 15.6 °C, not 20 °C, so it takes the nearest one, 15 °C.
	/// </summary>
	ETReferenceTemp15C = T_15_CENTIGRADE,
	ETReferenceTemp60F = T_15_CENTIGRADE,
}
