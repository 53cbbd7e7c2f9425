/*
 * Probe configuration for one tank, with predicates that sort ProbeType into families by fixed
 * lists of enum members. The PG family is exactly the union of the DMP family (8 types) and the
 * XMT/XSI family (5 types). Dovnet is PG plus radar, and Pnet is the PV, one-wire DMP and analog
 * types together. The Dovnet and Pnet lists share no member, so no type answers true to both. The
 * density and AEF predicates read DensmeterType and ignore ProbeType.
 */
namespace Valdelio.AtgNotification;

public class sProbeSetup
{
    public eTankProbeType ProbeType { get; set; }
    public eProbeDensmeterType DensmeterType { get; set; }
    public eTankWaterFloat WaterFloatType { get; set; }
    /// <summary>
    /// Both coefficient arrays and ModelLabel start null and must be assigned before they are read.
    /// </summary>
    public double[] DensmeterCoefficientA { get; set; } = null!;
    public double[] DensmeterCoefficientB { get; set; } = null!;
    public string ModelLabel { get; set; } = null!;
    public double Velocity { get; set; }
    public byte ProductType { get; set; }
    public byte ApplicationType { get; set; }
    public byte ProductGroup { get; set; }

    /// <summary>
    /// Every type in IsDMPProbe or IsXMTXSIProbe also appears here, so a new type added to either
    /// of those must be added here too. For example, TPT_DMP_DENS is true both here and in
    /// IsDMPProbe.
    /// </summary>
    public bool IsPGProbe()
    {
        if (ProbeType == eTankProbeType.TPT_DMP
            || ProbeType == eTankProbeType.TPT_XMT_XSI
            || ProbeType == eTankProbeType.TPT_XSI_RF
            || ProbeType == eTankProbeType.TPT_DMP_FLEX
            || ProbeType == eTankProbeType.TPT_DMP_RF
            || ProbeType == eTankProbeType.TPT_XMT_EXD
            || ProbeType == eTankProbeType.TPT_DMP_MAG_RF
            || ProbeType == eTankProbeType.TPT_DMP_FLEX_MAG_RF)
        {
            return true;
        }

        // The second group holds the AEF and density variants; splitting the lists into two ifs
        // does not change the result.
        if (ProbeType == eTankProbeType.TPT_DMP_AEF
            || ProbeType == eTankProbeType.TPT_DMP_DENS
            || ProbeType == eTankProbeType.TPT_DMP_DENS_AEF
            || ProbeType == eTankProbeType.TPT_XMT_XSI_AEF
            || ProbeType == eTankProbeType.TPT_XMT_XSI_AEF_RF)
        {
            return true;
        }

        return false;
    }

    public bool IsDMPProbe()
    {
        // One-wire DMP types are not listed here because they belong to IsDMPOWProbe and the Pnet
        // family, so TPT_DMP_ONE_WIRE returns false.
        if (ProbeType == eTankProbeType.TPT_DMP
            || ProbeType == eTankProbeType.TPT_DMP_FLEX
            || ProbeType == eTankProbeType.TPT_DMP_RF
            || ProbeType == eTankProbeType.TPT_DMP_MAG_RF
            || ProbeType == eTankProbeType.TPT_DMP_FLEX_MAG_RF)
        {
            return true;
        }

        if (ProbeType == eTankProbeType.TPT_DMP_AEF
            || ProbeType == eTankProbeType.TPT_DMP_DENS
            || ProbeType == eTankProbeType.TPT_DMP_DENS_AEF)
        {
            return true;
        }

        return false;
    }

    public bool IsModbusProbe()
    {
        // Radar is the only type reported as Modbus, and it is outside the PG lists, so
        // IsDovnetProbe needs this separate check.
        if (ProbeType == eTankProbeType.TPT_RADAR)
        {
            return true;
        }

        return false;
    }

    public bool IsXMTXSIProbe()
    {
        if (ProbeType == eTankProbeType.TPT_XMT_XSI
            || ProbeType == eTankProbeType.TPT_XSI_RF
            || ProbeType == eTankProbeType.TPT_XMT_EXD)
        {
            return true;
        }

        if (ProbeType == eTankProbeType.TPT_XMT_XSI_AEF
            || ProbeType == eTankProbeType.TPT_XMT_XSI_AEF_RF)
        {
            return true;
        }

        return false;
    }

    public bool IsPGDensProbe()
    {
        // PROBE_DENSMETER_AND_AEF_DMP_INTERNAL makes both this method and IsPGAEFProbe true; each
        // other listed value makes only one of them true.
        if (DensmeterType == eProbeDensmeterType.PROBE_DENSMETER_DMP_INTERNAL
            || DensmeterType == eProbeDensmeterType.PROBE_DENSMETER_AND_AEF_DMP_INTERNAL)
        {
            return true;
        }

        return false;
    }

    public bool IsPGAEFProbe()
    {
        if (DensmeterType == eProbeDensmeterType.PROBE_DENS_AEF_DMP_INTERNAL
            || DensmeterType == eProbeDensmeterType.PROBE_DENSMETER_AND_AEF_DMP_INTERNAL)
        {
            return true;
        }

        return false;
    }

    public bool IsDovnetProbe()
    {
        // Covers 14 types: the 13 PG types plus radar.
        if (IsPGProbe() || IsModbusProbe())
        {
            return true;
        }

        return false;
    }

    public bool IsPnetProbe()
    {
        // Covers 6 types: 2 PV, 3 one-wire DMP and 1 analog. None of them appears in the Dovnet
        // lists.
        if (IsPVProbe() || IsDMPOWProbe() || IsPnetAnalogProbe())
        {
            return true;
        }

        return false;
    }

    public bool IsPVProbe()
    {
        if (ProbeType == eTankProbeType.TPT_PV_924B
            || ProbeType == eTankProbeType.TPT_PV_924A)
        {
            return true;
        }

        return false;
    }

    public bool IsDMPOWProbe()
    {
        if (ProbeType == eTankProbeType.TPT_DMP_ONE_WIRE
            || ProbeType == eTankProbeType.TPT_DMP_FLEX_ONE_WIRE
            || ProbeType == eTankProbeType.TPT_DMP_ONE_WIRE_NOEPA)
        {
            return true;
        }

        return false;
    }

    public bool IsPnetAnalogProbe()
    {
        if (ProbeType == eTankProbeType.TPT_PN_ANALOG)
        {
            return true;
        }

        return false;
    }
}
