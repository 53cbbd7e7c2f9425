/*
 * Buffers that track which event records still need to be fetched from a device, one subclass per
 * record type. A caller loads a list of pending sequence numbers, asks for the next one to
 * request, and removes each one as it arrives, so the head of the list is always the next request.
 * The shift buffer keeps tank and shift pairs instead, and its override only reports whether any
 * remain.
 */
using System.Collections.Generic;
using Valdelio.AtgNotification;

namespace Valdelio.AtgManagers
{
    //################### Buffer ########################
    public class cEventBuffer<TBufferType>
    {
        public bool ReadyToSendListRequest { get; set; }
        public List<uint> ItemsToRequest { get; set; } = new List<uint>();
        public TBufferType Data { get; set; }
        public eClassIdentity DeviceType { get; set; }
        public uint DeviceId { get; set; }

        public void SynchronizeList(cListTable listTable)
        {
            ReadyToSendListRequest = false;
        }
        public void SetItemsToRequest(List<uint> newList)
        {
            // Copies the list, so later changes to the caller's list do not change the buffer's
            // pending items.
            ItemsToRequest = new List<uint>(newList);
        }

        /// <summary>
        /// Returns the oldest pending sequence without removing it, so the same value keeps coming
        /// back until ItemReceived removes it. Returns 0 when nothing is pending.
        /// </summary>
        virtual public uint ReadyToSendItem()
        {
            uint isReady = 0;
            if (ItemsToRequest.Count > 0)
            {
                isReady = ItemsToRequest[0];
            }
            return isReady;
        }
        public void ItemReceived(uint sequence)
        {
            // List.Remove deletes only the first matching entry. A sequence that is not in the
            // list leaves the list unchanged.
            ItemsToRequest.Remove(sequence);
        }
    }

    public class cDeliveryBuffer : cEventBuffer<sTankDelivery> { }
    public class cTltBuffer : cEventBuffer<sTankTimedLeakTest> { }
    public class cAlarmBuffer : cEventBuffer<sAlarmData> { }
    public class cShiftBuffer : cEventBuffer<sTankShiftReport>
    {
        public List<sTankShiftDataReq> ShiftsToRequest { get; set; } = new List<sTankShiftDataReq>();
        public void SetShiftsToRequest(List<sTankShiftDataReq> newList)
        {
            ShiftsToRequest = new List<sTankShiftDataReq>(newList);
        }

        /// <summary>
        /// Returns 1 or 0 as a flag, not a sequence number. Callers get the actual request from
        /// ReadyToSendShift.
        /// </summary>
        override public uint ReadyToSendItem()
        {
            if (ShiftsToRequest.Count > 0)
            {
                return 1;//available
            }
            else
            {
                return 0;// no shift to request
            }
        }
        public sTankShiftDataReq ReadyToSendShift()
        {
            // When the list is empty, the result is a request with TankId 0 and ShiftNo 0.
            sTankShiftDataReq returnedShift = new sTankShiftDataReq { TankId = 0, ShiftNo = 0 };
            if (ShiftsToRequest.Count > 0)
            {
                returnedShift = ShiftsToRequest[0];
            }
            return returnedShift;
        }
        public void ShiftReceived(sTankShiftDataReq req)
        {
            // Removes the first entry that equals req by Equals, and does nothing if no entry
            // matches.
            ShiftsToRequest.Remove(req);
        }
    }
    public class cHourlyReconciliationBuffer : cEventBuffer<sHourlyVarianceReconciliation> { }
    public class cPeriodicReconciliationBuffer : cEventBuffer<sPeriodicVarianceReconciliation> { }
    public class cLldLeakTestBuffer : cEventBuffer<sLldTestLeakResult> { }
    public class cSldLeakTestBuffer : cEventBuffer<sSldTestLeakResult> { }
    public class cSldLeakTestDiagBuffer : cEventBuffer<sSldTestLeakResultDiag> { }
}
