namespace Valdelio.AtgNotification;

public enum eProductExpansionAlgo
{
	/// <summary>
	/// Numbering starts at 6, so zero is not a defined member. A default value of this type matches
	/// no algorithm.
	/// </summary>
	TANK_TEA_REGULAR = 6,
	TANK_TEA_LINEAR	 = 7,

	/// <summary>
	/// The name the tank setup converter uses for a product whose algorithm is not regular: the
	/// products' only other algorithm is linear (TankConstants.ThermalExpansionAlgorithmLinear).
	/// </summary>
	TANK_TEA_API_615_6B_6D = TANK_TEA_LINEAR,
}
