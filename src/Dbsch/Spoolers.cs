/*
 * Holds one outgoing message with Email, Subject and Body. Valid and Method are non-nullable, so
 * they read 0 when the JSON omits them. The strings have no initializer and default to null.
 */
using System;
using System.Text.Json.Serialization;

namespace Valdelio.Dbsch;

public class Spoolers
{
    [JsonIgnore]
    public DateTime? CreatedAt { get; set; } = DateTime.UtcNow;

    [JsonIgnore]
    public DateTime? UpdatedAt { get; set; } = DateTime.UtcNow;

    [JsonIgnore]
    public DateTime? DeletedAt { get; set; }

    public long Id { get; set; }

    public long Valid { get; set; }

    public long Method { get; set; }

    public string Email { get; set; }

    public string Subject { get; set; }

    public string Body { get; set; }
}
