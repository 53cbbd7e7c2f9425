/*
 * A blocking TCP client to a fixed local endpoint that exchanges JSON notifications, each ending
 * with the <EON> marker. Send writes one message and, when the notification is valid, waits for
 * the reply through Receive. Receive keeps leftover text in receivedData across calls, so a reply
 * split over several reads, or several replies in one read, come back one per call. StartClient
 * must run before Send or Receive, which both return Notification.Error while disconnected.
 * StopClient sets shutdown so that a Receive loop in progress stops.
 */
using System;
using System.Diagnostics;
using System.Text;
using Valdelio.Profiles;
using Valdelio.AtgNotification;
using System.Net.Sockets;
using System.Net;

namespace Valdelio.AtgNotification
{
    public class AtgSocketClient
    {
        /// <summary>
        /// Overall wait for a reply; each socket read inside Receive still times out after 500 ms.
        /// </summary>
        public const int ReceiveTimeoutDefault = 2000;                // in milliseconds
        /// <summary>
        /// Each read takes at most this many bytes; longer messages are assembled over several
        /// reads.
        /// </summary>
        public const int ReceiveBufferSize = 16384;                          // can receive one big clob notification

        /// <summary>
        /// True only when a socket exists and reports connected. Socket.Connected reflects the last
        /// I/O, so a dropped peer may only show after a failed send or receive.
        /// </summary>
        public bool Connected {
            get {
                if (sender == null || sender.Connected == false) return false; else return true;
            }
        }

        private Socket sender;
        private bool shutdown = false;

        private byte[] bytes = new byte[ReceiveBufferSize];
        /// <summary>
        /// Text received but not yet split at &lt;EON&gt;; StartClient clears it so data from an
        /// earlier connection is not parsed.
        /// </summary>
        private string receivedData = "";

    private bool diagnostic = false;
        public bool Diagnostic { get { return diagnostic; } set { diagnostic = value; } }

        /// <summary>
        /// Creates a new socket on each call and tries to connect. Failures are only logged,
        /// leaving Connected false for the caller to check.
        /// </summary>
        public void StartClient()
        {
            shutdown = false;
            receivedData = "";
            try
            {
                IPAddress ipAddress = IPAddress.Parse("127.0.0.1");
                IPEndPoint remoteEP = new IPEndPoint(ipAddress, 3901);
                sender = new Socket(ipAddress.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                try
                {
                    sender.Connect(remoteEP);
                    Logger.Log(Valdelio.Profiles.eLogModule.MODULE_ID_ALL, (diagnostic == true) ? Logger.Level.Debug1 : Logger.Level.Debug8, string.Format("Atg socket connected to {0}", sender.RemoteEndPoint.ToString()));
                }
                catch (ArgumentNullException ane)
                {
                    Logger.Log(Valdelio.Profiles.eLogModule.MODULE_ID_ALL, Logger.Level.Info, string.Format(" - ArgumentNullException : {0}", ane.ToString()));
                }
                catch (SocketException se)
                {
                    Logger.Log(Valdelio.Profiles.eLogModule.MODULE_ID_ALL, Logger.Level.Info, string.Format(" - SocketException : {0}", se.ToString()));
                }
                catch (Exception e)
                {
                    Logger.Log(Valdelio.Profiles.eLogModule.MODULE_ID_ALL, Logger.Level.Info, string.Format(" - Unexpected exception : {0}", e.ToString()));
                }
            }
            catch (Exception e)
            {
                Logger.Log(Valdelio.Profiles.eLogModule.MODULE_ID_ALL, Logger.Level.Info, e.ToString());
            }
        }

        /// <summary>
        /// Does nothing when not connected; otherwise it shuts down both directions, closes the
        /// socket and drops it, so Connected becomes false.
        /// </summary>
        public void StopClient()
        {
            if (!Connected)
                return;

            shutdown = true;
            sender.Shutdown(SocketShutdown.Both);
            sender.Close();
            sender = null;
        }

        public Notification Send(Notification notification, int milliSeconds = ReceiveTimeoutDefault)
        {
            if (!Connected)
                return Notification.Error;

            // Encoding.ASCII turns any non-ASCII character into '?'.
            byte[] msg = Encoding.ASCII.GetBytes(notification.ToJson() + "<EON>");

            if (!notification.IsEmpty())
            {
                Logger.Log(Valdelio.Profiles.eLogModule.MODULE_ID_ALL, (diagnostic == true) ? Logger.Level.Debug1 : Logger.Level.Debug8, string.Format("<=# {0} {1}", notification.Dispatch.ToString(), notification.NotifierId.ToString()));
                if (Encoding.ASCII.GetCharCount(msg) > 0)
                {
                    Logger.Log(Valdelio.Profiles.eLogModule.MODULE_ID_ALL, (diagnostic == true) ? Logger.Level.Debug1 : Logger.Level.Debug8, Encoding.ASCII.GetString(msg));
                }
            }
            // Send errors are logged, not returned; the method still goes on to wait for a reply.
            try
            {
                sender.SendTimeout = milliSeconds;
                int bytesSent = sender.Send(msg);
            }
            catch (SocketException se)
            {
                Logger.Log(Valdelio.Profiles.eLogModule.MODULE_ID_ALL, Logger.Level.Info, se.ToString());
            }

            // Notifications that fail IsValid are sent without waiting for a reply.
            if (!notification.IsValid())
                return Notification.Empty;

            return Receive(milliSeconds);
        }

        public Notification Receive(int milliSeconds = ReceiveTimeoutDefault)
        {
            if (!Connected)
                return Notification.Error;

            // Each blocking read is capped at 500 ms so the loop can check shutdown and the
            // overall deadline between reads.
            sender.ReceiveTimeout = 500;           // 500 miliseconds max
            Stopwatch watch = new Stopwatch();
            watch.Start();

            if (!Connected)
                return Notification.Error;

                while (true)
            {
                // Complete messages already in the buffer are returned before any new read.
                // Example: a buffer holding 'A<EON>B' yields A and keeps 'B' for the next call.
                int nSep = receivedData.IndexOf("<EON>");
                if (nSep > -1)
                {
                    string szJson = receivedData.Substring(0, nSep);
                    receivedData = receivedData.Substring((nSep + 5)); //  5 is the length of <EON>

                    Notification notification = (Notification)Notification.Create(szJson);
                    if (!notification.IsEmpty())
                    {
                        // Frequent tank, sensor and line data are logged only when the module
                        // level is Debug9 or higher.
                        if (((int)Logger.ModuleLevel(eLogModule.MODULE_ID_ALL) >= (int)Logger.Level.Debug9) ||
                            ((notification.NotifierId != eNotifierId.NID_LOGICAL_TANK_DATA)
                            && (notification.NotifierId != eNotifierId.NID_LOGICAL_SENSOR_DATA)
                            && (notification.NotifierId != eNotifierId.NID_LOGICAL_LINE_DATA)))
                        {
                            Logger.Log(Valdelio.Profiles.eLogModule.MODULE_ID_ALL, (diagnostic == true) ? Logger.Level.Debug1 : Logger.Level.Debug8, string.Format("+=> {0} /{1}", notification.NotifierId.ToString(), notification.Date.ToString()));
                            if (!string.IsNullOrEmpty(szJson))
                            {
                                Logger.Log(Valdelio.Profiles.eLogModule.MODULE_ID_ALL, (diagnostic == true) ? Logger.Level.Debug1 : Logger.Level.Debug8, szJson);
                            }
                        }
                    }
                    return notification;
                }

                int bytesRec = 0;
                try
                {
                    // Reading sender once into a local means the null check and the Receive call
                    // use the same reference.
                    Socket socket = sender;
                    if (socket == null)
                        break;
                    bytesRec = socket.Receive(bytes, ReceiveBufferSize, SocketFlags.None);
                }
                catch (ObjectDisposedException)
                {
                    break;
                }
                catch (SocketException se)
                {
                    // Errors with code 110 are not logged; other socket errors are logged, and the
                    // loop continues either way.
                    if (se != null && se.ErrorCode != 110)
                    {
                        Logger.Log(Valdelio.Profiles.eLogModule.MODULE_ID_ALL, Logger.Level.Info, string.Format("{0}", se.ToString()));
                    }
                }

                if (shutdown)
                {
                    // error - client wants to exit and our thread is hunging in WaitOne
                    break;
                }

                // A read that returns zero bytes, whether from a timeout or a closed peer, only
                // ends the loop after the overall milliSeconds deadline.
                if (bytesRec == 0)
                {
                    if (watch.Elapsed.TotalMilliseconds > milliSeconds)
                    {
                        // can take up to 2 seconds  for 10 tanks set with delivery
                        break;
                    }
                }

                if (bytesRec > 0)
                {
                    receivedData += Encoding.ASCII.GetString(bytes, 0, bytesRec);
                }
            }

            // Timeout, shutdown and a disposed socket all return Empty, and any partial data stays
            // buffered.
            return Notification.Empty;
        }
    }
}
