/*
 * Holds numeric device-type codes, acknowledge states and EventIdentity alarm status values used
 * by the converters. Two switch functions translate between those codes and eClassIdentity. They
 * are not exact inverses on unexpected input, since each falls back to a different value.
 */
using Valdelio.Models;
using Valdelio.AtgNotification;

namespace Valdelio.Profiles {
    /// <summary>
    /// Device Constants Class
    /// </summary>
    public class DeviceConstants {
        public const long DeviceTank = 0;
        public const long DeviceSensor = 1;
        public const long DevicePump = 2;
        public const long DeviceSite = 3;
        public const long DeviceLine = 4;
        public const long MaxRelays = 36;
        /// <summary>
        /// Equal in value to DeviceStatusOK. The relay converter compares each trigger against it
        /// and drops relays with no trigger set.
        /// </summary>
        public static readonly EventIdentity DeviceTiggerStatusNone = new EventIdentity(0, 0, 0);

        public const long AckStatusOFF = 0;
        public const long AckStatusReq = 1;
        public const long AckStatusAck = 2;

        #region "Alarm Events Constants"
        /// <summary>
        /// Each status here differs only in the first of the three EventIdentity components. Apart
        /// from DeviceStatusNotValid and DeviceStatusOK, that component is a single power of two,
        /// so statuses can be combined and cleared as bits; the line measurement converter, for
        /// instance, ORs in DeviceStatusNoLink and masks it out again.
        /// </summary>
        public static readonly EventIdentity DeviceStatusNotValid = new EventIdentity(-1, 0, 0);
        public static readonly EventIdentity DeviceStatusOK = new EventIdentity(0, 0, 0);
        public static readonly EventIdentity DeviceStatusWaterHigh = new EventIdentity(1, 0, 0);
        public static readonly EventIdentity DeviceStatusProductHigh = new EventIdentity(8, 0, 0);
        public static readonly EventIdentity DeviceStatusNoLink = new EventIdentity(32, 0, 0);
        public static readonly EventIdentity DeviceStatusDisabled = new EventIdentity(64, 0, 0);
        public static readonly EventIdentity DeviceStatusNotInitialized = new EventIdentity(128, 0, 0);
        public static readonly EventIdentity DeviceStatusLargeLeak = new EventIdentity(256, 0, 0);
        public static readonly EventIdentity DeviceStatusBadData = new EventIdentity(512, 0, 0);
        public static readonly EventIdentity DeviceStatusCommunication = new EventIdentity(1024, 0, 0);
        public static readonly EventIdentity DeviceStatusLeak = new EventIdentity(4096, 0, 0);
        public static readonly EventIdentity DeviceStatusNoLeakTest = new EventIdentity(1048576, 0, 0);
        public static readonly EventIdentity DeviceStatusNoLeakTest01 = new EventIdentity(2097152, 0, 0);
        public static readonly EventIdentity DeviceStatusSuddenLoss = new EventIdentity(16777216, 0, 0);
        public static readonly EventIdentity DeviceStatusWaterHighHigh = new EventIdentity(33554432, 0, 0);
        public static readonly EventIdentity DeviceStatusBatteryLow = new EventIdentity(268435456, 0, 0);
        public static readonly EventIdentity DeviceTemperatureHigh = new EventIdentity(536870912, 0, 0);
        public static readonly EventIdentity DeviceTemperatureLow = new EventIdentity(1073741824, 0, 0);
        #endregion

        /// <summary>
        /// Any code outside 0 to 4 maps to CLASS_SITE, so 7 becomes CLASS_SITE and, mapped back, 3.
        /// </summary>
        public static eClassIdentity MapFromMaglinkDeviceType(long type) {
            switch (type) {
                case DeviceTank:
                    return eClassIdentity.CLASS_TANK;
                case DeviceSensor:
                    return eClassIdentity.CLASS_SENSOR;
                case DevicePump:
                    return eClassIdentity.CLASS_PUMP;
                case DeviceSite:
                    return eClassIdentity.CLASS_SITE;
                case DeviceLine:
                    return eClassIdentity.CLASS_LINE;
                default:
                    return eClassIdentity.CLASS_SITE; //Default case case when Error or Unknow type
            }
        }


        /// <summary>
        /// Any class outside the five listed, such as CLASS_PRESSURE_SENSOR, maps to DeviceTank
        /// (0), which afterwards cannot be told apart from a real tank.
        /// </summary>
        public static long MapToMaglinkDeviceType(eClassIdentity type) {
            switch (type) {
                case eClassIdentity.CLASS_TANK:
                    return DeviceTank;
                case eClassIdentity.CLASS_SENSOR:
                    return DeviceSensor;
                case eClassIdentity.CLASS_PUMP:
                    return DevicePump;
                case eClassIdentity.CLASS_SITE:
                    return DeviceSite;
                case eClassIdentity.CLASS_LINE:
                    return DeviceLine;
                default:
                    return DeviceTank; //Default case case when Error or Unknow type
            }
        }

    }
}
