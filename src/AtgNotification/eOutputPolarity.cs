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
}
