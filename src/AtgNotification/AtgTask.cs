/*
 * Owns the socket client and the five managers and runs one polling step per Work call. A step
 * restarts the socket after 300 s without a valid notification and reconnects, reinitializing
 * every manager, when the link is down. It then lets one manager send a request, sends an empty
 * heartbeat every 3 s when nothing went out, and passes the next received notification to
 * Received. Initialize must run before Work, which reads its stopwatches. The other public methods
 * forward to the AtgService given to the constructor.
 */
using Valdelio.Profiles;
using Valdelio.AtgNotification;
using System.Net.Sockets;
using AutoMapper;
using System.Diagnostics;
using Microsoft.Extensions.Configuration;
using Valdelio.Services;
using Valdelio.Dbsch;
using Valdelio.Models;
using Valdelio.Repositories;
using Valdelio.AtgManagers;

namespace Valdelio.AtgNotification
{
    public class AtgTask
    {
        public AtgSocketClient Socket { get; set; }
        public IConfiguration Config { get; set; }

        public cTankManager TankManager { get; set; }
        public cSensorManager SensorManager { get; set; }
        public cLineManager LineManager { get; set; }
        public cEventBufferManager EventBufferManager { get; set; }
        public cActionManager ActionManager { get; set; }

        private AtgService _atgService;

        public string SoftwareVersion()
        {
            return _atgService.SoftwareVersion();
        }

        public DataContext DbContext()
        {
            return _atgService.DbContext();
        }

        public AutoMapper.IMapper Mapper()
        {
            return _atgService.Mapper();
        }

        public ReportService ReportService()
        {
            return _atgService.ReportService();
        }

        public IConfigurationRepository ConfigRepository()
        {
            return _atgService.ConfigRepository();
        }

        public void AckAlarms()
        {
            _atgService.AckAlarms();
        }

        private Stopwatch heartbeatTimeout;        // counter for exising heartbeat
        private Stopwatch healthTimeout;           // elapsed time since last transaction
        private Stopwatch debugTimeout;

        /// <summary>
        /// Connection state from the previous step, so a disconnect is logged only once.
        /// </summary>
        private bool lastSocketState;
        /// <summary>
        /// Counts SendRequests calls so TankManager can be moved back every tenth call.
        /// </summary>
        private uint sentRequestCnt;

        public AtgTask(AtgService atgService, AtgSocketClient socket, IConfiguration config)
        {
            _atgService = atgService;
            Socket = socket;
            Config = config;

            TankManager = new cTankManager(this);
            SensorManager = new cSensorManager(this);
            LineManager = new cLineManager(this);
            EventBufferManager = new cEventBufferManager(this);
            ActionManager = new cActionManager(this);
        }

        public void Initialize()
        {
            heartbeatTimeout = new Stopwatch();
            heartbeatTimeout.Start();
            healthTimeout = new Stopwatch();
            healthTimeout.Start();
            debugTimeout = new Stopwatch();
            debugTimeout.Start();
        }

        public void Deinitialize()
        {
        }

        /// <summary>
        /// Called after each successful connect, so every manager starts its requests over;
        /// ActionManager, for example, resends config and actions.
        /// </summary>
        public void ReinitializeManagers()
        {
            TankManager.Initialize();
            SensorManager.Initialize();
            LineManager.Initialize();
            EventBufferManager.Initialize();
            ActionManager.Initialize();
        }

        public bool Work()
        {
            // Only valid received notifications restart healthTimeout, so 300 s without one forces
            // a reconnect on the following steps.
            if (healthTimeout.Elapsed.TotalSeconds > 300)
            {
                Socket.StopClient();
                healthTimeout.Restart();            // try to restart
                Logger.Log(eLogModule.MODULE_ID_ATG, Logger.Level.Error, "Atg socket restart");
                lastSocketState = false;
                System.Threading.Thread.Sleep(1000); // sleep 1 second before retry
            }

            if (debugTimeout.Elapsed.TotalSeconds > 180)
            {
                debugTimeout.Restart();
                Logger.Log(eLogModule.MODULE_ID_ATG, Logger.Level.Error, string.Format("Atg {0}connected -> ver:{1}", lastSocketState ? "" : "dis", Logger.SoftVersion));
            }

            if (!Socket.Connected)
            {
                if (lastSocketState)
                {
                    Logger.Log(eLogModule.MODULE_ID_ATG, Logger.Level.Error, "Atg socket disconnected");
                }

                lastSocketState = false;

                Socket.StartClient();

                // A failed connect sleeps 3 s and returns false; the next Work call tries again.
                if (!Socket.Connected)
                {
                    System.Threading.Thread.Sleep(3000); // wait 3 seconds
                    return false;
                }

                lastSocketState = true;
                ReinitializeManagers();

                Logger.Log(eLogModule.MODULE_ID_ATG, Logger.Level.Error, "Atg socket connected");
            }

            // The empty keep-alive goes out at most once every 3 s, and only on steps where no
            // manager sent anything.
            if (!SendRequests())
            {
                if (heartbeatTimeout.Elapsed.TotalMilliseconds > 3000)
                {
                    heartbeatTimeout.Restart();
                    Socket.Send(Notification.Empty);
                }
            }

            // An extra receive on each step handles notifications not consumed as replies; it
            // waits up to the default timeout when nothing arrives.
            Received(Socket.Receive());

            return true;
        }

        /// <summary>
        /// At most one manager sends per step. TankManager goes first except on every tenth call,
        /// when it moves to the end so the others get a turn. Example: calls 1 to 9 try tanks
        /// first, and call 10 starts with sensors.
        /// </summary>
        public bool SendRequests()
        {
            bool bSent = false;

            sentRequestCnt++;

            if (sentRequestCnt % 10 != 0)
            {
                if (TankManager.SendRequests()) bSent = true;
            }
            if (!bSent) { if (SensorManager.SendRequests()) bSent = true; }
            if (!bSent) { if (LineManager.SendRequests()) bSent = true; }
            if (!bSent) { if (EventBufferManager.SendRequests()) bSent = true; }
            if (!bSent) { if (ActionManager.SendRequests()) bSent = true; }
            if (!bSent) { if (TankManager.SendRequests()) bSent = true; }

            return bSent;
        }

        /// <summary>
        /// ActionManager.Work runs before the validity check, so the speaker timeout is checked
        /// even for empty or error results.
        /// </summary>
        public void Received(Notification notification)
        {
            ActionManager.Work();

            if (!notification.IsValid())
                return;

            healthTimeout.Restart();

            TankManager.Received(notification);
            SensorManager.Received(notification);
            LineManager.Received(notification);
            EventBufferManager.Received(notification);
            ActionManager.Received(notification);
        }

        public void EltanoSendAlarmRequest()
        {
            _atgService.EltanoSendAlarmRequest();
        }

        public void AnywhereSendAlarmRequest()
        {
            _atgService.AnywhereSendAlarmRequest();
        }

        public void AnywhereSendDeliveryRequest()
        {
            _atgService.AnywhereSendDeliveryRequest();
        }
    }
}
