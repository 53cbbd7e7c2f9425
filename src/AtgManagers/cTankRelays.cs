/*
 * Expands the configured relays into a flat list with one relay copy per single trigger event, so
 * each copy carries exactly one event to match against.
 */
using Valdelio.Models;


namespace Valdelio.AtgManagers
{
    public class cTankRelays
    {
        public List<TankRelayModel> Relays { get; set; } = new List<TankRelayModel>();

        public List<TankRelayModel> RelaysSingleEvent()
        {
            List<TankRelayModel> output = new List<TankRelayModel>();

            foreach (TankRelayModel ch in Relays)
            {
                // A relay whose trigger yields no single events adds nothing to the output, and
                // one yielding three events adds three copies.
                List<EventIdentity> eventIdentity = ch.SingleTriggerStatusesEx();
                foreach (EventIdentity ev in eventIdentity)
                {
                    TankRelayModel newrel = new TankRelayModel();
                    newrel.Id = ch.Id;
                    newrel.RelayNumber = ch.RelayNumber;
                    newrel.Location = ch.Location;
                    newrel.OffAtEventEnd = ch.OffAtEventEnd;
                    newrel.InvertPolarity = ch.InvertPolarity;
                    newrel.AutoResetTime = ch.AutoResetTime;

                    // Both trigger fields are set, so code reading only TriggerStatus still sees
                    // the event's first mask.
                    newrel.TriggerStatus = ev.EventMask1;   // keep alsdo
                    newrel.TriggerStatusEx = ev;


                    output.Add(newrel);
                    Logger.Log(Logger.MIdUnknown, Logger.Level.Debug6, $"cTankRelays::RelaysSingleEvent() send relay #:{ch.RelayNumber} id:{ch.Id} loc:{ch.Location} trig:{newrel.TriggerStatusEx.EventMask1} trig2:{newrel.TriggerStatusEx.EventMask2} trig3:{newrel.TriggerStatusEx.EventMask3}");
                }
            }

            // Relays itself is left unchanged.
            return output;
        }
    }
}
