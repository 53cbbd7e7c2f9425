/*
 * Builds the relay list for a line from its database row, keeping only relays that have some
 * trigger status set.
 */
using AutoMapper;
using Valdelio.Models;
using Valdelio.AtgManagers;
using Valdelio.Dbsch;

namespace Valdelio.Profiles
{
    public class LineRelaysTypeConverter: ITypeConverter<Llds, cLldRelays>
    {
        public cLldRelays Convert(Llds dbLld, cLldRelays lldRelays, ResolutionContext context)
        {
            if (lldRelays == null) {
                lldRelays = new cLldRelays();
            }
            // New relays are appended to any list already present in a passed-in destination,
            // which is not cleared first.
            if (lldRelays.Relays == null) {
                lldRelays.Relays = new List<LldRelayModel>();
            }
            if (dbLld.Relays == null) {
                return lldRelays;
            }

            foreach (Dbsch.Relays dbsch in dbLld.Relays!) {
                LldRelayModel rel = new LldRelayModel();
                rel.RelayNumber = dbsch.RelayNumber ?? 0;
                rel.Location = dbsch.Location;
                // Missing trigger parts count as 0. A relay whose three parts are all 0 equals
                // DeviceTiggerStatusNone and is skipped.
                rel.TriggerStatusEx = new EventIdentity(
                    dbsch.TriggerStatus ?? 0, 
                    dbsch.TriggerStatus2 ?? 0, 
                    dbsch.TriggerStatus3 ?? 0);
                if (rel.TriggerStatusEx != DeviceConstants.DeviceTiggerStatusNone) {
                    lldRelays.Relays.Add(rel);
                }
            }

            return lldRelays;
        }
    }
}
