namespace Valdelio.AtgNotification;

public enum eProductExpansionAlgo
{
	/// <summary>
	/// Numbering starts at 6, so zero is not a defined member. A default value of this type matches
	/// no algorithm.
	/// </summary>
	TANK_TEA_REGULAR = 6,
	TANK_TEA_LINEAR	 = 7,
}
