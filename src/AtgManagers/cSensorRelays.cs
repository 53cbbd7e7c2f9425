/*
 * Holds a sensor's relay setups and expands them into one relay entry per single trigger event,
 * building new entries and leaving the Relays list itself unchanged.
 */
using Valdelio.Models;
using System.Collections.Generic;
namespace Valdelio.AtgManagers
{
    public class cSensorRelays
    {
        public List<SensorRelayModel> Relays { get; set; } = new List<SensorRelayModel>();
        /// <summary>
        /// For every relay, each EventIdentity from SingleTriggerStatusesEx yields one copy, so
        /// relays returning 3 and 1 identities give 4 entries; a relay returning none gives
        /// nothing.
        /// </summary>
        public List<SensorRelayModel> RelaysSingleEvent()
        {
            List<SensorRelayModel> retVal = new List<SensorRelayModel>();
            foreach (SensorRelayModel r in this.Relays)
            {
                List<EventIdentity> triggerStatuses = r.SingleTriggerStatusesEx();
                foreach (var ts in triggerStatuses)
                {
                    // Only the fields set below are copied; any others keep SensorRelayModel's
                    // defaults.
                    SensorRelayModel sr = new SensorRelayModel();
                    sr.Id = r.Id;
                    sr.RelayNumber = r.RelayNumber;
                    sr.Location = r.Location;
                    sr.OffAtEventEnd = r.OffAtEventEnd;
                    sr.InvertPolarity = r.InvertPolarity;
                    sr.AutoResetTime = r.AutoResetTime;
                    // TriggerStatus keeps only EventMask1, while TriggerStatusEx holds the whole
                    // identity.
                    sr.TriggerStatus = ts.EventMask1;
                    sr.TriggerStatusEx = ts;
                    retVal.Add(sr);
                    Logger.Log(Logger.MIdUnknown, Logger.Level.Debug6,
                           $"cSensorRelays::RelaysSingleEvent() send relay #:{r.RelayNumber} id:{r.Id} loc:{r.Location} trig:{sr.TriggerStatusEx.EventMask1} trig2:{sr.TriggerStatusEx.EventMask2} trig3:{sr.TriggerStatusEx.EventMask3}");
                }
            }
            return retVal;
        }
    }
}
