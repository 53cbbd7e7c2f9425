/*
 * Describes a detection device. DetectionAddressModel locates it by server, module, module
 * address, position and sub-position. DetectionModel adds its identity, probe geometry, threshold
 * positions and two coefficients. DetectionStatusModel holds availability flags and five bus
 * status codes.
 */
namespace Valdelio.Models
{
    public class DetectionAddressModel
    {
        /// <summary>
        /// Starts at -1 rather than 0, so a fresh address differs from one that names server 0.
        /// </summary>
        public long DeviceServer { get; set; } = -1;
        public long Module { get; set; }
        public long ModuleAddress { get; set; }
        public long Position { get; set; }
        public long SubPosition { get; set; }
    }

    public class DetectionModel : DetectionAddressModel
    {
        public long Device { get; set; }
        public string Serial { get; set; }
        public long SoftwareVersion { get; set; }
        public long NumberOfFloats { get; set; }
        public double ProbeLength { get; set; }
        public long ProbeType { get; set; }
        public long Model { get; set; }
        public string ModelName { get; set; }
        public string Description { get; set; }
        public long Capability { get; set; }
        public double Th1Position { get; set; }
        public double Th2Position { get; set; }
        public double Th3Position { get; set; }
        public double Th4Position { get; set; }
        public double Th5Position { get; set; }
        public double CoeffA { get; set; }
        public double CoeffB { get; set; }
    }

    public class DetectionStatusModel
    {
        public bool Available { get; set; }
        public bool Updated { get; set; }
        /// <summary>
        /// Each status code starts at 1, not 0, until it is set.
        /// </summary>
        public uint PnetStatus { get; set; } = 1;
        public uint Pnet2Status { get; set; } = 1;
        public uint PnetUStatus { get; set; } = 1;
        public uint DovnetStatus { get; set; } = 1;
        public uint IoStatus { get; set; } = 1;
    }
}
