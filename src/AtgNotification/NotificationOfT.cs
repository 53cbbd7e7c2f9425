/*
 * Extends the envelope with a typed Data payload. The base Create methods produce these, and
 * ToJson is overridden so the serializer sees the derived type and writes Data.
 */
namespace Valdelio.AtgNotification;

public class Notification<T> : Notification
{
    public T? Data { get; set; }

    public Notification() : base()
    {
        Data = default(T);
    }

    public Notification(eNotifierId id) : base(id)
    {
        Data = default(T);
    }

    public Notification(eNotifierId id, T? data) : base(id)
    {
        Data = data;
    }

    public Notification(NotificationDispatchType dispatch, eNotifierId id, T? data) : base(dispatch, id)
    {
        Data = data;
    }

    public override string ToJson()
    {
        if (IsEmpty()) { return "{}"; }
        return System.Text.Json.JsonSerializer.Serialize(this);
    }

}
