/*
 * Keeps a local database in step with the event buffers held by the ATG: it asks for each buffer's
 * list of sequence ids, compares that list with FileRecords rows, then fetches the missing or
 * not-yet-final records one at a time, maps them to models and saves them. SendRequests is the
 * polling step: Synchronize first turns pending flags into list requests, then list, item and
 * shift requests go out over atg.Socket and successful responses are handed to atg.Received.
 * Received handles incoming notifications. A minute tick queues a refresh of all buffers every
 * fifth minute, and a list-change notice queues one buffer. A list status sets the items to fetch
 * through SynchronizeRecords. Each record is saved by its Save*ToDb method and then marked in
 * FileRecords by SaveFileRecordToDb. Shift reports that arrive soon after a shift closure are
 * grouped for up to ten minutes so they go out as one notification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using Microsoft.EntityFrameworkCore;

using Valdelio.Dbsch;
using Valdelio.Models;
using Valdelio.AtgNotification;

namespace Valdelio.AtgManagers
{
    /// <summary>
    /// Holds one buffer object per event kind. Each buffer keeps the last record received for that
    /// kind, the record's device type and address, and the request flags and pending items that
    /// SendRequests works through.
    /// </summary>
    public class cEventBufferManager
    {
        /// <summary>
        /// Owning task, which supplies the mapper, socket, database context, report service and the
        /// tank, sensor and line managers used throughout.
        /// </summary>
        AtgTask atg;
        /// <summary>
        /// Set by Initialize and consumed once by Synchronize, which moves it into
        /// ReadyToSendConfig so the subscriptions are sent on the next SendRequests.
        /// </summary>
        public bool updateConfig { get; set; }
        /// <summary>
        /// Stays true until both subscribe requests succeed, so a failed subscription is retried on
        /// every later SendRequests call.
        /// </summary>
        public bool ReadyToSendConfig { get; set; }
        /// <summary>
        /// Each buffer is overwritten by every record of its kind, and the Get* methods read from
        /// it, so a buffer must be filled before its Get* method is called.
        /// </summary>
        cDeliveryBuffer deliveryBuffer = new cDeliveryBuffer();
        cTltBuffer tltBuffer = new cTltBuffer();
        cAlarmBuffer alarmBuffer = new cAlarmBuffer();
        cShiftBuffer shiftBuffer = new cShiftBuffer();
        cHourlyReconciliationBuffer hourlyBuffer = new cHourlyReconciliationBuffer();
        cPeriodicReconciliationBuffer dailyBuffer = new cPeriodicReconciliationBuffer();
        cLldLeakTestBuffer lldLeakBuffer = new cLldLeakTestBuffer();
        cSldLeakTestBuffer sldLeakBuffer = new cSldLeakTestBuffer();
        cSldLeakTestDiagBuffer sldLeakDiagBuffer = new cSldLeakTestDiagBuffer();

        /// <summary>
        /// Starts at -1. At -1 a minute tick does not refresh, because -1 % 5 is -1 in C#, and the
        /// tick then moves it to 0. From 0 on, ticks arriving at values 0, 5, 10 and so on queue a
        /// full refresh. The value is still -1 only if NID_EVENT_LIST_CHANGED arrives before any
        /// minute tick.
        /// </summary>
        int minuteUpdateBufferStep = -1;
        /// <summary>
        /// Database ids of shift rows saved while a shift-closure window is open. It is emptied
        /// when its count reaches NumberOfTanksGrouped, or by SendRequests once the window is ten
        /// minutes old.
        /// </summary>
        List<long> receivedShiftsList = new List<long>();

        /// <summary>
        /// Event types whose buffer list should be requested again. Duplicates do no harm, because
        /// Synchronize only checks membership with Exists and then clears the list.
        /// </summary>
        List<eEventType> updateBuffersList = new List<eEventType>();
        /// <summary>
        /// Stores the owning task only; nothing is requested until Initialize arms the first cycle.
        /// </summary>
        public cEventBufferManager(AtgTask atgTask)
        {
            this.atg = atgTask;
        }
        /// <summary>
        /// Arms both the subscriptions and a full buffer refresh, which the next SendRequests call
        /// acts on.
        /// </summary>
        public void Initialize()
        {
            updateConfig = true;
            SetAllUpdateBufferRequest();
        }
        /// <summary>
        /// Replaces anything pending with all nine event types, so the next Synchronize raises the
        /// list-request flag on every buffer.
        /// </summary>
        private void SetAllUpdateBufferRequest()
        {
            updateBuffersList.Clear();
            updateBuffersList.Add(eEventType.EVENT_TYPE_DELIVERY);
            updateBuffersList.Add(eEventType.EVENT_TYPE_ALARM);
            updateBuffersList.Add(eEventType.EVENT_TYPE_TLT);
            updateBuffersList.Add(eEventType.EVENT_TYPE_PERIODIC_REPORT);
            updateBuffersList.Add(eEventType.EVENT_TYPE_HOURLY_REPORT);
            updateBuffersList.Add(eEventType.EVENT_TYPE_TSHIFT_REPORT);
            updateBuffersList.Add(eEventType.EVENT_TYPE_LLD_TEST_REPORT);
            updateBuffersList.Add(eEventType.EVENT_TYPE_SLD_TEST_REPORT);
            updateBuffersList.Add(eEventType.EVENT_TYPE_SLD_TEST_DAILY_REPORT);
        }

        /// <summary>
        /// Builds the delivery from the buffer, then sets the tank number from the device address.
        /// The current tank measurement is looked up by that number and mapped onto the same
        /// object, so the assignment must come before the lookup.
        /// </summary>
        public Valdelio.Models.DeliveryModel GetDelivery()
        {
            AtgNotification.sTankDelivery data = deliveryBuffer.Data;
            var delivery = atg.Mapper().Map<Valdelio.Models.DeliveryModel>(data);
            delivery.TankNumber = deliveryBuffer.DeviceId;
            atg.Mapper().Map<Valdelio.Models.MeasurementModel, Valdelio.Models.DeliveryModel>(atg.TankManager.GetTankData((uint)delivery.TankNumber), delivery);
            return delivery;
        }

        public Valdelio.Models.LeakageModel GetLeakage()
        {
            AtgNotification.sTankTimedLeakTest data = tltBuffer.Data;
            var leakage = atg.Mapper().Map<Valdelio.Models.LeakageModel>(data);
            leakage.TankNumber = tltBuffer.DeviceId;
            var tank = atg.ConfigRepository().GetTankAsync(leakage.TankNumber).Result;
            bool hasEPAProbe = atg.TankManager.IsTankWithEPAProbe(leakage.TankNumber);
            // When the tank has no EPA probe, the mapped LeakThreshold is replaced with 2; with
            // such a probe the mapped value is kept.
            if (!hasEPAProbe)
            {
                leakage.LeakThreshold = 2;
            }
            return leakage;
        }

        /// <summary>
        /// Only the buffer data is mapped; the alarm's device type and address stay in alarmBuffer
        /// and are used by Received to choose the manager.
        /// </summary>
        public Valdelio.Models.DeviceAlarmEventModel GetAlarmEvent()
        {
            AtgNotification.sAlarmData data = alarmBuffer.Data;
            var alarmEvent = atg.Mapper().Map<Valdelio.Models.DeviceAlarmEventModel>(data);
            return alarmEvent;
        }
        public Valdelio.Models.ShiftModel GetShift()
        {
            AtgNotification.sTankShiftReport data = shiftBuffer.Data;
            var shift = atg.Mapper().Map<Valdelio.Models.ShiftModel>(data);
            shift.TankNumber = shiftBuffer.DeviceId;
            return shift;
        }
        public Valdelio.Models.HourlyReconciliationModel GetHourlyReconciliation()
        {
            AtgNotification.sHourlyVarianceReconciliation data = hourlyBuffer.Data;
            var hourly = atg.Mapper().Map<Valdelio.Models.HourlyReconciliationModel>(data);
            hourly.TankNumber = hourlyBuffer.DeviceId;
            return hourly;
        }
        public Valdelio.Models.DailyReconciliationModel GetDailyReconciliation()
        {
            AtgNotification.sPeriodicVarianceReconciliation data = dailyBuffer.Data;
            var daily = atg.Mapper().Map<Valdelio.Models.DailyReconciliationModel>(data);
            daily.TankNumber = dailyBuffer.DeviceId;
            return daily;
        }
        /// <summary>
        /// Line leak results are keyed by LldNumber taken from the device address, not by a tank
        /// number.
        /// </summary>
        public Valdelio.Models.LldLeakageModel GetLldLeakage()
        {
            AtgNotification.sLldTestLeakResult data = lldLeakBuffer.Data;
            var sldLeakage = atg.Mapper().Map<Valdelio.Models.LldLeakageModel>(data);
            sldLeakage.LldNumber = lldLeakBuffer.DeviceId;
            return sldLeakage;
        }

        public Valdelio.Models.SldLeakageModel GetSldLeakage()
        {
            AtgNotification.sSldTestLeakResult data = sldLeakBuffer.Data;
            var sldLeakage = atg.Mapper().Map<Valdelio.Models.SldLeakageModel>(data);
            sldLeakage.TankNumber = sldLeakBuffer.DeviceId;
            return sldLeakage;
        }

        /// <summary>
        /// The diagnostic record maps to the same SldLeakageModel as a regular SLD result, but
        /// Received stores it through SaveSldLeakageDailyToDb into a separate table.
        /// </summary>
        public Valdelio.Models.SldLeakageModel GetSldLeakageDiag()
        {
            AtgNotification.sSldTestLeakResultDiag data = sldLeakDiagBuffer.Data;
            var sldLeakage = atg.Mapper().Map<Valdelio.Models.SldLeakageModel>(data);
            sldLeakage.TankNumber = sldLeakDiagBuffer.DeviceId;
            return sldLeakage;
        }

        /// <summary>
        /// Every IsValid check is tested in turn, so one notification could run more than one
        /// branch. The method is async void, so callers cannot await it. Its database work and the
        /// later SaveFileRecordToDb calls finish after it has returned to the caller.
        /// </summary>
        public async void Received(AtgNotification.Notification notification)
        {
            if (notification != null && notification.IsValid())
            {
                if (notification.IsValid(eNotifierId.NID_RTC_NEW_MINUTE))
                {
                    // With minuteUpdateBufferStep at 0, 5, 10 and so on, every buffer is queued
                    // for a fresh list request. The counter is read before it is incremented.
                    if (minuteUpdateBufferStep % 5 == 0)
                    {
                        SetAllUpdateBufferRequest();
                    }
                    minuteUpdateBufferStep++;
                }

                if (notification.IsValid(eNotifierId.NID_EVENT_LIST_CHANGED))
                {
                    var data = ((Notification<sEventListChange>)notification).Data;
                    // A value of -1 here means no minute tick has arrived yet. In that case the
                    // closure time is set to now and the counter starts at 0; otherwise the tank
                    // manager decides on the closure time itself.
                    if (minuteUpdateBufferStep == -1)
                    {
                        Logger.Log(Logger.Flag.Model, Logger.Level.Info, $"Waiting for shutdown closure");
                        atg.TankManager.LastShiftClosed = DateTime.Now;
                        minuteUpdateBufferStep = 0;
                    }
                    else
                    {
                        atg.TankManager.TrySetLastShiftClosed();
                    }

                    // Only record types 1 and 3 queue a refresh of the named buffer; other record
                    // types only update the shift-closure state above.
                    if (data.RecordType == 1 || data.RecordType == 3)
                    {
                        Logger.Log(Logger.Flag.Model, Logger.Level.Info, $"Buffer: received NID_EVENT_LIST_CHANGED bt:{(AtgNotification.eEventType)data.BufferType} rt:{data.RecordType} {minuteUpdateBufferStep}");
                        // BufferType is cast to eEventType and queued; the list request itself is
                        // sent by the next SendRequests through Synchronize.
                        updateBuffersList.Add((AtgNotification.eEventType)data.BufferType);
                    }
                }

                if (notification.IsValid(eNotifierId.NID_EVENT_LIST_STATUS))
                {
                    var data = ((Notification<sEventList>)notification).Data;
                    Logger.Log(Logger.Flag.Model, Logger.Level.Info, $"Buffer: received list type {data.Type}, {data.ListTable.NumberOfItems} items");
                    foreach (uint ev in data.ListTable.List)
                    {
                        // The ids are printed only at trace level; the empty Log call after the
                        // loop ends that line.
                        if ((int)Logger.MinimumLevel <= (int)Logger.Level.Trace) Console.Write($"{ev} ");
                    }
                    Logger.Log(Logger.Flag.Model, Logger.Level.Info, "");
                    // SynchronizeRecords is async void and is not awaited, so the items to fetch
                    // are set after its database queries finish, possibly after this method
                    // returns.
                    SynchronizeRecords(data.Type, data);
                }

                if (notification.IsValid(eNotifierId.NID_EVENT_RECORD_STATUS))
                {
                    // One notifier id carries several record kinds, so the branch is chosen by the
                    // runtime generic type of the notification.
                    Type msgType = notification.GetType();
                    if (msgType == typeof(Notification<AtgNotification.sEventRecordDelivery>))
                    {
                        var data = ((Notification<sEventRecordDelivery>)notification).Data;
                        Logger.Log(Logger.Flag.Model, Logger.Level.Info, $"Buffer: received delivery record {data.Event.Id.SequenceId} ");
                        Logger.Log(Logger.Flag.Model, Logger.Level.Info, $"Sequence: type={data.Event.Id.Type} Id_SequenceId { data.Event.Id.SequenceId}");
                        // The buffer must hold the record and its address before GetDelivery runs,
                        // because GetDelivery reads only from the buffer.
                        deliveryBuffer.Data = data.Data;
                        Logger.Log(Logger.Flag.Model, Logger.Level.Info, $"Parameter: DeviceAddress.Type: {data.Event.Parameter.DeviceAddress.Type } DeviceAddress.Type: {data.Event.Parameter.DeviceAddress.Address}");
                        deliveryBuffer.DeviceType = data.Event.Parameter.DeviceAddress.Type;
                        deliveryBuffer.DeviceId = data.Event.Parameter.DeviceAddress.Address;

                        var delivery = GetDelivery();
                        long dbDeliveryId = await SaveDeliveryToDb(delivery);
                        // The sequence id is marked final only when the delivery is DVS_STABLE. An
                        // unstable delivery stays unmarked, so SynchronizeRecords requests it
                        // again on the next list sync and its row is updated in place.
                        SaveFileRecordToDb(data.Event.Id.Type, 0, dbDeliveryId, data.Event.Id.SequenceId, data.Data.Status == eDeliveryStatus.DVS_STABLE);

                        atg.AnywhereSendDeliveryRequest();
                    }
                    if (msgType == typeof(Notification<AtgNotification.sEventRecordTlt>))
                    {
                        var data = ((Notification<sEventRecordTlt>)notification).Data;
                        Logger.Log(Logger.Flag.Model, Logger.Level.Info, $"Buffer: received tlt record {data.Event.Id.SequenceId} ");
                        Logger.Log(Logger.Flag.Model, Logger.Level.Info, $"Sequence: type={data.Event.Id.Type} Id_SequenceId { data.Event.Id.SequenceId}");
                        tltBuffer.Data = data.Data;
                        Logger.Log(Logger.Flag.Model, Logger.Level.Info, $"Parameter: DeviceAddress.Type: {data.Event.Parameter.DeviceAddress.Type } DeviceAddress.Type: {data.Event.Parameter.DeviceAddress.Address}");
                        tltBuffer.DeviceType = data.Event.Parameter.DeviceAddress.Type;
                        tltBuffer.DeviceId = data.Event.Parameter.DeviceAddress.Address;

                        var leakage = GetLeakage();
                        long dbLeakageId = await SaveLeakageToDb(leakage);
                        // The record is marked final when the test has ended with a pass or a leak
                        // indicated, or when it has an end time more than 12 hours old. Any other
                        // ended result within that window is fetched again on later syncs.
                        bool updateState = false;
                        if (data.Data.Status == eEventDataStatus.EVS_END)
                        {
                            if (data.Data.Result == eTimedLeakResult.TLTR_TEST_PASSED || data.Data.Result == eTimedLeakResult.TLTR_LEAK_INDICATED)
                            {
                                updateState = true;
                            }
                        }
                        // Gives the current time as Unix seconds in UTC, to compare with the
                        // record's end time.
                        DateTimeOffset utcNow = new DateTimeOffset(DateTime.Now);
                        utcNow = utcNow.ToUniversalTime();
                        long now = utcNow.ToUnixTimeSeconds();
                        // EndTimeDate.User is divided by 1000 to compare with seconds, so it is
                        // treated as milliseconds. Example: User 1,700,000,000,000 gives
                        // 1,700,000,000 s, and the record is marked once now exceeds
                        // 1,700,043,200. A zero end time never triggers this rule.
                        if (data.Data.EndTimeDate.User != 0 && now > data.Data.EndTimeDate.User / 1000 + 12 * 3600)
                        {
                            updateState = true;
                        }
                        SaveFileRecordToDb(data.Event.Id.Type, 0, dbLeakageId, data.Event.Id.SequenceId, updateState); 
                    }
                    if (msgType == typeof(Notification<AtgNotification.sEventRecordAlarm>))
                    {
                        var data = ((Notification<sEventRecordAlarm>)notification).Data;
                        alarmBuffer.Data = data.Data;
                        Logger.Log(Logger.Flag.Model, Logger.Level.Info, $"Buffer: received alarm record {data.Event.Id.SequenceId} {alarmBuffer.DeviceType} {alarmBuffer.DeviceId} - {(eEventId)alarmBuffer.Data.Event.m_Event.Id}->{data.Data.State} [{0.ToString("X2")}]");
                        Logger.Log(Logger.Flag.Model, Logger.Level.Info, $"Sequence: type={data.Event.Id.Type} Id_SequenceId { data.Event.Id.SequenceId}");
                        alarmBuffer.DeviceType = data.Event.Parameter.DeviceAddress.Type;
                        alarmBuffer.DeviceId = data.Event.Parameter.DeviceAddress.Address;
                        var alarmEvent = GetAlarmEvent();
                        // Code 1 stands for a sensor address, 4 for a line and 0 for anything
                        // else. The code both selects the manager that stores the alarm and is
                        // written as DbRecordType in FileRecords.
                        long deviceType;
                        if (alarmBuffer.DeviceType == eClassIdentity.CLASS_SENSOR)
                        {
                            deviceType = 1;
                        }
                        else if (alarmBuffer.DeviceType == eClassIdentity.CLASS_LINE)
                        {
                            deviceType = 4;
                        }
                        else
                        {
                            deviceType = 0;
                        }

                        long dbAlarmId = 0;
                        if (deviceType == 4)
                        {
                            dbAlarmId = await atg.LineManager.UpdateLldAlarm(alarmEvent);
                        }
                        else if (deviceType == 1)
                        {
                            dbAlarmId = await atg.SensorManager.UpdateSensorAlarm(alarmEvent);
                        }
                        else
                        {
                            dbAlarmId = await atg.TankManager.UpdateTankAlarm(alarmEvent);
                        }

                        Logger.Log(Logger.Flag.Model, Logger.Level.Info, $"Buffer: received alarm record {data.Event.Id.SequenceId} {alarmBuffer.DeviceType} {alarmBuffer.DeviceId} - {(eEventId)alarmBuffer.Data.Event.m_Event.Id}->{data.Data.State} [{alarmEvent.DeviceStatusEx.EventMask1} {alarmEvent.DeviceStatusEx.EventMask2} {alarmEvent.DeviceStatusEx.EventMask3}]");

                        // The alarm's sequence id is marked final only once the alarm is inactive,
                        // so active alarms are fetched again on each list sync and their state is
                        // refreshed.
                        SaveFileRecordToDb(data.Event.Id.Type, deviceType, dbAlarmId, data.Event.Id.SequenceId, data.Data.State == eEventState.EVENT_INACTIVE);
                        // A zero id from the manager sends no notification. The Anywhere request
                        // is sent only for alarms handled by the tank manager.
                        if (dbAlarmId > 0)
                        {
                            atg.EltanoSendAlarmRequest();
                            if (deviceType == 0)
                            {
                                atg.AnywhereSendAlarmRequest();
                            }
                        }

                    }
                    if (msgType == typeof(Notification<AtgNotification.sEventRecordHourlyReconciliation>))
                    {
                        var data = ((Notification<sEventRecordHourlyReconciliation>)notification).Data;
                        Logger.Log(Logger.Flag.Model, Logger.Level.Info, $"Buffer: received hourly record {data.Event.Id.SequenceId} ");
                        Logger.Log(Logger.Flag.Model, Logger.Level.Info, $"Sequence: type={data.Event.Id.Type} Id_SequenceId { data.Event.Id.SequenceId}");
                        hourlyBuffer.Data = data.Data;
                        Logger.Log(Logger.Flag.Model, Logger.Level.Info, $"Parameter: DeviceAddress.Type: {data.Event.Parameter.DeviceAddress.Type } DeviceAddress.Type: {data.Event.Parameter.DeviceAddress.Address}");
                        hourlyBuffer.DeviceType = data.Event.Parameter.DeviceAddress.Type;
                        hourlyBuffer.DeviceId = data.Event.Parameter.DeviceAddress.Address;

                        var hourly = GetHourlyReconciliation();
                        long dbHourlyId = await SaveHourlyReconciliationToDb(hourly);
                        // Hourly records are marked final unconditionally, even when the save
                        // returned 0 for a duplicate or zero key, so they are never requested
                        // again.
                        SaveFileRecordToDb(data.Event.Id.Type, 0, dbHourlyId, data.Event.Id.SequenceId, true);
                    }
                    if (msgType == typeof(Notification<AtgNotification.sEventRecordPeriodicReconciliation>))
                    {
                        var data = ((Notification<sEventRecordPeriodicReconciliation>)notification).Data;
                        Logger.Log(Logger.Flag.Model, Logger.Level.Info, $"Buffer: received daily record {data.Event.Id.SequenceId} ");
                        Logger.Log(Logger.Flag.Model, Logger.Level.Info, $"Sequence: type={data.Event.Id.Type} Id_SequenceId { data.Event.Id.SequenceId}");
                        dailyBuffer.Data = data.Data;
                        Logger.Log(Logger.Flag.Model, Logger.Level.Info, $"Parameter: DeviceAddress.Type: {data.Event.Parameter.DeviceAddress.Type } DeviceAddress.Type: {data.Event.Parameter.DeviceAddress.Address}");
                        dailyBuffer.DeviceType = data.Event.Parameter.DeviceAddress.Type;
                        dailyBuffer.DeviceId = data.Event.Parameter.DeviceAddress.Address;

                        var daily = GetDailyReconciliation();
                        long dbDailyId = await SaveDailyReconciliationToDb(daily);
                        // Daily records are likewise marked final at once, whatever id the save
                        // returned.
                        SaveFileRecordToDb(data.Event.Id.Type, 0, dbDailyId, data.Event.Id.SequenceId, true);
                    }
                    if (msgType == typeof(Notification<sEventRecordLldTest>))
                    {
                        var data = ((Notification<sEventRecordLldTest>)notification).Data;
                        Logger.Log(Logger.Flag.Model, Logger.Level.Info, $"Buffer: received lld test record {data.Event.Id.SequenceId} ");
                        Logger.Log(Logger.Flag.Model, Logger.Level.Info, $"Sequence: type={data.Event.Id.Type} Id_SequenceId { data.Event.Id.SequenceId}");
                        lldLeakBuffer.Data = data.Data;
                        Logger.Log(Logger.Flag.Model, Logger.Level.Info, $"Parameter: DeviceAddress.Type: {data.Event.Parameter.DeviceAddress.Type } DeviceAddress.Type: {data.Event.Parameter.DeviceAddress.Address}");
                        lldLeakBuffer.DeviceType = data.Event.Parameter.DeviceAddress.Type;
                        lldLeakBuffer.DeviceId = data.Event.Parameter.DeviceAddress.Address;

                        var lldLeakage = GetLldLeakage();
                        long dlLeakageId = await SaveLldLeakageToDb(lldLeakage);
                        // Line leak tests stay unmarked until their status is EVS_END, so a
                        // running test is fetched again and its row updated.
                        SaveFileRecordToDb(data.Event.Id.Type, 0, dlLeakageId, data.Event.Id.SequenceId, (data.Data.Status == eEventDataStatus.EVS_END));
                    }
                    if (msgType == typeof(Notification<sEventRecordSldTest>))
                    {
                        var data = ((Notification<sEventRecordSldTest>)notification).Data;
                        Logger.Log(Logger.Flag.Model, Logger.Level.Info, $"Buffer: received sld test record {data.Event.Id.SequenceId} ");
                        Logger.Log(Logger.Flag.Model, Logger.Level.Info, $"Sequence: type={data.Event.Id.Type} Id_SequenceId { data.Event.Id.SequenceId}");
                        sldLeakBuffer.Data = data.Data;
                        Logger.Log(Logger.Flag.Model, Logger.Level.Info, $"Parameter: DeviceAddress.Type: {data.Event.Parameter.DeviceAddress.Type } DeviceAddress.Type: {data.Event.Parameter.DeviceAddress.Address}");
                        sldLeakBuffer.DeviceType = data.Event.Parameter.DeviceAddress.Type;
                        sldLeakBuffer.DeviceId = data.Event.Parameter.DeviceAddress.Address;

                        var sldLeakage = GetSldLeakage();
                        long dlLeakageId = await SaveSldLeakageToDb(sldLeakage);
                        SaveFileRecordToDb(data.Event.Id.Type, 0, dlLeakageId, data.Event.Id.SequenceId, (data.Data.Status == eEventDataStatus.EVS_END));
                    }
                    if (msgType == typeof(Notification<sEventRecordSldTestDiag>))
                    {
                        var data = ((Notification<sEventRecordSldTestDiag>)notification).Data;
                        Logger.Log(Logger.Flag.Model, Logger.Level.Info, $"Buffer: received sld test diag record {data.Event.Id.SequenceId} ");
                        Logger.Log(Logger.Flag.Model, Logger.Level.Info, $"Sequence: type={data.Event.Id.Type} Id_SequenceId { data.Event.Id.SequenceId}");
                        sldLeakDiagBuffer.Data = data.Data;
                        Logger.Log(Logger.Flag.Model, Logger.Level.Info, $"Parameter: DeviceAddress.Type: {data.Event.Parameter.DeviceAddress.Type } DeviceAddress.Type: {data.Event.Parameter.DeviceAddress.Address}");
                        sldLeakDiagBuffer.DeviceType = data.Event.Parameter.DeviceAddress.Type;
                        sldLeakDiagBuffer.DeviceId = data.Event.Parameter.DeviceAddress.Address;

                        var sldLeakage = GetSldLeakageDiag();
                        // Diagnostic results go to the separate diagnostic table, and the row is
                        // marked final only at EVS_END.
                        long dlLeakageId = await SaveSldLeakageDailyToDb(sldLeakage);
                        SaveFileRecordToDb(data.Event.Id.Type, 0, dlLeakageId, data.Event.Id.SequenceId, (data.Data.Status == eEventDataStatus.EVS_END));
                    }
                }

                if (notification.IsValid(eNotifierId.NID_TANK_SHIFT_DATA))
                {
                    // Shift data arrives directly in reply to ShiftRequest, not through the event
                    // record request, and it has no FileRecords entry.
                    var data = ((Notification<sTankShiftReport>)notification).Data;
                    List<long> dbShiftIdList = new();
                    Logger.Log(Logger.Flag.Model, Logger.Level.Info, $"Buffer: received shift record for tank {data.TankId} ");
                    // Tank ids 0 and 0xFFFF are skipped, so no shift is saved for them.
                    if (data.TankId > 0 && data.TankId != 0xFFFF)
                    {
                        shiftBuffer.Data = data;
                        shiftBuffer.DeviceType = eClassIdentity.CLASS_TANK;
                        shiftBuffer.DeviceId = data.TankId;

                        var shift = GetShift();
                        long dbShiftId = await SaveShiftToDb(shift);
                        // SaveShiftToDb returns 0 for a zero key or a shift already stored, so
                        // duplicates send no notification.
                        if (dbShiftId != 0)
                        {
                            // While a closure window is open and under 10 minutes old, ids are
                            // held until one per grouped tank has arrived. Example: with
                            // NumberOfTanksGrouped 3, the first two ids are held and the third
                            // makes the count 3, so all three go out in one notification and the
                            // window closes. If fewer arrive, SendRequests flushes them after 10
                            // minutes.
                            if (atg.TankManager.LastShiftClosed != DateTime.MinValue)
                            {
                                if (DateTime.Now.Subtract(atg.TankManager.LastShiftClosed).TotalMinutes < 10)
                                {
                                    Logger.Log(Logger.Flag.Model, Logger.Level.Info, "Buffer: add shift reports received " + atg.TankManager.LastShiftClosed.ToString("HH:mm:ss"));
                                    receivedShiftsList.Add(dbShiftId);

                                    if (receivedShiftsList.Count == atg.TankManager.NumberOfTanksGrouped)
                                    {
                                        Logger.Log(Logger.Flag.Model, Logger.Level.Info, "Buffer: last shift report received " + atg.TankManager.LastShiftClosed.ToString("HH:mm:ss"));
                                        dbShiftIdList.AddRange(receivedShiftsList);
                                        receivedShiftsList.Clear();
                                        atg.TankManager.LastShiftClosed = DateTime.MinValue;
                                    }
                                }
                                else
                                {
                                    // Once the window is 10 minutes old, the shift is notified on
                                    // its own and the held ids are left for SendRequests to flush.
                                    dbShiftIdList.Add(dbShiftId);
                                }
                            }
                            else
                            {
                                dbShiftIdList.Add(dbShiftId);
                            }

                            // Held shifts leave dbShiftIdList empty here, and
                            // SendShiftNotification does nothing for an empty list.
                            SendShiftNotification(dbShiftIdList);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// A single id is sent as EventId and several as NumberList; an empty list sends nothing.
        /// </summary>
        public void SendShiftNotification(List<long> shiftList)
        {
            if (shiftList.Count > 0)
            {
                var filter = new NotificationFilters()
                {
                    NotificationType = new List<int>() { 6 }, // shift
                    NotificationMethod = new List<int>() { 1, 2 } // TCP and RF
                };
                if (shiftList.Count == 1)
                {
                    filter.EventId = shiftList.First();
                }
                else
                {
                    filter.NumberList = shiftList;
                }
                atg.ReportService().SendNotification(filter);
            }
        }
        /// <summary>
        /// Runs one polling step in a fixed order: subscriptions, list requests, at most one item
        /// request per buffer, then the shift-window timeout. It returns true when any list, shift
        /// or item request was due, whether or not it succeeded. Subscription sends do not count.
        /// </summary>
        public bool SendRequests()
        {
            // Must run first, so that flags queued since the last call become list requests in
            // this same call.
            Synchronize();

            bool messageSent = false;
            // Starts as Notification.Empty, so the error checks below act only on responses
            // actually received in this call.
            Valdelio.AtgNotification.Notification response = Notification.Empty;

            if (ReadyToSendConfig)
            {
                // The minute subscription is sent only if the first subscription succeeded. The
                // flag clears only when the last response is not an error, so any failure resends
                // both subscriptions next time.
                response = atg.Socket.Send(SubscribeEventListChange());
                if (!response.IsError())
                {
                    response = atg.Socket.Send(SubscribeRtcNewMinute());
                }
                if (!response.IsError())
                {
                    ReadyToSendConfig = false;
                }
            }

            if (deliveryBuffer.ReadyToSendListRequest)
            {
                messageSent = true;
                // The list reply is passed on through atg.Received. The flag is cleared only on
                // success, so a failed list request is repeated on the next call.
                response = atg.Socket.Send(ListRequest(1));
                if (!response.IsError())
                {
                    deliveryBuffer.ReadyToSendListRequest = false;
                    atg.Received(response);
                }
            }
            if (tltBuffer.ReadyToSendListRequest)
            {
                messageSent = true;
                response = atg.Socket.Send(ListRequest(3));
                if (!response.IsError())
                {
                    tltBuffer.ReadyToSendListRequest = false;
                    atg.Received(response);
                }
            }
            if (alarmBuffer.ReadyToSendListRequest)
            {
                messageSent = true;
                response = atg.Socket.Send(ListRequest(2));
                if (!response.IsError())
                {
                    alarmBuffer.ReadyToSendListRequest = false;
                    atg.Received(response);
                }
            }
            // Shifts use no list request. The buffer is loaded with shifts 1 and 2 for each tank,
            // so with NumberOfTanks 3 it holds six requests: tanks 1 to 3, each with shifts 1 and
            // 2. The flag is cleared without any send.
            if (shiftBuffer.ReadyToSendListRequest)
            {
                messageSent = true;
                List<sTankShiftDataReq> tempShiftList = new List<sTankShiftDataReq>();
                for (uint t = 0; t < atg.TankManager.NumberOfTanks; t++)
                {
                    var s1 = new sTankShiftDataReq() { TankId = t + 1, ShiftNo = 1 };
                    var s2 = new sTankShiftDataReq() { TankId = t + 1, ShiftNo = 2 };
                    tempShiftList.Add(s1);
                    tempShiftList.Add(s2);
                }
                shiftBuffer.SetShiftsToRequest(tempShiftList);
                shiftBuffer.ReadyToSendListRequest = false;
            }
            if (hourlyBuffer.ReadyToSendListRequest)
            {
                messageSent = true;
                response = atg.Socket.Send(ListRequest(6));
                if (!response.IsError())
                {
                    hourlyBuffer.ReadyToSendListRequest = false;
                    atg.Received(response);
                }
            }
            if (dailyBuffer.ReadyToSendListRequest)
            {
                messageSent = true;
                response = atg.Socket.Send(ListRequest(5));
                if (!response.IsError())
                {
                    dailyBuffer.ReadyToSendListRequest = false;
                    atg.Received(response);
                }
            }
            if (lldLeakBuffer.ReadyToSendListRequest)
            {
                messageSent = true;
                response = atg.Socket.Send(ListRequest(8));
                if (!response.IsError())
                {
                    lldLeakBuffer.ReadyToSendListRequest = false;
                    atg.Received(response);
                }
            }
            if (sldLeakBuffer.ReadyToSendListRequest)
            {
                messageSent = true;
                response = atg.Socket.Send(ListRequest(9));
                if (!response.IsError())
                {
                    sldLeakBuffer.ReadyToSendListRequest = false;
                    atg.Received(response);
                }
            }
            if (sldLeakDiagBuffer.ReadyToSendListRequest)
            {
                messageSent = true;
                response = atg.Socket.Send(ListRequest(10));
                if (!response.IsError())
                {
                    sldLeakDiagBuffer.ReadyToSendListRequest = false;
                    atg.Received(response);
                }
            }


            // A value above 0 from ReadyToSendItem means a sequence id is pending. The response is
            // processed before ItemReceived drops the id, and a failed send leaves the id in place
            // to be retried on the next call.
            if (deliveryBuffer.ReadyToSendItem() > 0)
            {
                messageSent = true;
                uint requestItem = deliveryBuffer.ReadyToSendItem();
                response = atg.Socket.Send(ListItemRequest(1, requestItem));
                if (!response.IsError())
                {
                    atg.Received(response);
                    deliveryBuffer.ItemReceived(requestItem);
                }
            }
            if (tltBuffer.ReadyToSendItem() > 0)
            {
                messageSent = true;
                uint requestItem = tltBuffer.ReadyToSendItem();
                response = atg.Socket.Send(ListItemRequest(3, requestItem));
                if (!response.IsError())
                {
                    atg.Received(response);
                    tltBuffer.ItemReceived(requestItem);
                }
            }
            if (alarmBuffer.ReadyToSendItem() > 0)
            {
                messageSent = true;
                uint requestItem = alarmBuffer.ReadyToSendItem();
                response = atg.Socket.Send(ListItemRequest(2, requestItem));
                if (!response.IsError())
                {
                    atg.Received(response);
                    alarmBuffer.ItemReceived(requestItem);
                }
            }
            // The shift buffer's pending count is checked with ReadyToSendItem, but the request
            // itself is the next tank and shift pair from ReadyToSendShift.
            if (shiftBuffer.ReadyToSendItem() > 0)
            {
                messageSent = true;
                sTankShiftDataReq requestItem = shiftBuffer.ReadyToSendShift();
                response = atg.Socket.Send(ShiftRequest(requestItem));
                if (!response.IsError())
                {
                    atg.Received(response);
                    shiftBuffer.ShiftReceived(requestItem);
                }
            }
            if (hourlyBuffer.ReadyToSendItem() > 0)
            {
                messageSent = true;
                uint requestItem = hourlyBuffer.ReadyToSendItem();
                response = atg.Socket.Send(ListItemRequest(6, requestItem));
                if (!response.IsError())
                {
                    atg.Received(response);
                    hourlyBuffer.ItemReceived(requestItem);
                }
            }
            if (dailyBuffer.ReadyToSendItem() > 0)
            {
                messageSent = true;
                uint requestItem = dailyBuffer.ReadyToSendItem();
                response = atg.Socket.Send(ListItemRequest(5, requestItem));
                if (!response.IsError())
                {
                    atg.Received(response);
                    dailyBuffer.ItemReceived(requestItem);
                }
            }
            if (lldLeakBuffer.ReadyToSendItem() > 0)
            {
                messageSent = true;
                uint requestItem = lldLeakBuffer.ReadyToSendItem();
                response = atg.Socket.Send(ListItemRequest(8, requestItem));
                if (!response.IsError())
                {
                    atg.Received(response);
                    lldLeakBuffer.ItemReceived(requestItem);
                }
            }
            if (sldLeakBuffer.ReadyToSendItem() > 0)
            {
                messageSent = true;
                uint requestItem = sldLeakBuffer.ReadyToSendItem();
                response = atg.Socket.Send(ListItemRequest(9, requestItem));
                if (!response.IsError())
                {
                    atg.Received(response);
                    sldLeakBuffer.ItemReceived(requestItem);
                }
            }
            if (sldLeakDiagBuffer.ReadyToSendItem() > 0)
            {
                messageSent = true;
                uint requestItem = sldLeakDiagBuffer.ReadyToSendItem();
                response = atg.Socket.Send(ListItemRequest(10, requestItem));
                if (!response.IsError())
                {
                    atg.Received(response);
                    sldLeakDiagBuffer.ItemReceived(requestItem);
                }
            }

            // This flushes a grouping window that did not fill. After 10 minutes the held ids, if
            // any, are sent together, and the window and list are reset even when nothing was
            // held.
            if (atg.TankManager.LastShiftClosed != DateTime.MinValue)
            {
                if (DateTime.Now.Subtract(atg.TankManager.LastShiftClosed).TotalMinutes >= 10)
                {
                    Logger.Log(Logger.Flag.Model, Logger.Level.Info, "Time ended for shift, count " + receivedShiftsList.Count );
                    if (receivedShiftsList.Count > 0)
                    {
                        SendShiftNotification(receivedShiftsList);
                    }
                    atg.TankManager.LastShiftClosed = DateTime.MinValue;
                    receivedShiftsList.Clear();
                }
            }

            return messageSent;
        }
        /// <summary>
        /// Moves the updateConfig request into ReadyToSendConfig. It then raises the list-request
        /// flag on each buffer whose event type is queued and empties the queue, so each request is
        /// acted on once.
        /// </summary>
        private void Synchronize()
        {
            if(updateConfig)
            {
                ReadyToSendConfig = true;
                updateConfig = false;
            }
            if (updateBuffersList.Count > 0)
            {
                Logger.Log(Logger.Flag.Model, Logger.Level.Info, $"Buffer: retrieve buffers from atg");
                if (updateBuffersList.Exists(e => e == eEventType.EVENT_TYPE_DELIVERY))
                {
                    deliveryBuffer.ReadyToSendListRequest = true;
                }
                if (updateBuffersList.Exists(e => e == eEventType.EVENT_TYPE_ALARM))
                {
                    alarmBuffer.ReadyToSendListRequest = true;
                }
                if (updateBuffersList.Exists(e => e == eEventType.EVENT_TYPE_TLT))
                {
                    tltBuffer.ReadyToSendListRequest = true;
                }
                if (updateBuffersList.Exists(e => e == eEventType.EVENT_TYPE_PERIODIC_REPORT))
                {
                    dailyBuffer.ReadyToSendListRequest = true;
                }
                if (updateBuffersList.Exists(e => e == eEventType.EVENT_TYPE_HOURLY_REPORT))
                {
                    hourlyBuffer.ReadyToSendListRequest = true;
                }
                if (updateBuffersList.Exists(e => e == eEventType.EVENT_TYPE_TSHIFT_REPORT))
                {
                    shiftBuffer.ReadyToSendListRequest = true;
                }
                if (updateBuffersList.Exists(e => e == eEventType.EVENT_TYPE_LLD_TEST_REPORT))
                {
                    lldLeakBuffer.ReadyToSendListRequest = true;
                }
                if (updateBuffersList.Exists(e => e == eEventType.EVENT_TYPE_SLD_TEST_REPORT))
                {
                    sldLeakBuffer.ReadyToSendListRequest = true;
                }
                if (updateBuffersList.Exists(e => e == eEventType.EVENT_TYPE_SLD_TEST_DAILY_REPORT))
                {
                    sldLeakDiagBuffer.ReadyToSendListRequest = true;
                }
                updateBuffersList.Clear();
            }
        }
        /// <summary>
        /// Works out which sequence ids of one buffer still need fetching. Ids already stored with
        /// Updated true are skipped. When the stored rows no longer fit the device's list, every
        /// FileRecords row of that type is deleted and all listed ids are requested again.
        /// </summary>
        private async void SynchronizeRecords(uint listType, sEventList eventList)
        {
            List<uint> sequenceList = new List<uint>(eventList.ListTable.List);
            List<Valdelio.Dbsch.FileRecords> dbUpdatedFileRecords;
            DataContext context = atg.DbContext();
            // These are the rows of this type whose id is in the device's list and that are
            // already marked final.
            dbUpdatedFileRecords =
                await (from r in context.FileRecords where sequenceList.Contains((uint)r.FileRecordId) && r.FileType == listType && r.Updated == true select r).ToListAsync();

            // The highest stored sequence id of this type, compared below with the highest id in
            // the device's list.
            var dbLastRecord =
                await (from r in context.FileRecords where r.FileType == listType orderby r.FileRecordId descending select r).FirstOrDefaultAsync();
            var atgLastRecord = sequenceList.OrderByDescending(r => r).FirstOrDefault();
            Logger.Log(Logger.Flag.Model, Logger.Level.Info, $"Buffer: SynchronizeRecords type {listType} u {dbUpdatedFileRecords.Count} l {sequenceList.Count} ms {atgLastRecord}");
            // A reset happens when there are more final rows than listed ids, when the list has
            // one entry or none, or when the database holds a higher id than the device. Example:
            // stored ids up to 120 against a device list of 1 to 40 clears the table for this
            // type.
            if (dbUpdatedFileRecords.Count > sequenceList.Count || sequenceList.Count <= 1 || (dbLastRecord != null && dbLastRecord.FileRecordId > atgLastRecord))
            {
                List<Valdelio.Dbsch.FileRecords> dbFileRecords = null;
                dbFileRecords =
                    await (from r in context.FileRecords where r.FileType == listType select r).ToListAsync();
                if (dbFileRecords.Count > 0)
                {
                    context.FileRecords.RemoveRange(dbFileRecords);
                    // If the delete fails, a concurrency conflict is ignored and an SQLite error
                    // is logged. Either way, the list is treated as reset below.
                    try
                    {
                        await context.SaveChangesAsync();
                    }
                    catch (DbUpdateConcurrencyException)
                    { }
                    catch (Microsoft.Data.Sqlite.SqliteException ex)
                    {
                        Logger.Log(Logger.Flag.Model, Logger.Level.Info, "Events synchro records Sqlite exception " + ex.Message);
                    }
                }
                // Emptying this list makes the Except below keep every listed id, so the whole
                // buffer is fetched again.
                dbUpdatedFileRecords.Clear();
            }

            // Listed ids minus those already final, in reverse of the device's order. Example:
            // list 10, 11, 12 with 11 final gives 10, 12, reversed to 12, 10.
            var toUpdate = sequenceList.Except<uint>(dbUpdatedFileRecords.Select(r => (uint)r.FileRecordId).ToList()).ToList();
            toUpdate.Reverse();

            if (listType == 1)
            {
                deliveryBuffer.SetItemsToRequest(toUpdate);
            }
            if (listType == 3)
            {
                tltBuffer.SetItemsToRequest(toUpdate);
            }
            if (listType == 2)
            {
                // An empty result clears every active tank, sensor and line alarm. This happens
                // when the device lists no alarms, and also when every listed alarm is already
                // marked final.
                if (toUpdate.Count > 0)
                {
                    alarmBuffer.SetItemsToRequest(toUpdate);
                }
                else
                {
                    await atg.TankManager.ClearActiveTankAlarms();
                    await atg.SensorManager.ClearActiveSensorAlarms();
                    await atg.LineManager.ClearActiveLldAlarms();
                }
            }
            if (listType == 6)
            {
                hourlyBuffer.SetItemsToRequest(toUpdate);
            }
            if (listType == 5)
            {
                dailyBuffer.SetItemsToRequest(toUpdate);
            }
            if (listType == 8)
            {
                lldLeakBuffer.SetItemsToRequest(toUpdate);
            }
            if (listType == 9)
            {
                sldLeakBuffer.SetItemsToRequest(toUpdate);
            }
            if (listType == 10)
            {
                sldLeakDiagBuffer.SetItemsToRequest(toUpdate);
            }
        }


        /// <summary>
        /// Inserts or updates the FileRecords row keyed by file type and sequence id, storing the
        /// database record type, the record id and whether the record is final. Being async void,
        /// callers continue without waiting. Save errors are swallowed: concurrency conflicts
        /// silently, SQLite errors with a log line.
        /// </summary>
        private async void SaveFileRecordToDb(long fileType, long dbType, long dbId, long fileRecordId, bool updateState)
        {
            DataContext context = atg.DbContext();
            var dbCurrentRecord = await context.FileRecords.Where(r => r.FileType == fileType && r.FileRecordId == fileRecordId).FirstOrDefaultAsync();

            if (dbCurrentRecord != null)
            {
                dbCurrentRecord.DbRecordType = dbType;
                dbCurrentRecord.DbRecordId = dbId;
                dbCurrentRecord.Updated = updateState;
            }
            else
            {
                dbCurrentRecord = new FileRecords() { FileType=fileType, FileRecordId= fileRecordId, DbRecordId = dbId, DbRecordType = dbType, Updated = updateState };
                context.Add(dbCurrentRecord);
            }
            try
            {
                Logger.Log(Logger.Flag.Model, Logger.Level.Info, $"save file record for type {dbCurrentRecord.FileType}: {dbCurrentRecord.FileRecordId} -> {dbCurrentRecord.DbRecordType}-{dbCurrentRecord.DbRecordId}, updated={dbCurrentRecord.Updated}");
                await context.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException)
            { }
            catch (Microsoft.Data.Sqlite.SqliteException ex)
            {
                Logger.Log(Logger.Flag.Model, Logger.Level.Info, "Sqlite exception " + ex.Message);
            }

            return;
        }
        /// <summary>
        /// Keyed by tank number and initial time. A new row, or a change in FinalTime, triggers a
        /// delivery notification and a tank reload. Save exceptions are caught, so the method still
        /// goes on to notify and return the entity's Id.
        /// </summary>
        private async Task<long> SaveDeliveryToDb(Valdelio.Models.DeliveryModel delivery)
        {
            bool statusChanged = false;
            DataContext context = atg.DbContext();
            var dbDelivery = await (from r in context.Deliveries 
                                    where r.TankNumber == delivery.TankNumber && r.InitialTime == delivery.InitialTime select r).FirstOrDefaultAsync();

            if (dbDelivery != null)
            {
                // A null FinalTime counts as 0 here. Example: a row with null FinalTime mapped to
                // 1234 gives 0 against 1234, which counts as a change.
                var oldEndTime = dbDelivery.FinalTime ?? 0;
                atg.Mapper().Map<Valdelio.Models.DeliveryModel, Valdelio.Dbsch.Deliveries>(delivery, dbDelivery);
                if (dbDelivery.FinalTime != oldEndTime)
                {
                    statusChanged = true;
                }
            }
            else
            {
                dbDelivery = atg.Mapper().Map<Valdelio.Dbsch.Deliveries>(delivery);
                context.Add(dbDelivery);
                statusChanged = true;
            }
            try
            {
                Logger.Log(Logger.Flag.Model, Logger.Level.Info, $"save delivery for tank {dbDelivery.TankNumber}");
                await context.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException)
            { }
            catch (Microsoft.Data.Sqlite.SqliteException ex)
            {
                Logger.Log(Logger.Flag.Model, Logger.Level.Info, "Sqlite exception " + ex.Message);
            }

            if (statusChanged)
            {
                var filter = new NotificationFilters() { NotificationType = new List<int>() { 3 }, // delivery
                        NotificationMethod = new List<int>() { 1, 2 } }; // TCP and RF
                filter.EventId = dbDelivery.Id;
                atg.ReportService().SendNotification(filter);
                atg.ConfigRepository().ReloadTanks();
            }

            return dbDelivery.Id;
        }

        /// <summary>
        /// Works like SaveDeliveryToDb. The lookup excludes AutoLeakTestType 2, the rows written by
        /// SaveSldLeakageToDb, so timed leak tests and SLD results in the same Leakages table stay
        /// separate.
        /// </summary>
        private async Task<long> SaveLeakageToDb(Valdelio.Models.LeakageModel leakage)
        {
            bool statusChanged = false;
            DataContext context = atg.DbContext();
            var dbLeakage = await (from r in context.Leakages
                                   where r.TankNumber == leakage.TankNumber && r.InitialTime == leakage.InitialTime && r.AutoLeakTestType != 2 select r).FirstOrDefaultAsync();

            if (dbLeakage != null)
            {
                var oldFinalTime = dbLeakage.FinalTime ?? 0;
                atg.Mapper().Map<Valdelio.Models.LeakageModel, Valdelio.Dbsch.Leakages>(leakage, dbLeakage);
                if (dbLeakage.FinalTime != oldFinalTime)
                {
                    statusChanged = true;
                }
            }
            else
            {
                dbLeakage = atg.Mapper().Map<Valdelio.Dbsch.Leakages>(leakage);
                context.Add(dbLeakage);
                statusChanged = true;
            }
            try
            {
                Logger.Log(Logger.Flag.Model, Logger.Level.Info, $"save tlt for tank {dbLeakage.TankNumber}");
                await context.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException)
            { }
            catch (Microsoft.Data.Sqlite.SqliteException ex)
            {
                Logger.Log(Logger.Flag.Model, Logger.Level.Info, "Sqlite exception " + ex.Message);
            }

            if (statusChanged)
            {
                var filter = new NotificationFilters()
                {
                    NotificationType = new List<int>() { 4 }, // leakage
                    NotificationMethod = new List<int>() { 1, 2 } // TCP and RF
                };
                filter.EventId = dbLeakage.Id;
                atg.ReportService().SendNotification(filter);
                atg.ConfigRepository().ReloadTanks();
            }
            return dbLeakage.Id;
        }

        /// <summary>
        /// Stores an SLD result in Leakages with AutoLeakTestType 2 and a matching
        /// SldLeakagesDetails row. It matches a row for the same tank and start that is still open
        /// (FinalTime null or 0) or has the same final time. When a row is new or its FinalTime
        /// changed, the details are saved and notifications sent.
        /// </summary>
        private async Task<long> SaveSldLeakageToDb(Valdelio.Models.SldLeakageModel sldLeakage)
        {
            bool statusChanged = false;
            bool newRecord = false;
            DataContext context = atg.DbContext();
            var dbLeakage = await (from r in context.Leakages
                                   where r.TankNumber == sldLeakage.TankNumber && r.InitialTime == sldLeakage.InitialTime && ((r.FinalTime ?? 0) == 0 || (r.FinalTime ?? 0) == sldLeakage.FinalTime) && r.AutoLeakTestType == 2 select r).FirstOrDefaultAsync();

            if (dbLeakage != null)
            {
                var oldFinalTime = dbLeakage.FinalTime ?? 0;
                atg.Mapper().Map<Valdelio.Models.SldLeakageModel, Valdelio.Dbsch.Leakages>(sldLeakage, dbLeakage);
                if (dbLeakage.FinalTime != oldFinalTime)
                {
                    statusChanged = true;
                }
            }
            else
            {
                dbLeakage = atg.Mapper().Map<Valdelio.Dbsch.Leakages>(sldLeakage);
                context.Add(dbLeakage);
                statusChanged = true;
                newRecord = true;
            }
            try
            {
                await context.SaveChangesAsync();
                Logger.Log(Logger.Flag.Model, Logger.Level.Info, $"save sld for tank {dbLeakage.TankNumber} -> {dbLeakage.Id}");
            }
            catch (DbUpdateConcurrencyException)
            { }
            catch (Microsoft.Data.Sqlite.SqliteException ex)
            {
                Logger.Log(Logger.Flag.Model, Logger.Level.Info, "Sqlite exception " + ex.Message);
            }

            if (statusChanged)
            {
                Valdelio.Dbsch.SldLeakagesDetails sldDetails = null;
                // Existing details are looked up only when the model carries a nonzero LeakagesId
                // and the leakage row was not just inserted. Otherwise a new details row is linked
                // to the leakage id.
                if (sldLeakage.LeakagesId != 0 && !newRecord)
                {
                    sldDetails = await (from r in context.SldLeakagesDetails where r.LeakagesId == dbLeakage.Id select r).FirstOrDefaultAsync();
                }
                if (sldDetails != null)
                {
                    atg.Mapper().Map<Valdelio.Models.SldLeakageModel, Valdelio.Dbsch.SldLeakagesDetails>(sldLeakage, sldDetails);
                }
                else
                {
                    sldDetails = atg.Mapper().Map<Valdelio.Dbsch.SldLeakagesDetails>(sldLeakage);
                    sldDetails.LeakagesId = dbLeakage.Id;
                    context.Add(sldDetails);
                }
                try
                {
                    // The details save is separate from the leakage save above, because the
                    // details row needs the leakage Id that the first save assigns.
                    await context.SaveChangesAsync();
                }
                catch (DbUpdateConcurrencyException)
                { }
                catch (Microsoft.Data.Sqlite.SqliteException ex)
                {
                    Logger.Log(Logger.Flag.Model, Logger.Level.Info, "Sqlite exception " + ex.Message);
                }
                var filter = new NotificationFilters()
                {
                    NotificationType = new List<int>() { 4 }, // leakage
                    NotificationMethod = new List<int>() { 1, 2 } // TCP and RF
                };
                filter.EventId = dbLeakage.Id;
                atg.ReportService().SendNotification(filter);
                atg.ConfigRepository().ReloadTanks();
            }
            return dbLeakage.Id;
        }

        /// <summary>
        /// Insert-only store for diagnostic SLD results. An existing row for the same tank and
        /// start that is open or has the same end time is returned unchanged, so repeated fetches
        /// neither update it nor duplicate it.
        /// </summary>
        private async Task<long> SaveSldLeakageDailyToDb(Valdelio.Models.SldLeakageModel sldLeakage)
        {
            DataContext context = atg.DbContext();
            var dbLeakage = await (from r in context.SldLeakagesDiag
                                   where r.TankNumber == sldLeakage.TankNumber && r.InitialTime == sldLeakage.InitialTime && ((r.EndTime ?? 0) == 0 || (r.EndTime ?? 0) == sldLeakage.FinalTime) select r).FirstOrDefaultAsync();

            try
            {
                if (dbLeakage == null)
                {
                    dbLeakage = atg.Mapper().Map<Valdelio.Dbsch.SldLeakagesDiag>(sldLeakage);
                    context.Add(dbLeakage);
                }
                else
                {
                    return dbLeakage.Id;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(Logger.Flag.Model, Logger.Level.Info, "SaveSldLeakageDailyToDb exception in Mapper", ex.Message);
            }

            try
            {
                await context.SaveChangesAsync();
                Logger.Log(Logger.Flag.Model, Logger.Level.Info, $"save sld daily for tank {sldLeakage.TankNumber} -> {dbLeakage.Id}");
            }
            catch (DbUpdateConcurrencyException)
            { }
            catch (Microsoft.Data.Sqlite.SqliteException ex)
            {
                Logger.Log(Logger.Flag.Model, Logger.Level.Info, "SaveSldLeakageDailyToDb Sqlite exception " + ex.Message);
            }
            catch (Exception ex)
            {
                Logger.Log(Logger.Flag.Model, Logger.Level.Info, "SaveSldLeakageDailyToDb generic exception " + ex.Message);
            }


            return dbLeakage.Id;
        }

        /// <summary>
        /// A zero tank or start time returns 0 before any query. An existing shift for the same
        /// tank and start also returns 0, and Received reads 0 as nothing to notify.
        /// </summary>
        private async Task<long> SaveShiftToDb(Valdelio.Models.ShiftModel shift)
        {
            if (shift.TankNumber == 0 || shift.InitialTime==0) return 0;
            DataContext context = atg.DbContext();
            var dbShift = await (from r in context.Shifts where r.TankNumber == shift.TankNumber && r.InitialTime == shift.InitialTime select r).FirstOrDefaultAsync();

            if (dbShift != null)
            {
                return 0;
            }
            else
            {
                dbShift = atg.Mapper().Map<Valdelio.Dbsch.Shifts>(shift);
                context.Add(dbShift);
            }
            try
            {
                Logger.Log(Logger.Flag.Model, Logger.Level.Info, $"save shift for tank {dbShift.TankNumber}");
                await context.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException)
            { }
            catch (Microsoft.Data.Sqlite.SqliteException ex)
            {
                Logger.Log(Logger.Flag.Model, Logger.Level.Info, "Sqlite exception " + ex.Message);
            }
            return dbShift.Id;
        }

        /// <summary>
        /// Keyed by tank and time, insert-only. A zero key or an existing row returns 0 instead of
        /// an id.
        /// </summary>
        private async Task<long> SaveHourlyReconciliationToDb(Valdelio.Models.HourlyReconciliationModel hourly)
        {
            if (hourly.TankNumber == 0 || hourly.Time == 0) return 0;
            DataContext context = atg.DbContext();
            var dbHourly = await (from r in context.HourlyReconciliations where r.TankNumber == hourly.TankNumber && r.Time == hourly.Time select r).FirstOrDefaultAsync();

            if (dbHourly != null)
            {
                return 0;
            }
            else
            {
                dbHourly = atg.Mapper().Map<Valdelio.Dbsch.HourlyReconciliations>(hourly);
                context.Add(dbHourly);
            }
            try
            {
                Logger.Log(Logger.Flag.Model, Logger.Level.Info, $"save hourly reconciliation for tank {dbHourly.TankNumber} time {dbHourly.Time}");
                await context.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException)
            { }
            catch (Microsoft.Data.Sqlite.SqliteException ex)
            {
                Logger.Log(Logger.Flag.Model, Logger.Level.Info, "Sqlite exception " + ex.Message);
            }
            return dbHourly.Id;
        }

        /// <summary>
        /// Keyed by tank, open time and close time, insert-only. A zero in any of them, or an
        /// existing row, returns 0.
        /// </summary>
        private async Task<long> SaveDailyReconciliationToDb(Valdelio.Models.DailyReconciliationModel daily)
        {
            if (daily.TankNumber == 0 || daily.OpenTime == 0 || daily.CloseTime == 0) return 0;
            DataContext context = atg.DbContext();
            var dbDaily = await (from r in context.DailyReconciliations where r.TankNumber == daily.TankNumber && r.OpenTime == daily.OpenTime && r.CloseTime == daily.CloseTime select r).FirstOrDefaultAsync();

            if (dbDaily != null)
            {
                return 0;
            }
            else
            {
                dbDaily = atg.Mapper().Map<Valdelio.Dbsch.DailyReconciliations>(daily);
                context.Add(dbDaily);
            }
            try
            {
                Logger.Log(Logger.Flag.Model, Logger.Level.Info, $"save daily reconciliation for tank {dbDaily.TankNumber} close time {dbDaily.CloseTime}");
                await context.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException)
            { }
            catch (Microsoft.Data.Sqlite.SqliteException ex)
            {
                Logger.Log(Logger.Flag.Model, Logger.Level.Info, "Sqlite exception " + ex.Message);
            }
            return dbDaily.Id;
        }
        /// <summary>
        /// Keyed by line number and initial time. A new row or a changed FinalTime sends
        /// notification type 10; unlike the tank-based saves, it does not reload tanks.
        /// </summary>
        private async Task<long> SaveLldLeakageToDb(Valdelio.Models.LldLeakageModel lldLeakage)
        {
            bool statusChanged = false;
            DataContext context = atg.DbContext();
            var dbLldLeakage = await (from r in context.LldLeakages
                                      where r.LldNumber == lldLeakage.LldNumber && r.InitialTime == lldLeakage.InitialTime select r).FirstOrDefaultAsync();

            if (dbLldLeakage != null)
            {
                var oldFinalTime = dbLldLeakage.FinalTime ?? 0;
                atg.Mapper().Map<Valdelio.Models.LldLeakageModel, Valdelio.Dbsch.LldLeakages>(lldLeakage, dbLldLeakage);
                if (dbLldLeakage.FinalTime != oldFinalTime)
                {
                    statusChanged = true;
                }
            }
            else
            {
                dbLldLeakage = atg.Mapper().Map<Valdelio.Dbsch.LldLeakages>(lldLeakage);
                context.Add(dbLldLeakage);
                statusChanged = true;
            }
            try
            {
                Logger.Log(Logger.Flag.Model, Logger.Level.Info, $"save leak test for line {dbLldLeakage.LldNumber}");
                await context.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException)
            { }
            catch (Microsoft.Data.Sqlite.SqliteException ex)
            {
                Logger.Log(Logger.Flag.Model, Logger.Level.Info, "Sqlite exception " + ex.Message);
            }

            if (statusChanged)
            {
                var filter = new NotificationFilters()
                {
                    NotificationType = new List<int>() { 10 }, // leakage
                    NotificationMethod = new List<int>() { 1, 2 } // TCP and RF
                };
                filter.EventId = dbLldLeakage.Id;
                atg.ReportService().SendNotification(filter);
            }
            return dbLldLeakage.Id;
        }

        /// <summary>
        /// Builds a list request for one buffer type, sorted by time and unfiltered. The reply is
        /// the list status that Received passes to SynchronizeRecords.
        /// </summary>
        private Notification ListRequest(uint bufferType)
        {
            sEventListRequest request = new sEventListRequest();
            request.Type = bufferType;
            request.Sort = eEventSortParameter.ESORT_TIME;
            request.Filter = eEventFilterType.EFILTER_NONE;

            Logger.Log(Logger.Flag.Model, Logger.Level.Info, $"Buffer: request list {(bufferType)} from AtgLib");
            var httpRequest = new Notification<sEventListRequest>(NotificationDispatchType.Send, eNotifierId.NID_EVENT_LIST_REQUEST, request);
            return httpRequest;
        }
        /// <summary>
        /// Builds a request for a single record, identified by buffer type and sequence id; the
        /// reply arrives as NID_EVENT_RECORD_STATUS.
        /// </summary>
        private Notification ListItemRequest(uint bufferType, uint sequenceId)
        {
            var request = new sEventId();
            request.Type = bufferType;
            request.SequenceId = sequenceId;

            Logger.Log(Logger.Flag.Model, Logger.Level.Info, $"Buffer: request buffer record {(bufferType)}-{sequenceId} from AtgLib");

            var httpRequest = new Notification<sEventId>(NotificationDispatchType.Send, eNotifierId.NID_EVENT_RECORD_REQUEST, request);
            return httpRequest;
        }

        /// <summary>
        /// Wraps one tank and shift pair; the reply is handled under NID_TANK_SHIFT_DATA in
        /// Received.
        /// </summary>
        private Notification ShiftRequest(sTankShiftDataReq request)
        {
            var httpRequest = new Notification<sTankShiftDataReq>(NotificationDispatchType.Send, eNotifierId.NID_TANK_SHIFT_DATA_REQUEST, request);
            return httpRequest;
        }
        /// <summary>
        /// Posts a remote subscription whose payload is the notifier id to subscribe to, here the
        /// list-change notice that Received uses to queue buffer refreshes.
        /// </summary>
        private Notification SubscribeEventListChange()
        {
            Logger.Log(Logger.Flag.Model, Logger.Level.Info, $"Buff: subscribe list change in AtgLib");

            var httpRequest = new Notification<uint>(NotificationDispatchType.Post, eNotifierId.NID_REMOTE_SUBSCRIBE, (uint)eNotifierId.NID_EVENT_LIST_CHANGED);
            return httpRequest;
        }

        /// <summary>
        /// Subscribes to minute ticks, which drive the five-minute full refresh in Received.
        /// </summary>
        private Notification SubscribeRtcNewMinute()
        {
            Logger.Log(Logger.Flag.Model, Logger.Level.Info, $"Buff: subscribe NID_RTC_NEW_MINUTE in AtgLib");

            var httpRequest = new Notification<uint>(NotificationDispatchType.Post, eNotifierId.NID_REMOTE_SUBSCRIBE, (uint)eNotifierId.NID_RTC_NEW_MINUTE);
            return httpRequest;
        }
    }
}
