/*
 * Models a text command sent to a probe and its result. ProbeCommand.Create fills a fresh command
 * with a new GUID token and a UTC creation time, then returns the token. Complete later copies the
 * result fields from a received ProbeCommand. ProbeCommandGui carries the same data with a numeric
 * serial instead of a string one.
 */
using System;
using System.Text.Json.Serialization;

namespace Valdelio.Models
{
    public class ProbeCommandRequest
    {
        public string Command { get; set; }
    }

    public class ProbeCommandData
    {
        public string Command { get; set; }
        public string CompleteCommand { get; set; }
        public bool Completed { get; set; }
        public long CreatedOn { get; set; }
        public long ExecutedOn { get; set; }
        public string Response { get; set; }
        public string Token { get; set; }

        /// <summary>
        /// JsonIgnore keeps NotificationAckLevel and AtgToken out of serialized payloads, so they
        /// exist only in memory.
        /// </summary>
        [JsonIgnore]
        public eProbeCommandNotificationAckLevel NotificationAckLevel { get; set; }
        [JsonIgnore]
        public string AtgToken { get; set; }
    }

    public class ProbeCommand : ProbeCommandData
    {
        public string Serial { get; set; }

        public string Create(string serial, string text)
        {
            Serial = new string(serial);
            Command = new string(text);
            Token = Guid.NewGuid().ToString();
            // Converting the Local time to UTC and then to Unix seconds gives CreatedOn as seconds
            // since the epoch, whatever the host time zone.
            DateTimeOffset created = new DateTimeOffset(DateTime.Now);
            created = created.ToUniversalTime();
            CreatedOn = created.ToUnixTimeSeconds();
            ExecutedOn = (long)0;
            CompleteCommand = new string("");
            Response = new string("");
            return Token;
        }

        /// <summary>
        /// Token, Command, Serial and CreatedOn are not copied, so the local command keeps its
        /// identity. AtgToken is copied even though JSON excludes it.
        /// </summary>
        public void Complete(ProbeCommand received)
        {
            CompleteCommand = received.CompleteCommand;
            Completed = received.Completed;
            ExecutedOn = received.ExecutedOn;
            Response = received.Response;
            AtgToken = received.AtgToken;
        }
    }

    public class ProbeCommandGui: ProbeCommandData
    {
        public Int64 Serial { get; set; }
    }
}
