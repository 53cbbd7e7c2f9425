/*
 * Descriptive header of an LLD, joining its number with its tank and product family; the
 * description strings are nullable and have no default.
 */
namespace Valdelio.Models;

public class LldHeaderModel {
    public long LldNumber { get; set; } = 0;
    public string? LldDescription { get; set; }
    public long TankNumber { get; set; } = 0;
    public string? TankDescription { get; set; }
    public long ProductFamily { get; set; } = 0;
    public string? ProductFamilyName { get; set; }
}
