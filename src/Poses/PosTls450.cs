/*
 * Answers serial-console commands for tank gauges in two framings: an uppercase first letter gives
 * a human-readable terminal reply, a lowercase one a compact protocol reply with a checksum.
 * Execute stores the packet, calls Command to set the set/inquiry and format flags, then
 * dispatches on the three-character code. Every helper reads those flags, so Command must run
 * first. Inquiries support only A61, an hourly reconciliation report built from the database. Set
 * commands either raise reset flags or write a threshold to both the database row and the
 * in-memory tank setup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.EntityFrameworkCore;

using Valdelio.Dbsch;
using Valdelio.Models;
using Valdelio.AtgManagers;
using Valdelio.AtgNotification;
using Valdelio.Helpers;
	
namespace Valdelio.Poses
{
    /// <summary>
    /// Command format:
    ///
    /// 1a. standard terminal format: [SI]xxx[nn][aaaaaa](0x0a|0x0d)[(0x0a|0x0d)]
    ///
    /// Response:
    ///
    /// 1b. standard terminal format: [aaaaaa](0x0a|0x0d)[(0x0a|0x0d)]
    ///
    /// 2a. protocol format: [si]xxx[nn][aaaaaa](0x0a|0x0d)[(0x0a|0x0d)]
    ///
    /// Response:
    ///
    /// 2b. protocol format: [aaaaaa](0x0a|0x0d)[(0x0a|0x0d)]
    ///
    /// Where:
    /// S = Set
    /// I = Inventory
    /// s = set
    /// i = inventory
    /// x = command id
    /// n - device id
    /// aaaaaa = parameters
    /// </summary>
	public class PosTls450 : PosCmdProtocol
	{
        /// <summary>
        /// Fixed reply for a rejected request and for any request whose reply came out empty.
        /// </summary>
        private const string ErrorResponse = "9999FF1B";
        private const string NewLine = "\r\n";
        /// <summary>
        /// Cleared at the start of every Execute; ResponseForThreshold sets them so the timestamp
        /// and header appear once even when several tanks are listed.
        /// </summary>
        private bool TimeStampAdded = false;
        private bool HeaderAdded = false;

        /// <summary>
        /// True only when the packet starts with 'S' or 'I'; false selects protocol framing,
        /// including for any other first character.
        /// </summary>
        private bool m_bTerminalFormat = false;

        /// <summary>
        /// True for 'S' or 's'; every other first character is handled as an inquiry.
        /// </summary>
        private bool m_bSetCommand = false;

		/// <summary>
		/// Tanks are matched by Setup.Id, not by the dictionary key; a requested device id of 0
		/// selects every tank.
		/// </summary>
		public Dictionary<uint, cTank> Tanks;
		public DataContext Context;
		public AtgTask Atg;

		/// <summary>
		/// Set for every threshold command before its input is validated, so it is true even when
		/// the reply is ErrorResponse.
		/// </summary>
		public bool TankConfigChanged = false;

		/// <summary>
		/// Raised by commands 001 and 003 and never cleared in this class.
		/// </summary>
		public bool SystemReset = false;
		public bool RemoteAlarmReset = false;

        /// <summary>
        /// Picks the unit that incoming thresholds are given in and the unit labels in terminal
        /// headers.
        /// </summary>
        public eUnitSet UnitSet = eUnitSet.UNIT_METRIC;

        /// <summary>
        /// Raw request text of the current Execute call; Command, GetDeviceId and GetThreshold all
        /// parse it by fixed offsets.
        /// </summary>
        private string Packet
        {
            get;
            set;
        }

        /// <summary>
        /// Reads eight uppercase hex digits as a big-endian IEEE-754 single; for example,
        /// "3F800000" gives 1.0f. Null or any other shape, including lowercase digits, gives NaN.
        /// </summary>
        public float DecodeFloat(string value, int roundTo = 3)
        {
            if (value == null)
                return float.NaN;

            // All zeros short-circuits to 0 before the pattern check.
            if (value == "00000000")
                return 0.0f;

            // check for a valid value

            if (!Regex.IsMatch(value, "^[0-9A-F]{8,8}$"))
                return float.NaN;

            var data = Encoding.ASCII.GetBytes(value);

            var num = new byte[4];

            // Each pair of characters becomes one byte, the first character as the upper nibble
            // ('A' is 0x41 - 0x37 = 10). Bytes are stored in reverse so that BitConverter on a
            // little-endian host sees the most significant byte last; for "3F800000", num ends as
            // 00 00 80 3F.
            for (int i = 0; i < 8; i += 2)
            {
                byte low = (byte)(data[i] >= 0x41 ? data[i] - 0x37 : data[i] - 0x30);
                byte high = (byte)(data[i + 1] >= 0x41 ? data[i + 1] - 0x37 : data[i + 1] - 0x30);
                num[3 - (i / 2)] = (byte)((low << 4) + high);
            }

            return (float)BitConverter.ToSingle(num, 0);
        }

        /// <summary>
        /// Inverse of DecodeFloat: narrows to float and writes its bytes most significant first as
        /// eight uppercase hex digits, so 1.0 gives "3F800000". Precision beyond float is lost.
        /// </summary>
        public string EncodeFloat(double value)
        {
            string code = "";
            float fValue = (float)value;

            // Zero, including negative zero, which compares equal, returns the fixed all-zero
            // code.
            if (value == 0)
                return "00000000";

            byte[] bytes = BitConverter.GetBytes(fValue);

            // Walks the byte array backwards to produce big-endian text; PadLeft keeps
            // single-digit bytes two characters wide.
            for (int i = bytes.Length - 1; i >= 0; i--)
                code += bytes[i].ToString("x").PadLeft(2, '0');

            return code.ToUpper();
        }

        /// <summary>
        /// Sets both mode flags from the first character and returns characters 1-3 as the command
        /// code; for example, "s62101..." gives set, protocol and "621". Packets shorter than four
        /// characters return "" without touching the flags.
        /// </summary>
        protected override string Command()
        {
            if ((this.Packet == null) || (this.Packet.Length < 4))
                return "";

            if ((this.Packet[0] == 'S') || (this.Packet[0] == 's'))
                m_bSetCommand = true;
            else
                m_bSetCommand = false;

            if ((this.Packet[0] == 'S') || (this.Packet[0] == 'I'))
                m_bTerminalFormat = true;
            else
                m_bTerminalFormat = false;

            return this.Packet.Substring(1, 3);
        }

        /// <summary>
        /// Characters 4-5 are the device id: "00" means all tanks, and a short or non-numeric
        /// packet gives -1, which callers treat as an error.
        /// </summary>
        private int GetDeviceId()
        {
            if ((this.Packet == null) || (this.Packet.Length < 6))
                return -1;

            int convertedId;

            if (!Int32.TryParse(this.Packet.Substring(4, 2), out convertedId))
                return -1;

            return convertedId;
        }

        /// <summary>
        /// Returns the threshold value and, through sThreshold, the raw text after the
        /// six-character header, which ResponseForThreshold echoes back. NaN signals a bad packet.
        /// </summary>
        private float GetThreshold(out string sThreshold)
        {
            sThreshold = "";
            
            if (this.Packet == null)
                return float.NaN;

            // Terminal format sends a decimal number. At least three characters must follow the
            // header, and parsing uses the invariant culture, so '.' is the decimal separator
            // whatever the host locale.
            if (m_bTerminalFormat)
            {
                if (this.Packet.Length < 9)
                    return float.NaN;

                float fThreshold;

                if (!float.TryParse(this.Packet.Substring(6), System.Globalization.NumberStyles.Any, CultureInfo.InvariantCulture, out fThreshold))
                    return float.NaN;

                sThreshold = this.Packet.Substring(6);

                return fThreshold;
            }

            // Protocol format must be exactly the header plus eight hex digits; for example,
            // "s6210142C80000" decodes to 100.
            if (this.Packet.Length != 14)
                return float.NaN;

            sThreshold = this.Packet.Substring(6);

            return this.DecodeFloat(this.Packet.Substring(6));
        }

        /// <summary>
        /// Uses local time. Terminal replies get a readable line wrapped in CRLF, with the month
        /// name from the current culture; protocol replies get ten digits, yyMMddHHmm.
        /// </summary>
        private string TimeStamp()
        {
            string response;

            DateTime time = DateTime.Now;

            if (m_bTerminalFormat)
                response = NewLine + time.ToString("MMM d, yyyy h:mm tt") + NewLine;
            else
                response = time.ToString("yyMMddHHmm");

            return response;
        }

        /// <summary>
        /// Appends one tank line to a threshold reply and returns the new text. On its first call
        /// in a request it replaces the incoming text with the timestamp, and in terminal mode it
        /// adds the header only once.
        /// </summary>
        private string ResponseForThreshold(string response, string command, string header, cTank tank, string threshold, double dParameter = 0.0)
        {
            if (m_bTerminalFormat)
            {
                var converter = new UnicodeToLatin();
                var tankProductName = converter.RemoveDiacritics(tank.Setup.ProductName);

                if (!TimeStampAdded)
                {
                    response = TimeStamp();
                    TimeStampAdded = true;
                }

                if (!HeaderAdded)
                {
                    response += header;
                    HeaderAdded = true;
                }

                // Terminal columns: tank id left-aligned in two, product name without diacritics
                // cut to 20 and padded to 27, and threshold right-aligned in six.
                response += " " + tank.Setup.Id.ToString().PadRight(2, ' ') + "    ";

                response += tankProductName.Substring(0, Math.Min(20, tankProductName.Length)).PadRight(27, ' ');

                // An all-zero threshold shows as " --- "; otherwise leading zeros are trimmed, so
                // "001500" prints as "  1500".
                response += (threshold == "000000" || threshold == "00.00") ? " --- " : threshold.TrimStart(new char[] { '0' }).PadLeft(6, ' ');

                // Only the volume limits with a percentage header get this extra column;
                // dParameter is ignored elsewhere.
                if (command == "622" || command == "623" || command == "629")
                    response += Math.Round(dParameter, 0).ToString().PadLeft(8, ' ');

                response += NewLine;
            }
            else
            {
                if (!TimeStampAdded)
                {
                    response = TimeStamp();
                    TimeStampAdded = true;
                }

                // The protocol line is the two-digit tank id followed by the threshold text
                // exactly as received.
                response += tank.Setup.Id.ToString().PadLeft(2, '0');

                response += threshold;
            }

            return response;
        }

        /// <summary>
        /// Builds the A61 report from up to 100 hourly reconciliation rows per tank over the last
        /// 48 hours. In protocol mode each tank block holds the id, a product character and a
        /// two-hex-digit record count, then per record the time, a status flag and three encoded
        /// floats. Terminal mode prints a titled table instead.
        /// </summary>
        private string HourlyReconciliationReport(string response, string command)
        {
            int iDeviceId = GetDeviceId();

            // Wrong device or error
            if (iDeviceId < 0)
            {
                // A bad device id yields ErrorResponse directly in protocol mode; in terminal mode
                // the empty reply becomes ErrorResponse in Execute.
                if (!m_bTerminalFormat)
                    response = ErrorResponse;

                return response;
            }

            // Result response
            response = TimeStamp();

            foreach (var t in Tanks)
            {
                uint currentTankId = t.Value.Setup.Id;

                if (iDeviceId != 0 && iDeviceId != (int)currentTankId)
                    continue;

                // Ids above 99 do not fit the two-digit tank field and are left out.
                if (currentTankId > 99)
                    continue;

                if (m_bTerminalFormat)
                {
                    var converter = new UnicodeToLatin();
                    var tankProductName = converter.RemoveDiacritics(t.Value.Setup.ProductName);

                    response += NewLine + "T " + currentTankId.ToString() + ":" + tankProductName + NewLine + NewLine;

                    response += "TIME STAMP   ENDTEMP  ENDVOL     SALES STAT    HR VAR" + NewLine; 
                }
                else
                {
                    response += currentTankId.ToString().PadLeft(2, '0');

                    // The product id is sent as one character offset from '0'; for example, 3
                    // gives '3' and 10 gives ':'.
                    response += ((char)(48 + t.Value.Setup.ProductId)).ToString();
                }

                // The window bounds are UTC instants converted to Unix seconds, the same unit
                // later read back from h.Time.
                var dtNow = DateTime.UtcNow;
                var dtFrom = dtNow.AddHours(-48);

                long iFromDay = new DateTimeOffset(dtFrom).ToUnixTimeSeconds();
                long iToDay = new DateTimeOffset(dtNow).ToUnixTimeSeconds();

                // Rows are ordered by time before Take, so the 100 kept are the oldest in the
                // window.
                var hrmRecords = Context.HourlyReconciliations.OrderBy(r => r.Time).Where(
                        r => r.TankNumber == currentTankId && 
                        r.Time >= iFromDay && r.Time <= iToDay).Take(100);

                if (hrmRecords == null)
                {
                    if (!m_bTerminalFormat)
                        response += "00";

                    continue;
                }

                var hrmdata = Atg.Mapper().Map<List<HourlyReconciliationModel>>(hrmRecords);

                // The count of mapped rows is at most 100, so two hex digits suffice (100 is
                // "64").
                if (!m_bTerminalFormat)
                    response += hrmdata.Count.ToString("X").PadLeft(2, '0');

                foreach (var h in hrmdata)
                {
                    // Past 64000 characters, further records are skipped and each skip logs a
                    // warning; the loop itself keeps running.
                    if (response.Length > 64000)
                    {
                        Logger.Log(eLogDest.POS, Logger.Level.Info, $"WARNING: response {response.Length} on TLS commandiA61/IA61 has been shorten to 64000 B");
                        continue;
                    }

                    // Stored Unix seconds are shown in local time, in the same yyMMddHHmm form as
                    // TimeStamp.
                    var tm = DateTimeOffset.FromUnixTimeSeconds(h.Time).LocalDateTime;

                    var sTm = tm.ToString("yyMMddHHmm");		// Test Clock Date and Time

                    response += sTm;

                    // This value 4 = Change Product
                    int StatEventFlag = ((h.EventFlag & 0x01) != 0) ? 4 : 0;

                    // Terminal row: temperature, volume, sale, status flag and variance,
                    // fixed-width with 2, 2, 1 and 3 decimals.
                    if (m_bTerminalFormat)
                    {
                        response += " " + string.Format("{0,9:0.00}", Math.Round(h.AverageTemperature, 2));
                        response += " " + string.Format("{0,7:0.00}", Math.Round(h.GrossProductVolume, 2));
                        response += " " + string.Format("{0,9:0.0}", Math.Round(h.Sale, 1));
                        response += "    " + StatEventFlag.ToString();
                        response += " " + string.Format("{0,9:0.000}", Math.Round(h.UnaccountedVariance, 3));
                        response += NewLine;
                    }
                    else
                    {
                        // Protocol row: the flag as two decimal digits, then volume, sale and
                        // variance through EncodeFloat.
                        response += StatEventFlag.ToString("00");
                        response += EncodeFloat(h.GrossProductVolume);
                        response += EncodeFloat(h.Sale);
                        response += EncodeFloat(h.UnaccountedVariance);
                    }
                }
            }

            return response;
        }

        /// <summary>
        /// Entry point for one request; returns the framed reply text, or ErrorResponse when
        /// nothing was produced.
        /// </summary>
        public override string Execute(string packet)
		{
			// Per-request state is reset first; otherwise a second request would skip its
			// timestamp and header.
			TankConfigChanged = false;
			TimeStampAdded = false;
			HeaderAdded = false;

			string response = "";

            Packet = packet;

            // Must run before the branches below because it sets m_bSetCommand and
            // m_bTerminalFormat.
            string command = this.Command();

            // Inquiries other than A61 leave the reply empty and end as ErrorResponse.
            if (!m_bSetCommand)
            {
                Logger.Log(eLogDest.POS, Logger.Level.Info, "received POS command type I or i detected");

                if (command == "A61")
                {
                    Logger.Log(eLogDest.POS, Logger.Level.Info, "received POS command HRM_DIAGNOSTIC_REPORT");

                    response = HourlyReconciliationReport(response, command);

                    Logger.Log(eLogDest.POS, Logger.Level.Info, $"received POS command HRM_DIAGNOSTIC_REPORT response length = {response.Length}");

                    Logger.Log(eLogDest.POS, Logger.Level.Info, "received POS command HRM_DIAGNOSTIC_REPORT response <" + response + ">");
                }
            }
            else
            switch (command)
			{
			// The reset commands only raise a flag and reply with the timestamp.
			case "001": // Power up System rese
				{
					SystemReset = true;
					response += TimeStamp();
				}
				break;

			case "003": // Reset alarms
				{
					RemoteAlarmReset = true;
					response += TimeStamp();
				}
				break;

            // Threshold writes. Volume limits 621, 622, 623 and 629 are converted to liters and
            // then, through the tank's strapping table, to a level before storing. 624, 627 and
            // 648 are lengths stored in millimeters. 625 is stored in liters without level
            // conversion.
            case "621": // Low product alarm threshold [575]
            case "623": // High high product alarm threshold [588]
            case "622": // High product alarm threshold [582]
            case "624": // High water alarm threshold [594]
            case "625": // Theft threshold [600]
            case "627": // High water warning threshold [572, 573]
            case "629": // Low product warning threshold  [568]
            case "648": // Water offset [681]
                {
                    // Labels for terminal headers; metric lengths are shown in centimeters and
                    // other non-US unit sets in millimeters.
                    string sVolumeUnit = UnitSet == eUnitSet.UNIT_US ? "GALLONS" : "LITERS ";
                    string sLengthUnit = UnitSet == eUnitSet.UNIT_US ? "     INCHES" : UnitSet == eUnitSet.UNIT_METRIC ? "CENTIMETERS" : "MILLIMETERS";
                    
                    TankConfigChanged = true;

					int deviceId = GetDeviceId();

                    string threshold;

                    float sensor_threshold = GetThreshold(out threshold);

                    // A bad value or device id aborts with ErrorResponse before anything is
                    // written.
                    if ((float.IsNaN(sensor_threshold)) || (deviceId < 0))
						return ErrorResponse;

                    // Save new setup
                    foreach (var t in Tanks)
                    {
                        // Tanks missing either setup object are skipped with a log line and
                        // produce no reply line.
                        if (t.Value?.Setup == null || t.Value?.AlarmsSetup == null)
                        {
                            Logger.Log(eLogDest.POS, Logger.Level.Info, $"Wrong tank, skipping");
                            continue;
                        }

                        if (deviceId != 0 && deviceId != (int)t.Value.Setup.Id)
                            continue;

                        // Looks up the database row by tank number. A tank without a row is
                        // skipped silently, and if no tank yields a line, the empty reply becomes
                        // ErrorResponse.
                        Tanks? item = Context.Tanks.Where(r => r.TankNumber == (long)t.Value.Setup.Id).FirstOrDefault();

                        if (item == null)
                            continue;

                        // The strapping table with its detail rows is loaded for every matched
                        // tank, even for length commands that do not use it.
                        Straptables? st = Context.Straptables.Where(r => r.Id == item.StraptableId).Include(s => s.Details).FirstOrDefault();
                        var straptableModel = Atg.Mapper().Map<StraptableModel>(st);

                        double value;

                        // Each branch writes both the database entity and the in-memory cTank
                        // setup, so the new limit takes effect in memory without a reload.
                        if (command == "621")
                        {
                            var unit = UnitConversionHelper.UnitOfMeasure(eMeasureType.UNIT_VOLUME, UnitSet);

                            value = UnitConversionHelper.UnitConversion(sensor_threshold, unit, eUnitType.LITER);
                            value = straptableModel.GetLevel(value);

                            item.AlarmLl = value;
                            t.Value.AlarmsSetup.LowLowProduct = value;

                            response = ResponseForThreshold(response, command, $"{NewLine}TANK LOW PRODUCT LIMIT{NewLine}{NewLine}TANK   LABEL                      {sVolumeUnit}{NewLine}", t.Value, threshold, 0.0);
                        }

                        if (command == "622")
                        {
                            var unit = UnitConversionHelper.UnitOfMeasure(eMeasureType.UNIT_VOLUME, UnitSet);

                            value = UnitConversionHelper.UnitConversion(sensor_threshold, unit, eUnitType.LITER);
                            value = straptableModel.GetLevel(value);

                            item.AlarmH = value;
                            t.Value.AlarmsSetup.HighProduct = value;
                            // Percentage of MaxVolume: metric multiplies by 100 and US by 378.541,
                            // which is 3.78541 liters per gallon times 100 and fits a MaxVolume in
                            // liters. For example, 1000 gallons in an 18927-liter tank gives
                            // round(1000 / 18927 * 378.541) = 20.
                            double dPercentValue = Math.Round((sensor_threshold / t.Value.Setup.MaxVolume) * (UnitSet == eUnitSet.UNIT_US ? 378.541 : 100.0), 0);

                            response = ResponseForThreshold(response, command, $"{NewLine}TANK HIGH PRODUCT LIMIT{NewLine}{NewLine}TANK   LABEL                      {sVolumeUnit}  PERCENT{NewLine}", t.Value, threshold, dPercentValue);
                        }

                        if (command == "623")
                        {
                            var unit = UnitConversionHelper.UnitOfMeasure(eMeasureType.UNIT_VOLUME, UnitSet);

                            value = UnitConversionHelper.UnitConversion(sensor_threshold, unit, eUnitType.LITER);
                            value = straptableModel.GetLevel(value);

                            item.AlarmHh = value;
                            t.Value.AlarmsSetup.HighHighProduct = value;
                            double dPercentValue = Math.Round((sensor_threshold / t.Value.Setup.MaxVolume) * (UnitSet == eUnitSet.UNIT_US ? 378.541 : 100.0), 0);

                            response = ResponseForThreshold(response, command, $"{NewLine}TANK OVERFILL LEVEL LIMIT{NewLine}{NewLine}TANK   LABEL                      {sVolumeUnit}  PERCENT{NewLine}", t.Value, threshold, dPercentValue);
                        }

                        // Water limits are lengths converted to millimeters and skip the strapping
                        // table.
                        if (command == "624")
                        {
                            var unit = UnitConversionHelper.UnitOfMeasure(eMeasureType.UNIT_LENGTH, UnitSet);
                            value = UnitConversionHelper.UnitConversion(sensor_threshold, unit, eUnitType.MILLIMETER);

                            item.AlarmHHWater = value;
                            t.Value.AlarmsSetup.HighHighWater = value;
                            response = ResponseForThreshold(response, command, $"{NewLine}TANK HIGH WATER LEVEL LIMIT{NewLine}{NewLine}TANK   LABEL                 {sLengthUnit}{NewLine}", t.Value, threshold, 0.0f);
                        }

                        // The theft threshold stays a volume in liters and is stored on Setup, not
                        // on AlarmsSetup.
                        if (command == "625")
                        {
                            var unit = UnitConversionHelper.UnitOfMeasure(eMeasureType.UNIT_VOLUME, UnitSet);
                            value = UnitConversionHelper.UnitConversion(sensor_threshold, unit, eUnitType.LITER);

                            item.TheftThreshold = value;
                            t.Value.Setup.TheftThreshold = value;
                            response = ResponseForThreshold(response, command, $"{NewLine}TANK SUDDEN LOSS LIMIT{NewLine}{NewLine}TANK   LABEL                      {sVolumeUnit}{NewLine}", t.Value, threshold, 0.0f);
                        }

                        if (command == "627")
                        {
                            var unit = UnitConversionHelper.UnitOfMeasure(eMeasureType.UNIT_LENGTH, UnitSet);
                            value = UnitConversionHelper.UnitConversion(sensor_threshold, unit, eUnitType.MILLIMETER);

                            item.AlarmWater = value;
                            t.Value.AlarmsSetup.HighWater = value;
                            response = ResponseForThreshold(response, command, $"{NewLine}TANK HIGH WATER WARNING LIMIT{NewLine}{NewLine}TANK   LABEL                 {sLengthUnit}{NewLine}", t.Value, threshold, 0.0f);
                        }

                        if (command == "629")
                        {
                            var unit = UnitConversionHelper.UnitOfMeasure(eMeasureType.UNIT_VOLUME, UnitSet);

                            value = UnitConversionHelper.UnitConversion(sensor_threshold, unit, eUnitType.LITER);
                            value = straptableModel.GetLevel(value);

                            item.AlarmL = value;
                            t.Value.AlarmsSetup.LowProduct = value;
                            double dPercentValue = Math.Round((sensor_threshold / t.Value.Setup.MaxVolume) * (UnitSet == eUnitSet.UNIT_US ? 378.541 : 100.0), 0);

                            response = ResponseForThreshold(response, command, $"{NewLine}TANK DELIVERY REQUIRED LIMIT{NewLine}{NewLine}TANK   LABEL                      {sVolumeUnit}  PERCENT{NewLine}", t.Value, threshold, dPercentValue);
                        }

                        if (command == "648")
                        {
                            var unit = UnitConversionHelper.UnitOfMeasure(eMeasureType.UNIT_LENGTH, UnitSet);
                            value = UnitConversionHelper.UnitConversion(sensor_threshold, unit, eUnitType.MILLIMETER);

                            item.OffsetWater = value;
                            t.Value.Setup.WaterOffset = value;
                            response = ResponseForThreshold(response, command, $"{NewLine}TANK WATER OFFSET LIMIT{NewLine}{NewLine}TANK   LABEL                 {sLengthUnit}{NewLine}", t.Value, threshold, 0.0f);
                        }
                    }

					// One save covers every tank changed in the loop. Concurrency conflicts are
					// ignored and SQLite errors are only logged; in both cases the in-memory setup
					// keeps the new values and the reply is still sent.
					try 
					{
						Context.SaveChanges();
					}
					catch (DbUpdateConcurrencyException)
					{
					}
					catch (Microsoft.Data.Sqlite.SqliteException ex)
					{
						Logger.Log(eLogDest.POS, Logger.Level.Info, $"PosTls450: Sqlite exception {ex.Message}");
					}
				}
				break;
			}

			if (!m_bTerminalFormat)
			{
				string crc = "";

				// Two's-complement checksum: it starts at 1, adds the echoed header, every reply
				// character and the "&&" marker, and is then negated, so the receiver's sum over the
				// whole frame wraps to zero.
				UInt16 checksum = 1;

				// The header is the first six characters of the request, or fewer if it is
				// shorter; the same text also prefixes the reply.
				foreach (var c in packet.Substring(0, Math.Min(6, packet.Length)) + response)
					checksum = (UInt16)(checksum + Convert.ToUInt16(c));

				checksum = (UInt16)(checksum + ('&' + '&'));
				checksum = (UInt16)(-checksum);

				// The trailer is "&&" plus the checksum as four uppercase hex digits.
				crc = "&&" + checksum.ToString("X").PadLeft(4, '0');

                // Only a non-empty reply is framed; an empty one falls through to ErrorResponse
                // unframed.
                if (response.Length > 0)
					response = packet.Substring(0, Math.Min(6, packet.Length)) + response + crc;
            }
            else if (response.Length > 0)
            {
                // Terminal replies start with CRLF and the echoed header, with no checksum.
                response = NewLine + packet.Substring(0, Math.Min(6, packet.Length)) + response;
            }

            if (response.Length <= 0)
				response = ErrorResponse;

            return response;
		}
    }
}
