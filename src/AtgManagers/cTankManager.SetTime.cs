/*
 * Logs the value in the timetoSet field, then wraps it in a send-type notification with the
 * real-time-clock set ID and returns it without dispatching.
 */
using Valdelio.AtgManagers;
using Valdelio.AtgNotification;
using Valdelio.Dbsch;
using Valdelio.Models;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;
using System.Security.Cryptography;

namespace Valdelio.AtgManagers
{
    public partial class cTankManager
    {
        private Notification SetTimeRequest()
        {
            Logger.Log(Logger.MIdTankMng, Logger.Level.Info, $"Set Time to {timetoSet}");
            Notification returnMessage;
            // Reading timetoSet inside lock(this) keeps it consistent only against other code that
            // locks this same instance.
            lock (this)
            {
                returnMessage = new Notification<long>(NotificationDispatchType.Send, eNotifierId.NID_RTC_TIME_SET, timetoSet);

            }

            return returnMessage;
        }
    }
}
