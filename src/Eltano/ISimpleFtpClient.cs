/*
 * Contract for an FTP client whose connect, disconnect and upload calls each report their result
 * as a bool.
 */
namespace Valdelio.Eltano;

public interface ISimpleFtpClient
{
	bool Connect();
	bool IsConnected();
	bool Disconnect();
	bool Upload(string localFile, string remoteFile);
	bool UploadString(string local, string remoteFile);
}
