/*
 * Defines the line leak detector event identities and converts them to and from ATG notification
 * event ids. OK, wire-open and wire-short reuse the device and sensor identities, and the rest are
 * built here or taken from DeviceConstants. MapToMaglinkAlarm switches on the enum.
 * MapFromMaglinkAlarm tests the identity against each field in turn, and its cases mirror the
 * forward mapping. Either direction falls back to the "no problem" value: unmatched enum ids give
 * LineStatusOK, and unmatched identities give EID_NONE.
 */
using static Valdelio.Profiles.DeviceConstants;
using static Valdelio.Profiles.SensorConstants;
using Valdelio.Models;

namespace Valdelio.Profiles;

public class LldConstants
{
	public static readonly EventIdentity LineStatusOK = DeviceStatusOK;

	public static readonly EventIdentity LineStatusWireOpen = SensorStatusWireOpen;
	public static readonly EventIdentity LineStatusWireShort = SensorStatusWireShort;

	/// <summary>
	/// The two pump identities differ only in their first component, which holds a single set bit
	/// (0x00080000 and 0x00400000).
	/// </summary>
	public static readonly EventIdentity LineStatusStpError     = new(0x00080000L, 0L, 0L);
	public static readonly EventIdentity LineStatusStpNoLink    = new(0x00400000L, 0L, 0L);

	public static readonly EventIdentity LineStatusLowPressure  =new(0x00800000L, 0L, 0L);     //EID_LOW_PRESSURE
	/// <summary>
	/// Unlike the other local identities, this one sets only the second component, to 1, with the
	/// first left at zero.
	/// </summary>
	public static readonly EventIdentity LineStatusNoLeakTest30 =new(0x00000000L, 1L, 0L);     //EID_NO_LEAK_TEST_30




	/// <summary>
	/// These three values describe a pump state and are not used by either mapping method below.
	/// </summary>
	public const long StpStateOff = 0L;
	public const long StpStateOn = 1L;
	public const long StpStateUnknown = 2L;

	/// <summary>
	/// Twelve enum values are mapped explicitly; EID_NONE and any other value fall through to
	/// LineStatusOK.
	/// </summary>
	public static EventIdentity MapToMaglinkAlarm(AtgNotification.eEventId eventId)
	{
		switch (eventId)
		{
			case AtgNotification.eEventId.EID_STP_FAILURE:          return LineStatusStpNoLink;
			case AtgNotification.eEventId.EID_STP_ERROR:            return LineStatusStpError;
			case AtgNotification.eEventId.EID_PROBE_DISABLED:       return DeviceStatusDisabled;
			case AtgNotification.eEventId.EID_PROBE_FAILURE:        return DeviceStatusNoLink;
			case AtgNotification.eEventId.EID_SENSOR_OPEN:          return LineStatusWireOpen;
			case AtgNotification.eEventId.EID_SENSOR_SHORT:         return LineStatusWireShort;
			case AtgNotification.eEventId.EID_FAILED_LEAK_TEST:     return DeviceStatusLeak;
			case AtgNotification.eEventId.EID_NO_LEAK_TEST:         return DeviceStatusNoLeakTest;
			case AtgNotification.eEventId.EID_NO_LEAK_TEST_01:      return DeviceStatusNoLeakTest01;
			case AtgNotification.eEventId.EID_LOW_PRESSURE:         return LineStatusLowPressure;
			case AtgNotification.eEventId.EID_LARGE_LEAK:           return DeviceStatusLargeLeak;
			case AtgNotification.eEventId.EID_NO_LEAK_TEST_30:      return LineStatusNoLeakTest30;
		}

		return LineStatusOK;
	}


	/// <summary>
	/// EventIdentity values are static readonly fields rather than constants, so they cannot be
	/// case labels, and each case uses a when guard with the == operator. Guards run top to bottom,
	/// so if two fields compared equal, the earlier case would decide the result.
	/// </summary>
	public static AtgNotification.eEventId MapFromMaglinkAlarm(EventIdentity trigger)
	{
		switch (trigger)
		{
			case var _ when trigger == LineStatusOK:                return AtgNotification.eEventId.EID_NONE;
			case var _ when trigger == LineStatusStpNoLink:         return AtgNotification.eEventId.EID_STP_FAILURE;
			case var _ when trigger == LineStatusStpError:          return AtgNotification.eEventId.EID_STP_ERROR;
			case var _ when trigger == DeviceStatusDisabled:        return AtgNotification.eEventId.EID_PROBE_DISABLED;
			case var _ when trigger == DeviceStatusNoLink:          return AtgNotification.eEventId.EID_PROBE_FAILURE;
			case var _ when trigger == LineStatusWireOpen:          return AtgNotification.eEventId.EID_SENSOR_OPEN;
			case var _ when trigger == LineStatusWireShort:         return AtgNotification.eEventId.EID_SENSOR_SHORT;
			case var _ when trigger == DeviceStatusLeak:            return AtgNotification.eEventId.EID_FAILED_LEAK_TEST;
			case var _ when trigger == DeviceStatusNoLeakTest:      return AtgNotification.eEventId.EID_NO_LEAK_TEST;
			case var _ when trigger == DeviceStatusNoLeakTest01:    return AtgNotification.eEventId.EID_NO_LEAK_TEST_01;
			case var _ when trigger == LineStatusLowPressure:       return AtgNotification.eEventId.EID_LOW_PRESSURE;
			case var _ when trigger == DeviceStatusLargeLeak:       return AtgNotification.eEventId.EID_LARGE_LEAK;
			case var _ when trigger == LineStatusNoLeakTest30:      return AtgNotification.eEventId.EID_NO_LEAK_TEST_30;
		}

		// An identity that matches no field, such as an unlisted device status, is reported as
		// EID_NONE, exactly like LineStatusOK.
		return AtgNotification.eEventId.EID_NONE;
	}
}
