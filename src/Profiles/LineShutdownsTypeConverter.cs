/*
 * Copies every shutdown rule of a line's database row into a cLldShutdowns list with no filtering,
 * replacing each missing value with 0.
 */
using AutoMapper;
using Valdelio.Models;
using Valdelio.AtgManagers;
using Valdelio.Dbsch;

namespace Valdelio.Profiles
{
    public class LineShutdownsTypeConverter: ITypeConverter<Llds, cLldShutdowns>
    {
        public cLldShutdowns Convert(Llds dbLld, cLldShutdowns lldShutdowns, ResolutionContext context) {
            if (lldShutdowns == null) {
                lldShutdowns = new cLldShutdowns();
            }
            // Rules are appended to any list a passed-in destination already holds. A row with no
            // shutdown collection returns the destination with an empty or unchanged list.
            if (lldShutdowns.LldShutdowns == null) {
                lldShutdowns.LldShutdowns = new List<LldShutdownModel>();
            }
            if (dbLld.LldShutdowns == null) {
                return lldShutdowns;
            }

            foreach (Dbsch.LldShutdowns dbsch in dbLld.LldShutdowns!) {
                LldShutdownModel shutdown = new LldShutdownModel();
                shutdown.DeviceType = dbsch.DeviceType ?? 0;
                shutdown.DeviceNumber = dbsch.DeviceNumber ?? 0;
                // Unlike the relay converter, this keeps a rule whose trigger parts are all 0.
                shutdown.TriggerStatusEx = new EventIdentity(
                    dbsch.TriggerStatus ?? 0,
                    dbsch.TriggerStatus2 ?? 0,
                    dbsch.TriggerStatus3 ?? 0);
                shutdown.ActionType = (int)(dbsch.ActionType ?? 0);
                shutdown.ActionDelay = dbsch.ActionDelay ?? 0;

                lldShutdowns.LldShutdowns.Add(shutdown);
            }

            return lldShutdowns;
        }
    }
}
