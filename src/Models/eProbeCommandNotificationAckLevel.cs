namespace Valdelio.Models;

/// <summary>
/// The stages are ordered. A command moves from 0 to 3 as the exchange with the device progresses.
/// </summary>
public enum eProbeCommandNotificationAckLevel
{
	///<summary> New cmd  </summary>                     
	NEW_COMMAND     = 0,

	///<summary> Request has sent and waiting for device's response</summary> 
	REQUEST_SENT    = 1,

	///<summary> Request has got and wait for data</summary>                   
	DATA_PENDING    = 2,

	///<summary> Response data came  </summary>                         
	DATA_READY      = 3
}
