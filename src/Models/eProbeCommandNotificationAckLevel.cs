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
	DATA_READY      = 3,

	///<summary> Queued by the API and not yet posted: the send loop takes it from here </summary>
	DATA_SERIAL_SENT = NEW_COMMAND,

	///<summary> The device answered "pending": its answer is polled from here </summary>
	REQUEST_SENT_ACK = DATA_PENDING
}
