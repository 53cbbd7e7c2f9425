/*
 * Offers the same ISimpleFtpClient contract over SSH with SSH.NET's SftpClient, built from
 * SimpleFtpClientConfig. The constructor creates the client once; Connect opens it with up to
 * three tries and the uploads reuse that session. Errors are logged under Logger.MIdFtpCli and
 * surface only as a false return. The Passive setting plays no part here.
 */
using Renci.SshNet;
using Renci.SshNet.Common;

namespace Valdelio.Eltano
{
    public class SimpleSFtpClient : ISimpleFtpClient
    {
        private SimpleFtpClientConfig   _config;
        /// <summary>
        /// Taken only by Upload and UploadString, so transfers on the single SFTP session never
        /// overlap.
        /// </summary>
        private readonly object         ftpLock = new object();

        private SftpClient              _sftpClient;

        public SimpleSFtpClient(SimpleFtpClientConfig ftpConfig)
        {
            _config = ftpConfig;

            // Failures creating the client are logged instead of thrown.
            try
            {
                _sftpClient = new SftpClient(
                _config.Host, 
                _config.Port,
                _config.User, 
                _config.Password);
            }
            catch (Exception ex)
            {
                Logger.Log(Logger.MIdFtpCli, Logger.Level.Info,  $"SimpleSFtpClient error: {ex.Message}");
            }
        }

        public bool Connect()
        {
            Logger.Log(Logger.MIdFtpCli, Logger.Level.Info, $"Eltano: Connecting: {_config.Host + ":" + _config.Port.ToString()} St:{_sftpClient.IsConnected}");
            // The 60-second timeout is applied on every call, even when already connected.
            _sftpClient.ConnectionInfo.Timeout = TimeSpan.FromSeconds(60);

            if (!_sftpClient.IsConnected)
            {
                // Up to three attempts, ending early once IsConnected turns true; each exception
                // is logged before the next try.
                for (int i=0; i<3; i++)
                {
                    try
                    {
                        _sftpClient.Connect();
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(Logger.MIdFtpCli, Logger.Level.Info,  $"SimpleSFtpClient Connect error: {ex.Message}");
                    }
                    if (_sftpClient.IsConnected) break;
                }
            }

            // Only failure is logged here; a successful connect is not.
            if (!_sftpClient.IsConnected)
            {
                Logger.Log(Logger.MIdFtpCli, Logger.Level.Info,  $"Eltano: can't connect: {_config.Host + ":" + _config.Port.ToString()}");
            }

            return _sftpClient.IsConnected;
        }

        public bool IsConnected()
        {
            return _sftpClient.IsConnected;
        }

        public bool Disconnect()
        {
            bool rtn = true;

            // An already closed session is skipped, so the call returns true and still logs the
            // disconnect.
            if (_sftpClient.IsConnected)
            {
                try
                {
                    _sftpClient.Disconnect();
                }
                catch (Exception ex)
                {
                    rtn = false;
                    Logger.Log(Logger.MIdFtpCli, Logger.Level.Info,  $"SimpleSFtpClient Disconnect error: {ex.Message}");
                }
            }

            Logger.Log(Logger.MIdFtpCli, Logger.Level.Info,  $"Eltano: Disconnected: {_config.Host + ":" + _config.Port.ToString()}");

            return rtn;
        }

        public bool Upload(string localFile, string remoteFile)
        {
            bool rtn = true;

            lock (ftpLock)
            {
                try
                {
                    // A missing or unreadable local file fails here and returns false before any
                    // remote call; using closes the stream after the transfer.
                    using (FileStream fileStream = File.OpenRead(localFile))
                    {
                        // true allows an existing remote file to be overwritten; null means no
                        // progress callback.
                        _sftpClient.UploadFile(fileStream, remoteFile, true, null);
                    }
                }
                catch (Exception ex)
                {
                    rtn = false;
                    Logger.Log(Logger.MIdFtpCli, Logger.Level.Info,  $"SimpleSFtpClient Upload error: {ex.Message}");
                }
            }

            return rtn;
        }
        

        public bool UploadString(string local, string remoteFile)
        {
            bool rtn = true;
            
            lock (ftpLock)
            {
                try
                {
                    // Writes the whole string in one call and appends to any existing remote file,
                    // unlike the FTP version, whose first chunk overwrites.
                    _sftpClient.AppendAllText(remoteFile, local);
                }
                catch (Exception ex)
                {
                    rtn = false;
                    Logger.Log(Logger.MIdFtpCli, Logger.Level.Info,  $"SimpleSFtpClient UploadString error: {ex.Message}");
                }
            }

            return rtn;
        }
    }
}
