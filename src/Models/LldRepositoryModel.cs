namespace Valdelio.Models;

/// <summary>
/// Storage view; LldShutdowns stays null until loaded, unlike the empty list in LldConfigModel.
/// </summary>
public class LldRepositoryModel : LldModel {
    public LldAlarmModel LldAlarm { get; set; } = new LldAlarmModel();           // Last generated alarm
    
    public string? TankDescription { get; set; } = "";
    public List<LldRelayModel>? Relays { get; set; } = null;
    public List<LldShutdownModel>? LldShutdowns { get; set; } = null;   // list of sensors connected for shutdown of the LLD with relevant actions
    
    public long ProductFamily { get; set; } = 0;
    public string? ProductFamilyName { get; set; } = "";
}
