namespace Valdelio.AtgNotification;

/// <summary>
/// eRecType
/// </summary>
public enum eReconciliationRecordType
{
	/// <summary>
	/// Zero means no record type, so an unset field is not taken as daily.
	/// </summary>
	REC_NONE    = 0,

	REC_DAILY   = 1,
}
