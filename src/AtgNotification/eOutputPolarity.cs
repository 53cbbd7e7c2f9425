namespace Valdelio.AtgNotification;

/// <summary>
///  For Output Notifiers
/// </summary>
public enum eOutputPolarity
{
	///<summary> No change </summary>
	POLARITY_NO_CHANGE = 0,
	///<summary> neutral / Dry Contact</summary>
	POLARITY_POSITIVE = 1,
	///<summary> inverted / status </summary>
	POLARITY_NEGATIVE = 2,

	///<summary> The names the relay and tank setup converters use: inverted is negative, normal positive </summary>
	eOPNormallyClosed = POLARITY_NEGATIVE,
	eOPNormalyOpen = POLARITY_POSITIVE,
	POLARITY_INVERT = POLARITY_NEGATIVE,
}
