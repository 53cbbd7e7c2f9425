/*
 * Keeps the per-tank state for one ATG controller link and the pending-work flags around it. Tanks
 * live in a dictionary keyed by tank id, and Tank() creates an entry the first time an id is asked
 * for. The getters turn cTank state into API models through the mapper that atg supplies. The POS
 * setters compare incoming values to the stored ones within a 0.001 tolerance, and they only
 * replace state and raise a per-tank ready-to-send flag when something changed. Initialize must
 * run after construction: it sets every update flag and resets the stopwatches and offline data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Valdelio.AtgNotification;
using Valdelio.Models;
using AutoMapper;
using System.Text.Json.Serialization;
using System.Diagnostics;
using Valdelio.Profiles;
using Valdelio.Dbsch;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Valdelio.Helpers;
using FluentFTP.Helpers;

namespace Valdelio.AtgManagers
{
	public partial class cTankManager
	{
		/// <summary>
		/// Seven seconds and one minute, in milliseconds.
		/// </summary>
		const int PosCommandDelayMs = 7000;
		const int PosCommandMaxDelayMs = 60000;

		/// <summary>
		/// Supplies the mapper, the database context and the config repository that the methods
		/// below depend on.
		/// </summary>
		private AtgTask atg;
		/// <summary>
		/// Raised by Initialize, and raised again by SetTankTestVendPos when a test-vend threshold
		/// is written to the database.
		/// </summary>
		public bool updateConfig { get; set; }
		public bool updateTankConfigs { get; set; }
		public bool updateSiteConfig { get; set; }
		public bool updateScheduledStaticTests { get; set; }
		public bool updateScheduledLldTests { get; set; }
		public bool updateOpenClose { get; set; }
		public bool updateScheduledOpenClose { get; set; }
		public bool rebootSystem { get; set; } = false;
		public bool ReadyToSendConfig { get; set; } = false;
		public bool ReadyToSendSpecialCommand { get; set; } = false;
		public bool ReadyToSendShiftStop { get; set; } = false;
		public bool ReadyToSendOpenClose { get; set; } = false;
		public bool ReadyToSendScheduledOpenClose { get; set; } = false;
		public bool ReadyToSendSiteConfig { get; set; } = false;
		public bool ReadyToSendDovnetDetectionRequest { get; set; } = false;
		public bool ReadyToSendScheduledTests { get; set; } = false;
		public bool ReadyToSendOfflineRequest { get; set; } = false;
		public bool ReadyToSendDiscoveryPnetDataRequest { get; set; } = false;
		public bool ReadyToSendDiscoveryPnet2DataRequest { get; set; } = false;
		public bool ReadyToSendDiscoveryPnetUDataRequest { get; set; } = false;
		public bool ReadyToSendDiscoveryDovnetDataRequest { get; set; } = false;
		public bool ReadyToSendDiscoveryIoDataRequest { get; set; } = false;
		public bool ReadyToSendCsldDataResetRequest { get; set; } = false;
		public bool ReadyToSendControllerFeatureSetRequest { get; set; } = false;
		public bool ReadyToSendSetTime { get; set; } = false;
		public int NumberOfTanks { get; set; }
		public int NumberOfTanksGrouped { get; set; }
		public bool updateLicense { get; set; } = true;
		const int discoveryDataTimeout = 900;	//15 min
		uint detectionDovnetRequestAddress;
		uint csldDataResetConfiguration = 0;
		string controllerFeatureSetData;
		private bool PbMaxTankCheck;
		private List<AtgNotification.sPnetModuleAddress> ReadyToSendDetectionRequest = new List<AtgNotification.sPnetModuleAddress>();
		
		private object PosCommandLock { get; set; } = new object();
		private long PosCommandTicksStart { get; set; }
		private long PosCommandTicksLast { get; set; }
		private Stopwatch SpecialCommandTimeout = new Stopwatch();
		private Stopwatch discoveryPnetDataTimeout = new Stopwatch();
		private Stopwatch discoveryPnet2DataTimeout = new Stopwatch();
		private Stopwatch discoveryPnetUDataTimeout = new Stopwatch();
		private Stopwatch discoveryDovnetDataTimeout = new Stopwatch();
		private Stopwatch discoveryIoDataTimeout = new Stopwatch();
		private long timetoSet = 0L;

		/// <summary>
		/// Guarded by lock(this) in Tank and TankList; the POS getters and setters check
		/// ContainsKey on it directly.
		/// </summary>
		private Dictionary<UInt32, cTank> tanks = new Dictionary<UInt32, cTank>();

		private List<uint> removedTanks = new List<uint>();

		/// <summary>
		/// Time of last live measurement data received from controller.
		/// </summary>
		public DateTime LastDataTime { get; set; } = DateTime.MinValue;

		/// <summary>
		/// Time of last "status" data received from controller.
		/// </summary>
		public DateTime LastStatusTime { get; set; } = DateTime.MinValue;

		private AtgNotification.sManagerData managerData = new AtgNotification.sManagerData();
		private AtgNotification.sValdelioControllerData controllerData = new AtgNotification.sValdelioControllerData();
		private AtgNotification.sProductLabels productLabels = new AtgNotification.sProductLabels();
		private AtgNotification.sSiteMapSetup siteMapSetup = new AtgNotification.sSiteMapSetup();
		private List<ProbeCommand> probeCommands = new List<ProbeCommand>(); // store all possible ProbeCommands

		private ShiftSettingsModel shiftSettings = new ShiftSettingsModel();
		private ScheduledOpenCloseSettingsModel ScheduledOpenCloseSettings = new ScheduledOpenCloseSettingsModel();
		public DetectionStatusModel detectionStatus = new DetectionStatusModel();
		private List<DetectionModel> detectionDevices = new List<DetectionModel>();
		private List<ScheduledTestModel> scheduledStaticTests = new List<ScheduledTestModel>();
		private List<ScheduledTestModel> scheduledLldTests = new List<ScheduledTestModel>();

		/// <summary>
		/// The 10 is only an initial capacity, not a limit on the number of segments.
		/// </summary>
		private List<SldSegment> sldSegments = new List<SldSegment>(10);
		private List<SldCounter> sldCounters = new List<SldCounter>();
		
		/// <summary>
		/// Makes the swap of a tank's TestVendPos and the write of its database threshold happen as
		/// one step in SetTankTestVendPos.
		/// </summary>
		private readonly object testvendLock = new object();

		private Queue<sDeliveryTankBookstock> bookstockQueue = new Queue<sDeliveryTankBookstock>();
		private readonly object bookstockLock = new object();

		private Stopwatch updatedAlarmsRecordsTank = new Stopwatch();
		public OfflineModel OfflineData = new OfflineModel();

		public DateTime LastShiftClosed = DateTime.MinValue;

		private DiagnosticModbusModel modbusDiagnostic = new DiagnosticModbusModel();

		/// <summary>
		/// Stores only the task reference; the update flags keep their defaults until Initialize is
		/// called.
		/// </summary>
		public cTankManager(AtgTask atgTask)
		{
			atg = atgTask;
		}

		/// <summary>
		/// Puts the manager back into a full-resend state: every configuration area is flagged for
		/// update, and any pending reboot is dropped.
		/// </summary>
		public void Initialize()
		{

			updateConfig = true;
			updateTankConfigs = true;
			updateSiteConfig = true;
			updateScheduledStaticTests = true;
			updateScheduledLldTests = true;
			updateOpenClose = true;
			updateScheduledOpenClose = true;
			rebootSystem = false;
			// Stopwatch.Stop halts the timer without clearing its elapsed time, so a later Start
			// continues from the old value rather than from zero.
			SpecialCommandTimeout.Stop();
			OfflineData.Reset();

			PosCommandTicksStart = 0;
			PosCommandTicksLast = 0;
			// Calling Start on a stopwatch that is already running has no effect, so a repeated
			// Initialize does not restart this timer.
			updatedAlarmsRecordsTank.Start();
			discoveryPnetDataTimeout.Stop();
			discoveryPnet2DataTimeout.Stop();
			discoveryPnetUDataTimeout.Stop();
			discoveryDovnetDataTimeout.Stop();
			discoveryIoDataTimeout.Stop();
		}
		/// <summary>
		/// Returns the tank for an id and creates it on first use, so a lookup with any id always
		/// succeeds. A new tank gets the id stamped into both Setup.Id and BookstockPos.TankId, so
		/// its setup and bookstock data carry the key they are stored under.
		/// </summary>
		public cTank Tank(UInt32 id)
		{
			lock (this)
			{
				if (tanks.ContainsKey(id))
				{
					return tanks[id];
				}
				tanks.Add(id, new cTank());

				tanks[id].Setup.Id = id;
				tanks[id].BookstockPos.TankId = id;
			}
			return tanks[id];
		}

		/// <summary>
		/// A copy of the tanks taken under the lock, to walk while other threads add tanks.
		/// </summary>
		private List<KeyValuePair<uint, cTank>> TankList()
		{
			lock (this)
			{
				return tanks.ToList();
			}
		}

		/// <summary>
		/// Seconds from a Unix timestamp until now. The result is negative for a timestamp in the
		/// future. For example, a timestamp taken 90 seconds ago returns 90. The offset conversion
		/// does not change the Unix seconds.
		/// </summary>
		private long ElapsedUnixSeconds(long timestamp)
		{
			DateTimeOffset now = DateTime.Now;
			now = now.ToUniversalTime();
			return now.ToUnixTimeSeconds()- timestamp;
		}

		/// <summary>
		/// Calls Tank(), so asking for an unknown id adds an empty tank to the manager. TankId and
		/// TankNumber are both filled from Setup.Id.
		/// </summary>
		public MeasurementModel GetTankData(uint tankId)
		{
			cTank tank = Tank(tankId);
			sTankLogicalData data = tank.Data;
			MeasurementModel tankData = atg.Mapper().Map<MeasurementModel>(data);
			tankData.TankId = tank.Setup.Id;
			tankData.TankNumber = tank.Setup.Id;
			tankData.MeasuredOn = tank.MeasuredOn;
			// RestoreTankAlarmStatus is tried only when the extended status is marked not valid.
			// The second test is still needed because the restore may leave it not valid, and in
			// that case the mapped probe fields are kept.
			if (tank.TankAlarm.AlarmStatusEx == DeviceConstants.DeviceStatusNotValid)
			{
				RestoreTankAlarmStatus(tankId); // does !NotValid
			}
			if (tank.TankAlarm.AlarmStatusEx != DeviceConstants.DeviceStatusNotValid)
			{
				tankData.ProbeStatusEx = tank.TankAlarm.AlarmStatusEx;
				// ProbeStatus carries only EventMask1 of the extended status; the full value goes
				// into ProbeStatusEx.
				tankData.ProbeStatus = tank.TankAlarm.AlarmStatusEx.EventMask1;
				tankData.AckStatus = tank.TankAlarm.AckStatus;
			}

			return tankData;
		}

		/// <summary>
		/// Maps the SLD test status only for tanks whose auto leak test type is SLD. For any other
		/// type, or when mapping yields null, an empty model is returned. In every case the tank's
		/// test type is copied in as an int.
		/// </summary>
		public SldLeakageModel GetSldTestStatus(uint tankId)
		{
			cTank tank = Tank(tankId);

			SldLeakageModel sldData = null;
            if(tank.Setup.AutoLeakTestType == eAutoLeakTestType.AUTO_LEAK_TEST_SLD)
            {
                sldData = atg.Mapper().Map<SldLeakageModel>(tank.SldTestStatus);
            }
            if(sldData == null)
            {
                sldData = new SldLeakageModel();
            }

			sldData.AutoLeakTestType = (int)tank.Setup.AutoLeakTestType;
			return sldData;
		}

		/// <summary>
		/// Same pattern as GetSldTestStatus: the broken-manifold data is mapped only for SLD tanks,
		/// and otherwise an empty model is returned.
		/// </summary>
		public TankManifoldBrokenModel GetManifoldBroken(uint tankId)
		{
			cTank tank = Tank(tankId);

			TankManifoldBrokenModel mfData = null;
            if(tank.Setup.AutoLeakTestType == eAutoLeakTestType.AUTO_LEAK_TEST_SLD)
            {
                mfData = atg.Mapper().Map<TankManifoldBrokenModel>(tank.ManifoldBroken);
            }
            if(mfData == null)
            {
                mfData = new TankManifoldBrokenModel();
            }
			return mfData;
		}

		/// <summary>
		/// Returns a new list, taken under the lock on sldSegments, holding the tank's segments in
		/// ascending Time order.
		/// </summary>
		public List<SldSegment> GetTankSldSegments(uint tankId)
		{
			lock (sldSegments)
			{
				return sldSegments
					.Where(x => x.TankId == tankId)
					.OrderBy(s => s.Time)
					.ToList();
			}
		}

		/// <summary>
		/// Each pair of fields reads the first counter matching this tank and one type code, taking
		/// its Value and Time. When no such counter exists, both fields fall back to 0. For
		/// example, with no type 0x07 entry for the tank, HighLeakRate and LastHighLeakRate are
		/// both 0.
		/// </summary>
		public SldCountersModel GetTankSldCounters(uint tankId)
		{
			SldCountersModel counters = new SldCountersModel();

			lock (sldCounters)
			{
				counters.TankNumber = tankId;

				counters.PassedTests = sldCounters.Where(x => x.TankId == tankId && x.Type == 0x00).FirstOrDefault()?.Value ?? 0;
				counters.LastPassed = sldCounters.Where(x => x.TankId == tankId && x.Type == 0x00).FirstOrDefault()?.Time ?? 0;

				counters.LeakDetected = sldCounters.Where(x => x.TankId == tankId && x.Type == 0x01).FirstOrDefault()?.Value ?? 0;
				counters.LastLeak = sldCounters.Where(x => x.TankId == tankId && x.Type == 0x01).FirstOrDefault()?.Time ?? 0;

				counters.Inconclusive = sldCounters.Where(x => x.TankId == tankId && x.Type == 0x1D).FirstOrDefault()?.Value ?? 0;
				counters.LastInconclusive = sldCounters.Where(x => x.TankId == tankId && x.Type == 0x1D).FirstOrDefault()?.Time ?? 0;
				
				counters.HighLeakRate = sldCounters.Where(x => x.TankId == tankId && x.Type == 0x07).FirstOrDefault()?.Value ?? 0;
				counters.LastHighLeakRate = sldCounters.Where(x => x.TankId == tankId && x.Type == 0x07).FirstOrDefault()?.Time ?? 0;

				counters.ProductGain = sldCounters.Where(x => x.TankId == tankId && x.Type == 0x08).FirstOrDefault()?.Value ?? 0;
				counters.LastProductGain = sldCounters.Where(x => x.TankId == tankId && x.Type == 0x08).FirstOrDefault()?.Time ?? 0;
				
				counters.InsufficientData = sldCounters.Where(x => x.TankId == tankId && x.Type == 0x0A).FirstOrDefault()?.Value ?? 0;
				counters.LastInsufficientData = sldCounters.Where(x => x.TankId == tankId && x.Type == 0x0A).FirstOrDefault()?.Time ?? 0;
				
				counters.HighTemperature = sldCounters.Where(x => x.TankId == tankId && x.Type == 0x02).FirstOrDefault()?.Value ?? 0;
				counters.LastHighTemperature = sldCounters.Where(x => x.TankId == tankId && x.Type == 0x02).FirstOrDefault()?.Time ?? 0;
				
				counters.BottomTemperature = sldCounters.Where(x => x.TankId == tankId && x.Type == 0x03).FirstOrDefault()?.Value ?? 0;
				counters.LastBottomTemperature = sldCounters.Where(x => x.TankId == tankId && x.Type == 0x03).FirstOrDefault()?.Time ?? 0;
				
				counters.TempNoise  = sldCounters.Where(x => x.TankId == tankId && x.Type == 0x04).FirstOrDefault()?.Value ?? 0;
				counters.LastTempNoise = sldCounters.Where(x => x.TankId == tankId && x.Type == 0x04).FirstOrDefault()?.Time ?? 0;
				
				counters.HeightNoise = sldCounters.Where(x => x.TankId == tankId && x.Type == 0x05).FirstOrDefault()?.Value ?? 0;
				counters.LastHeightNoise = sldCounters.Where(x => x.TankId == tankId && x.Type == 0x05).FirstOrDefault()?.Time ?? 0;
				
				counters.ThermalExpansion = sldCounters.Where(x => x.TankId == tankId && x.Type == 0x06).FirstOrDefault()?.Value ?? 0;
				counters.LastTermalExpansion = sldCounters.Where(x => x.TankId == tankId && x.Type == 0x06).FirstOrDefault()?.Time ?? 0;
				
				counters.HeightDifferential = sldCounters.Where(x => x.TankId == tankId && x.Type == 0x0B).FirstOrDefault()?.Value ?? 0;
				counters.LastHeightDifferential = sldCounters.Where(x => x.TankId == tankId && x.Type == 0x0B).FirstOrDefault()?.Time ?? 0;

				counters.ManifoldBroken = sldCounters.Where(x => x.TankId == tankId && x.Type == 0x0D).FirstOrDefault()?.Value ?? 0;
				counters.LastManifoldBroken = sldCounters.Where(x => x.TankId == tankId && x.Type == 0x0D).FirstOrDefault()?.Time ?? 0;
				
				counters.JumpCounter   = sldCounters.Where(x => x.TankId == tankId && x.Type == 0x0C).FirstOrDefault()?.Value ?? 0;
				counters.LastJumpCounter = sldCounters.Where(x => x.TankId == tankId && x.Type == 0x0C).FirstOrDefault()?.Time ?? 0;
				
				counters.NotEnoughSegments = sldCounters.Where(x => x.TankId == tankId && x.Type == 0x09).FirstOrDefault()?.Value ?? 0;
				counters.LastNotEnoughSegments = sldCounters.Where(x => x.TankId == tankId && x.Type == 0x09).FirstOrDefault()?.Time ?? 0;
			}

			return counters;
		}

		/// <summary>
		/// Returns null for a tank id that is not yet in the dictionary, instead of creating one as
		/// Tank() would.
		/// </summary>
		public TestVendPosModel GetTankTestVendPos(uint tankId)
		{
			TestVendPosModel testVendPos = null;

            if (tanks.ContainsKey(tankId))
            {
                testVendPos = new TestVendPosModel();
				cTank tank = Tank(tankId);
				testVendPos.TankNumber = tankId;
				testVendPos.VolumeEntered = tank.TestVendPos.VolumeEntered;
				testVendPos.Threshold = tank.Setup.TestVendThreshold;
			}
			return testVendPos;
		}

		/// <summary>
		/// The tank must exist in the database, looked up by TankNumber, or the call returns false.
		/// A change in VolumeEntered only raises the tank's send flag. The threshold is compared
		/// against the database value instead, and a change there is saved and triggers a config
		/// reload. The return value reports only that database change.
		/// </summary>
		public async Task<bool> SetTankTestVendPos(TestVendPosModel Data)
		{
			bool bModified = false;

			// The -1.0 values stay in the log line when the threshold or volume step is skipped.
			double old_thr = -1.0;
			double old_val = -1.0;

			var _context = atg.DbContext();
			var tank = await _context.Tanks.Where(r => r.TankNumber == Data.TankNumber).FirstOrDefaultAsync();
			if (tank == null)
			{
				return false;
			}
			else
			{
				var newTestVendPos = atg.Mapper().Map<sTestVendPos>(Data);

				cTank ptank = Tank(newTestVendPos.TankNumber);
				old_val = ptank.TestVendPos.VolumeEntered;
				// Example: a stored 20.0 and a new 20.0005 differ by less than 0.001, so no send
				// is flagged.
				if (Math.Abs(newTestVendPos.VolumeEntered - ptank.TestVendPos.VolumeEntered) > 0.001)
				{
					ptank.TestVendPos.VolumeEntered = newTestVendPos.VolumeEntered;
					ptank.ReadyToSendTestVendPosSet = true;					
				}
				lock (testvendLock)
				{
					// The whole incoming record replaces the stored one, so every field, the
					// threshold included, comes from the request.
					ptank.TestVendPos = newTestVendPos;
					// A negative threshold leaves the database untouched. A null database
					// threshold is compared as 0, so a new threshold of 0 against a null value
					// counts as unchanged.
					if (ptank.TestVendPos.Threshold >= 0)
					{
						old_thr = tank.TestVendThreshold ?? 0;
						if (Math.Abs(old_thr - ptank.TestVendPos.Threshold) > 0.001)
						{
							bModified = true;
						}
						if (bModified)
						{
							tank.TestVendThreshold = ptank.TestVendPos.Threshold;
							try
							{
								// Only the two exception types below are caught and logged. Any
								// other exception leaves the method, while after a caught one the
								// reload and flags still run.
								_context.SaveChanges();
							}
							catch (Microsoft.EntityFrameworkCore.DbUpdateConcurrencyException)
							{
								Logger.Log(Init.LoggerEventCode.ATG, Logger.Level.Info, "ATG: TestVend Sqlite exception");
							}
							catch(Microsoft.Data.Sqlite.SqliteException exp)
							{
								Logger.Log(Init.LoggerEventCode.ATG, Logger.Level.Info, "ATG: TestVend Sqlite exception " + exp.Message);
							}
							// Reloads the tank configuration and raises both config flags, so the
							// new threshold is sent to the controller.
							atg.ConfigRepository().ReloadTanks();
							updateConfig = true;
							updateTankConfigs = true;
						}
					}
				}
				Logger.Log(Init.LoggerEventCode.ATG, Logger.Level.Info, String.Format("ATG: New testvend param set - tank id:{0} th:{1}->({2}) val:{3}->({4}) ns:{5} db:{6}", 
					ptank.TestVendPos.TankNumber, 
					ptank.TestVendPos.Threshold, old_thr,
					ptank.TestVendPos.VolumeEntered, old_val,
					ptank.ReadyToSendTestVendPosSet, bModified));
			}
			return bModified;
		}

		/// <summary>
		/// Returns null when the tank id is not known yet; otherwise the stored bookstock is mapped
		/// into the model.
		/// </summary>
		public BookstockPosModel GetTankBookstockPos(uint tankId)
		{
			BookstockPosModel bookstockPos = null;

			if (tanks.ContainsKey(tankId))
			{
				var tank = Tank(tankId);
				bookstockPos = atg.Mapper().Map<BookstockPosModel>(tank.BookstockPos);
			}
			return bookstockPos;
		}
		/// <summary>
		/// Returns false for an unknown tank. Otherwise it returns true only when at least one of
		/// the four bookstock values differs from the stored one by more than 0.001.
		/// </summary>
		public bool SetTankBookstockPos (BookstockPosModel Data) {
			bool status = false;
			var newBookstock = atg.Mapper().Map<sDeliveryTankBookstock>(Data);
			if (!tanks.ContainsKey(newBookstock.TankId))
			{
				return false;
			}
			var ptank = Tank(newBookstock.TankId);

			// In each pair the value before the arrow is the new one and the value after it is the
			// one currently stored.
			Logger.Log(Init.LoggerEventCode.ATG, Logger.Level.Info,
				String.Format("ATG: New POS bookstock set - tank id:{0} b:{1}->{2} bt:{3}->{4} bd:{5}->{6} bdt:{7}->{8}",
					ptank.BookstockPos.TankId,
					newBookstock.Bookstock, ptank.BookstockPos.Bookstock,
					newBookstock.BookstockTemperature, ptank.BookstockPos.BookstockTemperature,
					newBookstock.BookstockDensity, ptank.BookstockPos.BookstockDensity,
					newBookstock.BookstockDensityTemperature, ptank.BookstockPos.BookstockDensityTemperature));

			if (Math.Abs(newBookstock.Bookstock - ptank.BookstockPos.Bookstock) > 0.001 ||
				Math.Abs(newBookstock.BookstockTemperature - ptank.BookstockPos.BookstockTemperature) > 0.001 ||
				Math.Abs(newBookstock.BookstockDensity - ptank.BookstockPos.BookstockDensity) > 0.001 ||
				Math.Abs(newBookstock.BookstockDensityTemperature - ptank.BookstockPos.BookstockDensityTemperature) > 0.001
				)
			{
				// The whole stored record is replaced, so fields that were not compared also take
				// the incoming values.
				ptank.BookstockPos = newBookstock;
				// Both fields are overwritten with fixed values whatever the request carried.
				ptank.BookstockPos.DeliveryStartUserTime = -1;
				ptank.BookstockPos.BookstockNet = -0.1;
				// Marks this tank's bookstock for sending to the controller.
				ptank.ReadyToSendBookstockPosSet = true;
				status = true;
			}
			return status;
		}
	}
}
