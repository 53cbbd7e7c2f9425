namespace Valdelio.Models;

/// <summary>
/// Beta Calibration Status Enum
/// </summary>
public enum eBetaCalibrationStatus
{
	/// <summary>
	/// Zero means never calibrated, which is also the default for a new record.
	/// </summary>
	UNINITIANILZED	= 0,
	CALIBRATED		= 1,
	IN_PROGRESS		= 2,
	MANUAL_STOP		= 3
}
