namespace Valdelio.Models;

/// <summary>
///     Network parameteres for LM800 server
/// </summary>
public class NetworkParamsModel
{
    /// <summary>
    /// The string fields have no initializer and stay null until filled.
    /// </summary>
    public string Ip { get; set; }
    public long Port { get; set; }
    public string Mask { get; set; }
    public string Gateway { get; set; }
    public string Dns1 { get; set; }
    public string Dns2 { get; set; }
    public bool Dhcp { get; set; }
}

/// <summary>
///     Network settings for LM800
/// </summary>
public class NetworkSettingsModel
{
    /// <summary>
    /// Result and NewSetting wrap the parameters in the reply.
    /// </summary>
    public bool Result { get; set; }
    public bool NewSetting { get; set; }
    public NetworkParamsModel Settings { get; set; } = new NetworkParamsModel();
}
