/*
 * Builds an sLineSetupData from a line's database row. Missing values are filled with defaults,
 * minimum pressures are clamped, and sensor and LIM positions are packed into single address
 * numbers. Nested address objects are created only when absent, so a passed-in destination keeps
 * its own instances.
 */
using AutoMapper;
using Valdelio.AtgNotification;
using Valdelio.Dbsch;
using static System.Math;

namespace Valdelio.Profiles {
    public class LineSetupDataTypeConverter : ITypeConverter<Llds, sLineSetupData> {
        public sLineSetupData Convert(Llds dbLld, sLineSetupData lineSetup, ResolutionContext context) {
            if (lineSetup == null) {
                lineSetup = new sLineSetupData();
            }

            //LLD Info
            lineSetup.Id = (uint)dbLld.LldNumber!;
            lineSetup.LineEnabled = dbLld.Enabled;   
            lineSetup.LldType = (uint)((dbLld.IoSensorAddress ?? 0) > 0 ? 1 : 0);

            //Pressure sensor
            if (lineSetup.Sensor == null) {
                lineSetup.Sensor = new sDeviceAddress();
            }
            lineSetup.Sensor.Type = eClassIdentity.CLASS_PRESSURE_SENSOR;

            // For legacy systems, the sensor address was not in the sctructure, then we set to 1 and define te position according to other fields.
            lineSetup.Sensor.Address = (uint)(dbLld.IoSensorAddress ?? 1);

            // The sensor address is 1-based with eight positions per address. Address 2 with
            // position 3 gives (2-1)*8+3 = 11, and when both are missing or too small they fall
            // back to 1, giving 1.
            lineSetup.Sensor.Address = lineSetup.Sensor.Address < 1 ? 1 : lineSetup.Sensor.Address;
            lineSetup.Sensor.Address = (lineSetup.Sensor.Address - 1) * 8;
            uint sensorPosition = (uint)(dbLld.IoSensorPosition ?? 1);
            // Position is clamped to 1..8, so 0 becomes 1 and 12 becomes 8.
            sensorPosition = (uint)(sensorPosition < 1 ? 1 : sensorPosition > 8 ? 8 : sensorPosition); 
            lineSetup.Sensor.Address += sensorPosition;

            lineSetup.PressureSpan = dbLld.SensorSpan ?? 87;

            if (lineSetup.LimInput == null) {
                lineSetup.LimInput = new sDeviceAddress();
            }
            lineSetup.LimInput.Type = eClassIdentity.NO_OWNER;
            // Location steps the address by 4, and the result is scaled by 10 with the 0-based
            // position added. Address 1, location 2, position 3 gives 1+4 = 5, then 5*10+2 = 52.
            // When the base is 0, the type stays NO_OWNER and Address keeps its previous value.
            uint limAddressInput = (uint)((dbLld.LimStpAddress ?? 0) + Max(0, (dbLld.LimStpLocation ?? 1) - 1) * 4);
            if (limAddressInput > 0) {
                lineSetup.LimInput.Type = eClassIdentity.CLASS_PHYSICAL_PNET_LIM_CHANNEL;
                lineSetup.LimInput.Address = limAddressInput * 10 + (uint)Max(0, (dbLld.LimStpPosition ?? 1) - 1);
            }

            // LIM-STP Card 
            if (lineSetup.LimStp == null) {
                lineSetup.LimStp = new sDeviceAddress();
            }
            lineSetup.LimStp.Type = eClassIdentity.NO_OWNER;
            // Uses the same fields and formula as LimInput, so whenever the base is positive both
            // hold equal addresses.
            uint limAddressStp = (uint)((dbLld.LimStpAddress ?? 0) + Max(0, (dbLld.LimStpLocation ?? 1) - 1) * 4);
            if (limAddressStp > 0) {
                lineSetup.LimStp.Type = eClassIdentity.CLASS_PHYSICAL_PNET_LIM_CHANNEL;
                lineSetup.LimStp.Address = limAddressStp * 10 + (uint)Max(0, (dbLld.LimStpPosition ?? 1) - 1);
            }

            lineSetup.LineBeta = dbLld.LineBeta ?? 0;
            lineSetup.LineCalibratedBeta = dbLld.LineCalibratedBeta ?? 0;
            lineSetup.LineLength = dbLld.LineLength ?? 0;
            lineSetup.LineSegmentVolume = dbLld.LineSegmentVolume ?? 0;
            lineSetup.MinimumDispensingPressure = dbLld.MinimumDispensingPressure ?? 0;
            // A stored value below 1, or none, is replaced by 16; test pressure below uses 20 the
            // same way.
            lineSetup.MinimumDispensingPressure = lineSetup.MinimumDispensingPressure < 1 ? 16 : lineSetup.MinimumDispensingPressure;
            lineSetup.MinimumTestPressure = dbLld.MinimumTestPressure ?? 0;
            lineSetup.MinimumTestPressure = lineSetup.MinimumTestPressure < 1 ? 20 : lineSetup.MinimumTestPressure;
            // REASON_NONE is ORed into whatever mask is stored, including none.
            lineSetup.ShutdownEnableMask = (dbLld.ShutdownEnableMask ?? 0) | (long)eShutDownReasonMask.REASON_NONE;
            lineSetup.AutoLeakTestEnabled = dbLld.AutoLeakTestEnabled;
            lineSetup.AutoLeakTestRepetition = (uint)(dbLld.AutoLeakTestRepetition ?? 0);
            lineSetup.AutoLeakTestWarning01 = dbLld.AutoLeakTestWarning01 ?? 0;
            lineSetup.AutoLeakTestWarning02 = dbLld.AutoLeakTestWarning02 ?? 0;
            lineSetup.AutoLeakTestWarning30 = dbLld.AutoLeakTestWarning30 ?? 0;
            lineSetup.TankGroupNumber = 0; //not needed for Web
            lineSetup.TankNumber = (uint)(dbLld.TankNumber ?? 0);

            //CA200A
            lineSetup.LargeLeakThreshold = dbLld.LargeLeakThreshold ?? 0;
            lineSetup.MinimumIdlePressure = dbLld.MinimumIdlePressure ?? 0;
            lineSetup.MinimumIdlePressureTime = (uint)(dbLld.MinimumIdlePressureTime ?? 0);

            return lineSetup;
        }
    }
}
