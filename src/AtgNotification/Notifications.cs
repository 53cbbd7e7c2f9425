/*
 * Payload shapes carried as Data by Notification<T>, each a plain property bag that
 * System.Text.Json fills by property name. Nested objects that have an initializer are not null
 * after default construction, even when the JSON leaves them out. Arrays have no initializer and
 * stay null if absent. Where a class pairs NumberOfItems with an array, the count and the array
 * are set independently, so loops are best bounded by the array length.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.IO.Compression;
using Valdelio.Models;

namespace Valdelio.AtgNotification
{
    /// <summary>
    /// Raw probe readings for one physical tank, embedded in sTankLogicalData.TankPhysical.
    /// m_Temperature is an array with no count field of its own.
    /// </summary>
    public class cPhysicalTankData
    {
        public uint m_Address { get; set; }
        public sProbeProductLevel m_Product { get; set; }
        public sProbeWaterLevel m_Water { get; set; }
        public sProbeTemperature[] m_Temperature { get; set; }
        public byte m_TemperatureStatus { get; set; }
    };

    /// <summary>
    /// Counted list reused by the tank list, tank group list and group contents status
    /// notifications, and nested in sEventList.
    /// </summary>
    public class cListTable
    {
        public uint NumberOfItems { get; set; }
        public uint[] List { get; set; }
    };

    /// <summary>
    /// Payload of NID_EVENT_LIST_STATUS. ListTable starts as an empty cListTable whose List stays
    /// null until it is set or parsed.
    /// </summary>
    public class sEventList
    {
        public uint Type { get; set; }
        public cListTable ListTable { get; set; } = new cListTable();
    };

    /// <summary>
    /// Payload of NID_SLD_TEST_SEGMENTS_DATA, scoped to one tank by TankNumber.
    /// </summary>
    public class sSldSegmentList
    {
        public uint NumberOfItems { get; set; }
        public uint TankNumber { get; set; }
        public SldSegment[] List { get; set; }
    };

    /// <summary>
    /// Uses ushort fields, so values above 65535 cannot be represented, unlike the uint fields of
    /// sSldSegmentList.
    /// </summary>
    public class sSldSegmentListRequest
    {
        public ushort TankId { get; set; }
        public ushort NumberOfItems { get; set; }
        public ushort[] Segments { get; set; }
    };

    /// <summary>
    /// Payload of NID_SLD_COUNTERS_DATA, with the same count-plus-array layout as sSldSegmentList.
    /// </summary>
    public class sSldCounterList
    {
        public uint NumberOfItems { get; set; }
        public uint TankNumber { get; set; }
        public SldCounter[] List { get; set; }
    };

    /// <summary>
    /// Payload of NID_LOGICAL_DEVICE_STATUS. None of the three addresses is initialized, so each is
    /// null when absent from the JSON.
    /// </summary>
    public class sLogicalDeviceStatus
    {
        public sDeviceAddress Device { get; set; }
        public sDeviceAddress LogicalRelation { get; set; }
        public sDeviceAddress PhysicalRelation { get; set; }
        public uint Status { get; set; }
    };

    /// <summary>
    /// Identifies one event record by type and sequence. It is the payload for record requests and
    /// deletes, and it is nested inside sEventInformation.
    /// </summary>
    public class sEventId
    {
        public uint Type { get; set; }
        public uint SequenceId { get; set; }

    };

    public class sEventListChange
    {
        public uint BufferType { get; set; }
        public uint RecordType { get; set; }
    };

    /// <summary>
    /// DeviceAddress is pre-created, so it can be read without a null check on a default instance.
    /// </summary>
    public class sEventParameter
    {
        public long Time { get; set; }
        public uint Info { get; set; }
        public sDeviceAddress DeviceAddress { get; set; } = new sDeviceAddress();
    };

    /// <summary>
    /// Both parts are pre-created, so Event.Id.Type can be read on a default instance without null
    /// checks.
    /// </summary>
    public class sEventInformation
    {
        public sEventId Id { get; set; } = new sEventId();
        public sEventParameter Parameter { get; set; } = new sEventParameter();
    };

    /// <summary>
    /// Payload for both NID_EVENT_RECORD_MODIFY and NID_EVENT_RECORD_UPDATE.
    /// </summary>
    public class sEventInformationWithSort
    {
        public eEventSortParameter Sort { get; set; }
        public sEventInformation Event { get; set; } = new sEventInformation();
    };

    /// <summary>
    /// Payload of NID_EVENT_LIST_REQUEST, combining sort, filter and a pre-created parameter block.
    /// </summary>
    public class sEventListRequest
    {
        public uint Type { get; set; }
        public eEventSortParameter Sort { get; set; }
        public eEventFilterType Filter { get; set; }
        public sEventParameter Parameter { get; set; } = new sEventParameter();
    };

    /// <summary>
    /// Payload of NID_SHUT_DOWN_REQUEST.
    /// </summary>
    public class sShutDownRequest
    {
        public eSystemShutDown Type { get; set; }
        public bool bInvalidateRam { get; set; }
        public byte Command { get; set; }
        public uint Data { get; set; }
    };

    /// <summary>
    /// Pairs a class identity with an address. It is the payload of NID_STOP_LEAK_TEST and
    /// NID_LOGICAL_DEVICE_STATUS_REQUEST, and it is nested in several other shapes.
    /// </summary>
    public class sDeviceAddress
    {
        public eClassIdentity Type { get; set; }
        public uint Address { get; set; }
    };

    /// <summary>
    /// Per-tank entry inside sGroupLogicalData.Tank, holding a subset of the measurement fields of
    /// sTankLogicalData.
    /// </summary>
    public class sGroupTankLogicalData
    {
        public uint Id { get; set; }
        public uint Status { get; set; }
        public double ProductLevel { get; set; }
        public double FineProductLevel { get; set; }
        public double WaterLevel { get; set; }
        public double ProductDensity { get; set; }
        public double AverageTemperature { get; set; }
        public double GrossTankVolume { get; set; }
        public double WaterVolume { get; set; }
        public double GrossProductVolume { get; set; }
        public double NetTankVolume { get; set; }
        public double NetProductVolume { get; set; }
        public double ProductWeight { get; set; }
        public double Ullage { get; set; }
        public double ProductDensityForCalculation { get; set; }
        public double ProductBaseDensityForCalculation { get; set; }
        public double AverageMeasuredDensity { get; set; }
        public double AverageMeasuredBaseDensity { get; set; }
    };

    /// <summary>
    /// Payload of NID_LOGICAL_TANK_GROUP_DATA_STATUS. NumberOfTank and the Tank array are set
    /// independently.
    /// </summary>
    public class sGroupLogicalData
    {
        public uint Id { get; set; }
        public uint Status { get; set; }
        public double AverageTemperature { get; set; }
        public double WeightedAverageTemperature { get; set; }
        public double GrossVolume { get; set; }
        public double WaterVolume { get; set; }
        public double GrossProductVolume { get; set; }
        public double NetVolume { get; set; }
        public double NetProductVolume { get; set; }
        public double ProductWeight { get; set; }
        public double Ullage { get; set; }
        public uint ProductId { get; set; }
        public uint NumberOfTank { get; set; }
        public sGroupTankLogicalData[] Tank { get; set; }
        public double ProductDensityForCalculation { get; set; }
        public double ProductBaseDensityForCalculation { get; set; }
        public double AverageMeasuredDensity { get; set; }
        public double AverageMeasuredBaseDensity { get; set; }
    };

    /// <summary>
    /// Payload of NID_LOGICAL_TANK_DATA and the element type of sTankStockEodData.TankData.
    /// </summary>
    public class sTankLogicalData
    {
        public uint Id { get; set; }
        public uint Status { get; set; }
        public uint StatusEx { get; set; }
        public double ProductLevel { get; set; }
        public double FineProductLevel { get; set; }
        public double WaterLevel { get; set; }
        public double ProductDensity { get; set; }
        public double AverageTemperature { get; set; }
        public double GrossTankVolume { get; set; }
        public double WaterVolume { get; set; }
        public double GrossProductVolume { get; set; }
        public double NetTankVolume { get; set; }
        public double NetProductVolume { get; set; }
        public double ProductWeight { get; set; }
        public double Ullage { get; set; }
        public double[] ThermistorPosition { get; set; }
        public uint[] PhysicalTankDataDiagnosticCounter { get; set; }
        public cPhysicalTankData TankPhysical { get; set; }
        public sPhysicalDensityMeterData[] PhysicalDensityMeter { get; set; }
        public double ProductDensityForCalculation { get; set; }
        public double ProductBaseDensityForCalculation { get; set; }
        public double AverageMeasuredDensity { get; set; }
        public double AverageMeasuredBaseDensity { get; set; }
        public double[] MeasuredDensity { get; set; }
        public double[] MeasuredBaseDensity { get; set; }
        public double[] MeasuredDensityLevel { get; set; }
        public double BaseTemperature { get; set; }
        public double LowDensityThr { get; set; }
        public double HghDensityThr { get; set; }
        public double BottomThermTemperature { get; set; }
        public double Th1Temperature { get; set; }
        public double Th2Temperature { get; set; }
        public double Th3Temperature { get; set; }
        public double Th4Temperature { get; set; }
        public double Th5Temperature { get; set; }
        public double FinePgAefLevel { get; set; }
        public double MeasuredAefDensity { get; set; }
        public double MeasuredAefBaseDensity { get; set; }
        public double Battery { get; set; }
        public double MinControlledTemperature { get; set; }
        public double MaxControlledTemperature { get; set; }
        /// <summary>
        /// Set at construction, so a message parsed without MeasureTime carries the receiver's
        /// local parse time.
        /// </summary>
        public DateTime MeasureTime { get; set; } = DateTime.Now;
    };

    /// <summary>
    /// Payload of NID_STOCK_EOD_DATA.
    /// </summary>
    public class sTankStockEodData
    {
        public sTankLogicalData[] TankData { get; set; }
    };

    /// <summary>
    /// Measured is pre-created, so it is not null after default construction.
    /// </summary>
    public class sOfflineTankData
    {
        public uint TankId { get; set; }
        public uint ProbeStatus { get; set; }
        public double ProductLevel { get; set; }
        public double GrossTankVolume { get; set; }
        public double NetTankVolume { get; set; }
        public double WaterLevel { get; set; }
        public double WaterVolume { get; set; }
        public double AverageTemperature { get; set; }
        public double BaseTemperature { get; set; }
        public double ProductWeight { get; set; }
        public double Ullage { get; set; }
        public double Th1Position { get; set; }
        public double Th2Position { get; set; }
        public double Th3Position { get; set; }
        public double Th4Position { get; set; }
        public double Th5Position { get; set; }
        public double Th1Temperature { get; set; }
        public double Th2Temperature { get; set; }
        public double Th3Temperature { get; set; }
        public double Th4Temperature { get; set; }
        public double Th5Temperature { get; set; }
        public double DensityLevel { get; set; }
        public double ProductDensityForCalculation { get; set; }
        public double ProductBaseDensityForCalculation { get; set; }
        public sTimerCounter Measured { get; set; } = new sTimerCounter();
    };

    public class sTankCorrectionTableData
    {
        public double Level { get; set; }
        public double Volume { get; set; }
    };

    /// <summary>
    /// Payload of NID_TANK_CORRECTION_TABLE_DATA: a tank id with rows pairing Level and Volume.
    /// </summary>
    public class sTankCorrectionTableSetup
    {
        public uint TankId { get; set; }
        public sTankCorrectionTableData[] Table { get; set; }
    };
}
