/*
 * Converts a database tank row into an sProbeSetup as an extension method. It maps the probe type,
 * derives the water-float mode from the stored float and ignore settings, then picks a densmeter
 * type from the probe family, the float kind and the densmeter flag. Finally it copies the
 * coefficients, model label and scaled velocity into the result.
 */
using Valdelio.Dbsch;
using Valdelio.AtgNotification;
using Valdelio.Profiles;

namespace Valdelio.Helpers
{
    public static class TankToProbeSetup
	{
        public static sProbeSetup ProbeSetup(this Dbsch.Tanks dbTank)
        {
            sProbeSetup probeSetup = new();
            probeSetup.ProbeType = TankConstants.MapFromMaglinkProbeType(dbTank.ProbeType.GetValueOrDefault());
            // When the float setting is missing, it is treated as enum value 1.
            eTankWaterFloatType WaterFloat = (eTankWaterFloatType)(dbTank.ProbeWaterFloat ?? 1);

            eTankWaterIgnore WaterIgnore = (eTankWaterIgnore)dbTank.ProbeWaterIgnore;
            eProbeDensmeter densmeter = (eProbeDensmeter)dbTank.ProbeDensmeter;
            // For a mechanical float, the ignore setting chooses between inactive, inactive during
            // delivery with errors enabled, and errors enabled. AEF always enables errors, and any
            // other kind means no float.
            if (WaterFloat == eTankWaterFloatType.T_WATER_FLOAT)
            {
                if (WaterIgnore == eTankWaterIgnore.T_WATER_ACT_INACTIVE)
                {
                    probeSetup.WaterFloatType = eTankWaterFloat.T_WATER_FLOAT_INACTIVE;
                }
                else if (WaterIgnore == eTankWaterIgnore.T_WATER_ACT_INACTIVE_DELIVERY)
                {
                    probeSetup.WaterFloatType = eTankWaterFloat.T_WATER_FLOAT_DELIV_INACT_ERR_ENABLE;
                }
                else
                {
                    probeSetup.WaterFloatType = eTankWaterFloat.T_WATER_FLOAT_ERR_ENABLE;
                }
            }
            else if (WaterFloat == eTankWaterFloatType.T_WATER_AEF)
            {
                probeSetup.WaterFloatType = eTankWaterFloat.T_WATER_FLOAT_ERR_ENABLE;
            }
            else
            { 
                probeSetup.WaterFloatType = eTankWaterFloat.T_WATER_FLOAT_NONE;
            }
            // This default stays for PN_ANALOG and for any probe type not listed below.
            probeSetup.DensmeterType = eProbeDensmeterType.PROBE_DENSMETER_NONE;
            switch (probeSetup.ProbeType)
            {
                // For this probe family, only AEF sets a type, the internal DMP AEF density. The
                // densmeter flag is not consulted.
                case eTankProbeType.TPT_XMT_XSI:
                case eTankProbeType.TPT_XSI_RF:
                case eTankProbeType.TPT_XMT_EXD:
                    if (WaterFloat == eTankWaterFloatType.T_WATER_AEF)
                    {
                        probeSetup.DensmeterType = eProbeDensmeterType.PROBE_DENS_AEF_DMP_INTERNAL; 
                    }
                    break;
                
                // There are four outcomes: AEF with a densmeter, AEF only, a densmeter only, or
                // neither, which leaves NONE.
                case eTankProbeType.TPT_DMP:
                case eTankProbeType.TPT_DMP_FLEX:
                case eTankProbeType.TPT_DMP_MAG_RF:
                case eTankProbeType.TPT_DMP_FLEX_MAG_RF:
                if (WaterFloat == eTankWaterFloatType.T_WATER_AEF)
                {
                    if (densmeter == eProbeDensmeter.PROBE_DENS_EXIST)
                    {
                        probeSetup.DensmeterType = eProbeDensmeterType.PROBE_DENSMETER_AND_AEF_DMP_INTERNAL;
                    }
                    else
                    { 
                        probeSetup.DensmeterType = eProbeDensmeterType.PROBE_DENS_AEF_DMP_INTERNAL;
                    }
                }
                else
                { 
                    if (densmeter == eProbeDensmeter.PROBE_DENS_EXIST)
                    {
                        probeSetup.DensmeterType = eProbeDensmeterType.PROBE_DENSMETER_DMP_INTERNAL;
                    }
                }
                break;

                // With AEF the result is the PV AEF type whatever the densmeter flag says. Without
                // AEF, a densmeter selects the PV densmeter type.
                case eTankProbeType.TPT_PV_924A:
                case eTankProbeType.TPT_PV_924B:
                    if (WaterFloat == eTankWaterFloatType.T_WATER_AEF)
                    {
                        if (densmeter == eProbeDensmeter.PROBE_DENS_EXIST)
                        {
                            probeSetup.DensmeterType = eProbeDensmeterType.PROBE_DENS_AEF_PV_INTERNAL;
                        }
                        else
                        {
                            probeSetup.DensmeterType = eProbeDensmeterType.PROBE_DENS_AEF_PV_INTERNAL;
                        }
                    }
                    else
                    {
                        if (densmeter == eProbeDensmeter.PROBE_DENS_EXIST)
                        {
                            probeSetup.DensmeterType = eProbeDensmeterType.PROBE_DENSMETER_PV_INTERNAL;
                        }
                    }
                    break;

                // Follows the same four-way pattern as the DMP family, using the one-wire DMPOW
                // variants.
                case eTankProbeType.TPT_DMP_ONE_WIRE:
                case eTankProbeType.TPT_DMP_FLEX_ONE_WIRE:
                    if (WaterFloat == eTankWaterFloatType.T_WATER_AEF)
                    {
                        if (densmeter == eProbeDensmeter.PROBE_DENS_EXIST)
                        {
                            probeSetup.DensmeterType = eProbeDensmeterType.PROBE_DENSMETER_AND_AEF_DMPOW_INTERNAL;
                        }
                        else
                        {
                            probeSetup.DensmeterType = eProbeDensmeterType.PROBE_DENS_AEF_DMPOW_INTERNAL;
                        }
                    }
                    else
                    {
                        if (densmeter == eProbeDensmeter.PROBE_DENS_EXIST)
                        {
                            probeSetup.DensmeterType = eProbeDensmeterType.PROBE_DENSMETER_DMPOW_INTERNAL;
                        }
                    }
                    break;

                case eTankProbeType.TPT_PN_ANALOG:
                    break;
            }
            // Arrays are created with three slots when absent. Slot 0 takes the densmeter
            // coefficient and slot 1 the AEF coefficient, while slot 2 is left unchanged. A
            // missing coefficient becomes 0.
            if (probeSetup.DensmeterCoefficientA == null)
            {
                probeSetup.DensmeterCoefficientA = new double[3];
            }
            probeSetup.DensmeterCoefficientA[0] = (double)dbTank.ProbeDensmeterCoeffA.GetValueOrDefault();
            probeSetup.DensmeterCoefficientA[1] = (double)dbTank.ProbeAefDensmeterCoeffA.GetValueOrDefault();

            if (probeSetup.DensmeterCoefficientB == null)
            {
                probeSetup.DensmeterCoefficientB = new double[3];
            }
            probeSetup.DensmeterCoefficientB[0] = (double)dbTank.ProbeDensmeterCoeffB.GetValueOrDefault();
            probeSetup.DensmeterCoefficientB[1] = (double)dbTank.ProbeAefDensmeterCoeffB.GetValueOrDefault();
            
            probeSetup.ModelLabel = dbTank.ProbeModelLabel;
            // Velocity is stored in tenths, so 15000 becomes 1500.0. ProbeVelocity must be set,
            // because .Value throws when it is null.
            probeSetup.Velocity = ((double)dbTank.ProbeVelocity!.Value) / 10.0d;

            sProbeSetup ps = probeSetup;
            ps.ProductType = (byte)dbTank.ProductFamily.GetValueOrDefault();
            sProbeSetup ps2 = probeSetup;
            ps2.ApplicationType = (byte)dbTank.ApplicationType.GetValueOrDefault();
            return probeSetup;
        }
    }
}
