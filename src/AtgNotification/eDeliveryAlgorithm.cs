namespace Valdelio.AtgNotification;

/// <summary>
/// Values of sManagerData.TankDeliveryAlgorithm (a byte). Stable is the 0 default; fast is the
/// quick algorithm, AtgConstant.DELIVERY_ALGORITHM_QACR.
/// </summary>
public static class eDeliveryAlgorithm
{
	public const byte ETDeliveryAlgorithmStable = 0;
	public const byte ETDeliveryAlgorithmFast = (byte)AtgConstant.DELIVERY_ALGORITHM_QACR;
}
