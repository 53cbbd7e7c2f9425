/*
 * Wraps a FluentFTP client so callers can connect, upload a local file or an in-memory string to a
 * remote path, and disconnect, getting a bool back instead of an exception. The constructor builds
 * one FtpClient from SimpleFtpClientConfig and every other method reuses it. Connect is meant to
 * succeed before uploads. Errors are logged under Logger.MIdFtpCli and reported as false. Only the
 * two upload methods take ftpLock, so concurrent uploads through one instance run one after
 * another.
 */
using System.Text;
using FluentFTP;

namespace Valdelio.Eltano
{
    /// <summary>
    /// Connection settings shared by the FTP and SFTP clients; only the FTP client's Connect reads
    /// Passive.
    /// </summary>
    public class SimpleFtpClientConfig
    {
        public string   Host        { get; set; }
        public int      Port        { get; set; }
        public string   User        { get; set; }
        public string   Password    { get; set; }
        public bool     Passive     { get; set; }
    }

    public class SimpleFtpClient : ISimpleFtpClient
    {
        private SimpleFtpClientConfig   _config;
        /// <summary>
        /// Held by Upload and UploadString so that only one transfer uses the shared connection at
        /// a time.
        /// </summary>
        private readonly object         ftpLock = new object();

        private FtpClient               _ftpClient;

        public SimpleFtpClient(SimpleFtpClientConfig ftpConfig)
        {
            _config = ftpConfig;

            // Construction errors are logged rather than thrown, so the caller still gets an
            // object back.
            try
            {
                _ftpClient = new FtpClient(
                 _config.Host, 
                _config.User, 
                _config.Password, 
                0, 
                null)
                {
                    Port = _config.Port
                };
            }
            catch (Exception ex)
            {
                Logger.Log(Logger.MIdFtpCli, Logger.Level.Info,  $"SimpleFtpClient error: {ex.Message}");
            }
        }

        public bool Connect()
        {
            // Logs at Info only when a real connection attempt follows; an already-open connection
            // is logged at Debug6.
            Logger.Log(Logger.MIdFtpCli, _ftpClient.IsConnected ? Logger.Level.Debug6 : Logger.Level.Info, $"Eltano: Connecting: {_config.Host + ":" + _config.Port.ToString()} st:{_ftpClient.IsConnected}");

            if (!_ftpClient.IsConnected)
            {
                // Timeout (60 s) and data-connection mode are set only before a fresh connect:
                // Passive selects AutoPassive, otherwise active EPRT.
                _ftpClient.Config.ConnectTimeout = 60000;
                _ftpClient.Config.DataConnectionType = _config.Passive ? FtpDataConnectionType.AutoPassive : FtpDataConnectionType.EPRT;

                // Makes up to three attempts and stops after the first one that leaves IsConnected
                // true; each thrown error is logged and the loop moves on.
                for (int i=0; i<3; i++)
                {
                    Logger.Log(Logger.MIdFtpCli, Logger.Level.Debug6,  $"Eltano: Connecting: {_config.Host + ":" + _config.Port.ToString()} {i}");
                    try
                    {
                        _ftpClient.Connect();
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(Logger.MIdFtpCli, Logger.Level.Info,  $"SimpleFtpClient Connect error: {ex.Message}");
                    }
                    if (_ftpClient.IsConnected) break;
                }
            }

            if (!_ftpClient.IsConnected)
            {
                Logger.Log(Logger.MIdFtpCli, Logger.Level.Info,  $"Eltano: can't connect: {_config.Host + ":" + _config.Port.ToString()}");
            }
            else
            {
                Logger.Log(Logger.MIdFtpCli, Logger.Level.Debug6,  $"Eltano: connected: {_config.Host + ":" + _config.Port.ToString()}");
            }

            // Returns the library's live state, so it is true when the connection was already open
            // on entry.
            return _ftpClient.IsConnected;
        }

        public bool IsConnected()
        {
            return _ftpClient.IsConnected;
        }

        public bool Disconnect()
        {
            bool rtn = true;

            // An already closed client is skipped, so the call still returns true and still logs
            // the disconnect.
            if (_ftpClient.IsConnected)
            {
                try
                {
                    _ftpClient.Disconnect();
                    
                }
                catch (Exception ex)
                {
                    rtn = false;
                    Logger.Log(Logger.MIdFtpCli, Logger.Level.Info,  $"SimpleFtpClient Disconnect error: {ex.Message}");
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
                    // Overwrite replaces an existing remote file; the final true asks FluentFTP to
                    // create missing remote directories.
                    _ftpClient.UploadFile(localFile, remoteFile, FtpRemoteExists.Overwrite, true);
                }
                catch (Exception ex)
                {
                    rtn = false;
                    Logger.Log(Logger.MIdFtpCli, Logger.Level.Info,  $"SimpleFtpClient Upload error: {ex.Message}");
                }
            }

            return rtn;
        }

        /// <summary>
        /// Sends the string in chunks of 64 KiB characters (not bytes), each encoded with
        /// Encoding.Default; the first chunk overwrites the remote file and later chunks append.
        /// For 150,000 characters that is 65,536 overwritten, 65,536 appended, then 18,928
        /// appended, after which counter reaches 150,000 and the loop breaks.
        /// </summary>
        public bool UploadString(string local, string remoteFile)
        {
            bool rtn = true;
            int byteCount;
            int counter     = 0;
            int blockSize   = 64 * 1024;

            lock (ftpLock)
            {
                try
                {
                    // An empty string gives charCount 0 and byteCount 0, so the loop never runs
                    // and the method returns true without contacting the server.
                    int charCount = ((local.Length - counter) <= blockSize) ? (local.Length - counter) : blockSize;
                    byteCount = Encoding.Default.GetByteCount(local, counter, charCount);
                    byte[] bblock = new byte[byteCount];
                    byteCount = Encoding.Default.GetBytes(local, counter, charCount, bblock, 0);

                    while (byteCount != 0)
                    {
                        _ftpClient.UploadBytes(bblock, remoteFile, counter == 0 ? FtpRemoteExists.Overwrite : FtpRemoteExists.AddToEnd, true);
                        counter = counter + charCount;

                        // Stops once every character has been sent, before another slice is
                        // computed.
                        if (counter >= local.Length) break;

                        charCount = ((local.Length - counter) <= blockSize) ? (local.Length - counter) : blockSize;
                        byteCount = Encoding.Default.GetByteCount(local, counter, charCount);
                        bblock = new byte[byteCount];
                        byteCount = Encoding.Default.GetBytes(local, counter, charCount, bblock, 0);
                    }
                    
                }
                catch (Exception ex)
                {
                    rtn = false;
                    Logger.Log(Logger.MIdFtpCli, Logger.Level.Info,  $"SimpleFtpClient UploadString error: {ex.Message}");
                }
            }

            return rtn;
        }
    }
}
