/*
 * Produces report text by reading Scriban templates from a language folder and rendering them
 * against a report model. Body templates come in print or email variants. Alongside the model,
 * each render passes this class's public static methods, which templates call through the
 * functions object. The constructor picks the folder and also sets the static fields those helpers
 * read, so language, output method and option lists are shared by every instance and follow the
 * last construction. Each Create method loads its file through GetTemplate, which records the
 * path, then hands the text to Render, which logs parse or runtime errors and returns empty text
 * on failure.
 */
using Valdelio.Helpers;
using Valdelio.Models;
using Valdelio.Dbsch;
using Valdelio.Profiles;
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using Scriban;
using Scriban.Runtime;


namespace Valdelio.Reports
{

    public class ReportTemplate
    {
        /// <summary>
        /// Static so the static template helpers can reach it; the constructor replaces this
        /// initial context with the one passed in.
        /// </summary>
        private static LanguagesContext _langContext = new LanguagesContext();
        /// <summary>
        /// Language id that TranslateText uses for dictionary lookups and for the print passthrough
        /// check; set by the constructor.
        /// </summary>
        private static long _langId = 0;
        /// <summary>
        /// Static copy of the output method for TranslateText, which, being static, cannot read the
        /// instance field _outputMethod.
        /// </summary>
        private static int _langOutputMethod;
        private string _templateLocation;
        private readonly string templateFileExtension = ".txt";
        /// <summary>
        /// Chooses the print or email variant of each body template; subject templates do not
        /// depend on it.
        /// </summary>
        private readonly int _outputMethod;

        /// <summary>
        /// Holds the imported helper methods and is passed to every render under the name
        /// functions.
        /// </summary>
        private ScriptObject _functions;
        /// <summary>
        /// Event option lists read by the status helpers; it stays null until a ReportTemplate is
        /// constructed, so those helpers need a prior construction.
        /// </summary>
        private static OptionsModel _options;
        /// <summary>
        /// Path of the file GetTemplate read last, used only to name that file in Render's
        /// parse-error log.
        /// </summary>
        private string lastLocation = "";

        public ReportTemplate(string templateLocation, int outputMethod, LanguagesContext langContext, long langId, OptionsModel options)
        {
            _outputMethod = outputMethod;
            _langOutputMethod = outputMethod;
            _langContext = langContext;
            _langId = langId;

            _functions = new ScriptObject();
            // Imports this class's public static methods into the script object; the private
            // TranslateText is reached by templates only through Translate and the other public
            // wrappers.
            _functions.Import(typeof(ReportTemplate), ScriptMemberImportFlags.Method);
            _options = options;

            // Load language code from context
            string langCode = _langContext.Languages.Where(r => r.Id == _langId).Select(r => r.Code).FirstOrDefault();
            // A language id with no matching row falls back to the code en.
            if (langCode == null)
                langCode = "en";

            _templateLocation = templateLocation;
            // Uses the language subfolder when it exists, otherwise the en subfolder. For example,
            // base reports with code de gives reports/de if that folder exists, else reports/en;
            // the en folder itself is not checked.
            if (Directory.Exists(_templateLocation + "/" + langCode))
                _templateLocation += "/" + langCode;
            else
                _templateLocation += "/en";

        }

        /// <summary>
        /// Looks the text up among dictionary rows, first those of type 0, then type 1, matching
        /// Lang0 against the trimmed text and taking GetLang for the current language id. A miss
        /// leaves the text as it is. Text must not be null, since its Length is read first.
        /// </summary>
        private static string TranslateText(string text)
        {
            // For print output with language id 6 or 7, the text is returned untouched, skipping
            // both the lookup and accent removal.
            if (_langOutputMethod == Report.MethodPrint) {
                if (_langId == 6 || _langId == 7)
                    return text;
            }

            bool toTranslate = false;
            // Bracketed text longer than two characters is translated without its brackets and
            // then re-wrapped, e.g. [Alarm] is looked up as Alarm and returned as [translation].
            // Replace drops every bracket in the text, not only the outer pair.
            if (text.Length > 2 && text[0] == '[' && text[text.Length - 1] == ']')
            {
                toTranslate = true;
                text = text.Replace("[", "").Replace("]", "");
            }

            string trimmedText = text.Trim();

            string translation = _langContext.Dictionaries
                .Where(r => r.Type == 0 && r.Lang0 == trimmedText)
                .Select(item => item.GetLang(_langId))
                .FirstOrDefault();

            if (string.IsNullOrEmpty(translation))
            {
                translation = _langContext.Dictionaries
                    .Where(r => r.Type == 1 && r.Lang0 == trimmedText)
                    .Select(item => item.GetLang(_langId))
                    .FirstOrDefault();
            }   

            if (string.IsNullOrEmpty(translation))
            {
                translation = trimmedText;
            } else
            {
                // Print output strips diacritics only from found translations; untranslated text
                // keeps its accents.
                if (_langOutputMethod == Report.MethodPrint)
                {
                    UnicodeToLatin unicodeToLatin = new UnicodeToLatin();
                    translation = unicodeToLatin.RemoveDiacritics(translation);
                }
            }

            // Substituting the trimmed text inside the original keeps its leading and trailing
            // spaces, so padded labels keep their width around the translation. Whitespace-only
            // text comes back unchanged.
            if (trimmedText.Length > 0)
                text = text.Replace(trimmedText, translation);

            if (toTranslate)
                text = "[" + text + "]";

            return text;
        }

        /// <summary>
        /// Gives the file-name suffix for the output method; any other method yields an empty
        /// suffix, so the header file becomes header.txt instead of headerprint.txt.
        /// </summary>
        private string MethodName(int method)
        {
            if (method == Report.MethodPrint)
                return "print";
            else if (method == Report.MethodEmail)
                return "email";
            else
                return "";
        }

        /// <summary>
        /// Parses the template and renders it with model. Parse errors are logged with
        /// lastLocation, which GetTemplate set just before, and yield empty text. An empty
        /// template, such as one from a missing file, renders to empty text without any log.
        /// </summary>
        private string Render(string template, object model)
        {
            var myTemplate = Template.Parse(template);
            if (myTemplate.HasErrors)
            {
                Logger.Log(Logger.MIdReports, Logger.Level.Warning, $"Template errors in {lastLocation}:");
                foreach (var message in myTemplate.Messages)
                    Logger.Log(Logger.MIdReports, Logger.Level.Info, message);
                return "";
            }

            string output = string.Empty;

            try
            {
                output = myTemplate.Render(model);
            }
            catch (Scriban.Syntax.ScriptRuntimeException e)
            {
                Logger.Log(Logger.MIdReports, Logger.Level.Warning, $"Template Render error: {e.Message}");
                if (e.Span.Start.Line != 0 || e.Span.Start.Column != 0)
                {
                    Logger.Log(Logger.MIdReports, Logger.Level.Warning, $"Template Render error line:{(e.Span.Start.Line + 1)} col:{(e.Span.Start.Column + 1)}");
                    // The full template text goes only to the Debug log.
                    Logger.Log(Logger.MIdReports, Logger.Level.Debug, $"Template Render error in {template}");
                }
            }
            catch (Exception e)
            {
                // Any other render failure is logged too and also leaves output empty.
                Logger.Log(Logger.MIdReports, Logger.Level.Warning, $"Template Render other error: {e.Message}");
            }

            return output;
        }

        /// <summary>
        /// Renders the tank alarm template for the output method, exposing the model as tankAlarm.
        /// The Create methods below follow the same load-then-render pattern, each with its own
        /// file and model name.
        /// </summary>
        public string CreateAlarm(TankAlarmReportModel tankAlarm)
        {
            string outputMain = GetTankAlarmTemplate(_outputMethod);
            string output = Render(outputMain, new { tankAlarm, functions = _functions });
            return output;
        }

        public string CreateSuddenLoss(TankAlarmReportModel tankAlarm)
        {
            string outputMain = GetTankSuddenLossTemplate(_outputMethod);
            string output = Render(outputMain, new { tankAlarm, functions = _functions });
            return output;
        }

        public string CreateDelivery(DeliveryReportModel delivery)
        {
            string output1 = GetDeliveryTemplate(_outputMethod);
            string output = Render(output1, new { delivery, functions = _functions });
            return output;
        }

        public string CreateDeliveryShort(DeliveryReportModel delivery)
        {
            string output1 = GetDeliveryShortTemplate(_outputMethod);
            string output = Render(output1, new { delivery, functions = _functions });
            return output;
        }

        public string CreateLeakage(LeakageReportModel leakage)
        {
            string outputMain = GetLeakageTemplate(_outputMethod);
            string output = Render(outputMain, new { leakage, functions = _functions });
            return output;
        }

        /// <summary>
        /// Loads the same leakage file as CreateLeakage and exposes the SLD model under the same
        /// name, leakage.
        /// </summary>
        public string CreateSldLeakage(SldLeakageReportModel leakage)
        {
            string outputMain = GetLeakageTemplate(_outputMethod);
            string output = Render(outputMain, new { leakage, functions = _functions });
            return output;
        }

        public string CreateShift(ShiftReportModel shift)
        {
            string output1 = GetShiftTemplate(_outputMethod);
            string output = Render(output1, new { shift, functions = _functions });
            return output;
        }

        public string CreateStock(StockReportModel stock)
        {
            string output1 = GetStockTemplate(_outputMethod);
            string output = Render(output1, new { stock, functions = _functions });
            return output;
        }

        public string CreateGroupStock(GroupStockReportModel stock)
        {
            // Exposes the model as stock, the same name CreateStock uses, but loads the groupstock
            // file.
            string output1 = GetGroupStockTemplate(_outputMethod);
            string output = Render(output1, new { stock, functions = _functions });
            return output;
        }

        public string CreateSensorAlarm(SensorAlarmReportModel sensorAlarm)
        {
            string outputMain = GetSensorAlarmTemplate(_outputMethod);
            string output = Render(outputMain, new { sensorAlarm, functions = _functions });
            return output;
        }

        public string CreateSensorStatus(SensorsStatusReportModel sensorstatus)
        {
            string outputMain = GetSensorStatusTemplate(_outputMethod);
            // The model is exposed as sensorstatus, all lower case.
            string output = Render(outputMain, new { sensorstatus, functions = _functions });
            return output;
        }

        public string CreateLldAlarm(LldAlarmReportModel lldAlarm)
        {
            string outputMain = GetLldAlarmTemplate(_outputMethod);
            string output = Render(outputMain, new { lldAlarm, functions = _functions });
            return output;
        }

        public string CreateLldLeakage(LldLeakageReportModel leakage)
        {
            string outputMain = GetLldLeakageTemplate(_outputMethod);
            string output = Render(outputMain, new { leakage, functions = _functions });
            return output;
        }

        public string CreateLldCompliance(LldComplianceReportModel compliance)
        {
            string outputMain = GetLldComplianceTemplate(_outputMethod);
            string output = Render(outputMain, new { compliance, functions = _functions });
            return output;
        }

        public string CreateSensorCompliance(SensorComplianceReportModel compliance)
        {
            string outputMain = GetSensorComplianceTemplate(_outputMethod);
            string output = Render(outputMain, new { compliance, functions = _functions });
            return output;
        }

        public string CreateTankCompliance(TankComplianceReportModel compliance)
        {
            string outputMain = GetTankComplianceTemplate(_outputMethod);
            string output = Render(outputMain, new { compliance, functions = _functions });
            return output;
        }

        /// <summary>
        /// Picks a subject file from the report type codes. More than one code, or a single code
        /// with no dedicated subject, selects the common subject: for example [3] loads
        /// subjectdelivery.txt, while [3, 5] loads subject.txt. The list must not be empty, since
        /// reportTypes[0] is read whenever Count is not above 1. Subject files have no print or
        /// email variant.
        /// </summary>
        public string CreateSubject(CommonReportModel report, List<int> reportTypes)
        {
            string outputMain = "";

            if (reportTypes.Count() > 1)
            {
                outputMain = GetCommonSubject();
            }
            else if (reportTypes[0] == 2)
            {
                outputMain = GetTankAlarmSubject();
            }
            else if (reportTypes[0] == 7)
            {
                outputMain = GetTankSuddenLossSubject();
            }
            else if (reportTypes[0] == 3)
            {
                outputMain = GetDeliverySubject();
            }
            else if (reportTypes[0] == 4)
            {
                outputMain = GetLeakageSubject();
            }
            else if (reportTypes[0] == 6)
            {
                outputMain = GetShiftSubject();
            }
            else if (reportTypes[0] == 5)
            {
                outputMain = GetStockSubject();
            }
            else if (reportTypes[0] == 8)
            {
                outputMain = GetSensorAlarmSubject();
            }
            else if (reportTypes[0] == 9)
            {
                outputMain = GetLldAlarmSubject();
            }
            else if (reportTypes[0] == 10)
            {
                outputMain = GetLldLeakageSubject();
            }
            else if (reportTypes[0] == 11)
            {
                outputMain = GetLldComplianceSubject();
            }
            else if (reportTypes[0] == 12)
            {
                outputMain = GetSensorComplianceSubject();
            }
            else if (reportTypes[0] == 14)
            {
                outputMain = GetTankComplianceSubject();
            }
            else
            {
                outputMain = GetCommonSubject();
            }

            // Line breaks are removed from the template text before rendering, so the subject
            // comes out on one line even when the file ends with a newline.
            outputMain = outputMain.Replace("\n", "").Replace("\r", "");
            string output = Render(outputMain, new { report, functions = _functions });
            return output;
        }


        /// <summary>
        /// Header and footer both receive the shared CommonReportModel as report and have print and
        /// email variants.
        /// </summary>
        public string CreateHeader(CommonReportModel report)
        {
            string output1 = GetHeaderTemplate(_outputMethod);
            string output = Render(output1, new { report, functions = _functions });
            return output;
        }

        public string CreateFooter(CommonReportModel report)
        {
            string output1 = GetFooterTemplate(_outputMethod);
            string output = Render(output1, new { report, functions = _functions });
            return output;
        }


        /// <summary>
        /// Reads the whole file and records its path in lastLocation for Render. An IOException,
        /// which includes a missing file or folder, is logged and gives empty text; other
        /// exceptions, such as denied access, propagate to the caller.
        /// </summary>
        string GetTemplate(string fileLocation)
        {
            lastLocation = fileLocation;
            string reportTemplateRead = "";
            try
            {
                using (var reader = new StreamReader(fileLocation))
                {
                    reportTemplateRead = reader.ReadToEnd();
                }
            }
            catch (IOException e)
            {
                Logger.Log(Logger.MIdReports, Logger.Level.Info, $"Error reading template file: {e.Message}");
            }

            return reportTemplateRead;
        }

        string GetHeaderTemplate(int method)
        {
            // Each body template path is folder/name plus method suffix plus .txt, e.g. folder
            // reports/en with print gives reports/en/headerprint.txt.
            return GetTemplate(_templateLocation + "/header" + MethodName(method) + templateFileExtension);
        }

        string GetFooterTemplate(int method)
        {
            return GetTemplate(_templateLocation + "/footer" + MethodName(method) + templateFileExtension);
        }

        string GetTankAlarmTemplate(int method)
        {
            return GetTemplate(_templateLocation + "/tankalarm" + MethodName(method) + templateFileExtension);
        }

        string GetTankSuddenLossTemplate(int method)
        {
            return GetTemplate(_templateLocation + "/tanksuddenloss" + MethodName(method) + templateFileExtension);
        }

        string GetDeliveryTemplate(int method)
        {
            return GetTemplate(_templateLocation + "/delivery" + MethodName(method) + templateFileExtension);
        }

        string GetDeliveryShortTemplate(int method)
        {
            return GetTemplate(_templateLocation + "/deliveryshort" + MethodName(method) + templateFileExtension);
        }

        string GetLeakageTemplate(int method)
        {
            return GetTemplate(_templateLocation + "/leakage" + MethodName(method) + templateFileExtension);
        }

        string GetShiftTemplate(int method)
        {
            return GetTemplate(_templateLocation + "/shift" + MethodName(method) + templateFileExtension);
        }

        string GetStockTemplate(int method)
        {
            return GetTemplate(_templateLocation + "/stock" + MethodName(method) + templateFileExtension);
        }

        string GetGroupStockTemplate(int method)
        {
            return GetTemplate(_templateLocation + "/groupstock" + MethodName(method) + templateFileExtension);
        }

        string GetSensorAlarmTemplate(int method)
        {
            return GetTemplate(_templateLocation + "/sensoralarm" + MethodName(method) + templateFileExtension);
        }

        string GetSensorStatusTemplate(int method)
        {
            return GetTemplate(_templateLocation + "/sensorstatus" + MethodName(method) + templateFileExtension);
        }

        string GetSensorComplianceTemplate(int method)
        {
            return GetTemplate(_templateLocation + "/sensorcompliance" + MethodName(method) + templateFileExtension);
        }

        string GetLldAlarmTemplate(int method)
        {
            return GetTemplate(_templateLocation + "/lldalarm" + MethodName(method) + templateFileExtension);
        }

        string GetLldLeakageTemplate(int method)
        {
            return GetTemplate(_templateLocation + "/lldleakage" + MethodName(method) + templateFileExtension);
        }

        string GetLldComplianceTemplate(int method)
        {
            return GetTemplate(_templateLocation + "/lldcompliance" + MethodName(method) + templateFileExtension);
        }

        string GetTankComplianceTemplate(int method)
        {
            return GetTemplate(_templateLocation + "/tankcompliance" + MethodName(method) + templateFileExtension);
        }

        string GetCommonSubject()
        {
            // Subject paths take no method suffix, e.g. reports/en/subject.txt.
            return GetTemplate(_templateLocation + "/subject" + templateFileExtension);
        }

        string GetTankAlarmSubject()
        {
            return GetTemplate(_templateLocation + "/subjecttankalarm" + templateFileExtension);
        }

        string GetTankSuddenLossSubject()
        {
            return GetTemplate(_templateLocation + "/subjecttanksuddenloss" + templateFileExtension);
        }

        string GetDeliverySubject()
        {
            return GetTemplate(_templateLocation + "/subjectdelivery" + templateFileExtension);
        }

        string GetLeakageSubject()
        {
            return GetTemplate(_templateLocation + "/subjectleakage" + templateFileExtension);
        }

        string GetShiftSubject()
        {
            return GetTemplate(_templateLocation + "/subjectshift" + templateFileExtension);
        }

        string GetStockSubject()
        {
            return GetTemplate(_templateLocation + "/subjectstock" + templateFileExtension);
        }

        string GetSensorAlarmSubject()
        {
            return GetTemplate(_templateLocation + "/subjectsensoralarm" + templateFileExtension);
        }

        string GetSensorComplianceSubject()
        {
            return GetTemplate(_templateLocation + "/subjectsensorcompliance" + templateFileExtension);
        }

        string GetLldAlarmSubject()
        {
            return GetTemplate(_templateLocation + "/subjectlldalarm" + templateFileExtension);
        }

        string GetLldLeakageSubject()
        {
            return GetTemplate(_templateLocation + "/subjectlldleakage" + templateFileExtension);
        }

        string GetLldComplianceSubject()
        {
            return GetTemplate(_templateLocation + "/subjectlldcompliance" + templateFileExtension);
        }

        string GetTankComplianceSubject()
        {
            return GetTemplate(_templateLocation + "/subjecttankcompliance" + templateFileExtension);
        }

        // scriban custom methods
        public static string Currenttime(string format)
        {
            // The time of day is always appended as HH:mm, so format should hold only the date
            // part; local time is used.
            return DateTime.Now.ToString(format + " HH:mm");
        }

        public static string Unixtime(long timestamp, string format)
        {
            // Timestamps below 1, zero included, print a placeholder instead of the epoch.
            if (timestamp < 1)
            {
                return " -- -- --";
            }
            else
            {
                // Converts Unix seconds to local time and appends HH:mm, as Currenttime does.
                return DateTimeOffset.FromUnixTimeSeconds(timestamp).LocalDateTime.ToString(format + " HH:mm");

            }
        }

        public static string Customunixtime(long timestamp, string format)
        {
            // Any format containing MMMM yields only the month name, whatever else the format
            // holds. That name is taken in the current culture, translated, and padded to 15
            // characters.
            if (format.Contains("MMMM"))
            {
                if (timestamp < 1)
                {
                    // Empty timestamps keep the 15-character width, so columns stay aligned.
                    return " ".PadRight(15);
                }
                else
                {
                    string month = DateTimeOffset.FromUnixTimeSeconds(timestamp).LocalDateTime.ToString("MMMM");
                    month = TranslateText(month).PadRight(15);
                    return month;
                }
            }
            else
            {
                if (timestamp < 1)
                {
                    return " -- -- --";
                }
                else
                {
                    // Other formats are used as given, without the appended time.
                    return DateTimeOffset.FromUnixTimeSeconds(timestamp).LocalDateTime.ToString(format);
                }
            }
        }

        public static string Timedifference(long final, long initial, string format)
        {
            // A zero or negative difference gives the placeholder. Otherwise format is a TimeSpan
            // format, e.g. 3725 seconds with hh\:mm\:ss gives 01:02:05.
            if (final - initial < 1)
                return " -- -- --";
            else
                return (DateTimeOffset.FromUnixTimeSeconds(final) - DateTimeOffset.FromUnixTimeSeconds(initial)).ToString(format);
        }

        /// <summary>
        /// Turns a tank event identity into a comma-separated list of translated descriptions from
        /// _options.TankEventsEx. The OK identity gives the OK option's description. Otherwise each
        /// of the 32 single-bit masks is tried at every index 1 to 3, and each mask that HasFlag
        /// accepts is rebuilt alone with SetFlag and looked up. Descriptions follow index then bit
        /// order, e.g. hits on bits 0 and 2 at index 1 give descA,descC. A hit without a matching
        /// option adds a translated --, and an identity with no hits gives empty text.
        /// </summary>
        public static string Tankstatusex(EventIdentity statusEx)
        {
            string status = "";

            if (statusEx == DeviceConstants.DeviceStatusOK)
            {
                OptionItemModel<EventIdentity> option = _options.TankEventsEx.Find(x => x.Code == DeviceConstants.DeviceStatusOK);
                if (option != null)
                {
                    status = TranslateText(option.Desc);
                }
                else
                {
                    status = TranslateText("--");
                }
                return status;
            }

            for (int index = 1; index <= 3; ++index)
            {
                for (int i = 0; i < 32; i++)
                {
                    long mask = 1L << i;
                    // A fresh empty identity for each bit makes the lookup key carry only that one
                    // mask.
                    EventIdentity maskSingle = new EventIdentity(0, 0, 0);

                    if (statusEx.HasFlag(mask, index))
                    {
                        if (status.Length > 0)
                            status += ",";

                        maskSingle = maskSingle.SetFlag(mask, index);
                        OptionItemModel<EventIdentity> option = _options.TankEventsEx.Find(x => x.Code == maskSingle);

                        if (option != null)
                        {
                            status += TranslateText(option.Desc);
                        }
                        else
                        {
                            status += TranslateText("--");
                        }
                    }
                }
            }

            return status;
        }

        public static string Tankstatus(long status)
        {
            // Wraps a plain status value as the first part of an identity, with the other two
            // parts zero.
            return Tankstatusex(new EventIdentity(status, 0, 0));
        }


        /// <summary>
        /// Same walk as Tankstatusex, but the descriptions come from SensorEventsEx.
        /// </summary>
        public static string Sensorstatusex(EventIdentity statusEx)
        {
            string status = "";

            if (statusEx == DeviceConstants.DeviceStatusOK)
            {
                OptionItemModel<EventIdentity> option = _options.SensorEventsEx.Find(x => x.Code == DeviceConstants.DeviceStatusOK);
                if (option != null)
                {
                    status = TranslateText(option.Desc);
                }
                else
                {
                    status = TranslateText("--");
                }
                return status;
            }

            for (int index = 1; index <= 3; ++index)
            {
                for (int i = 0; i < 32; i++)
                {
                    long mask = 1L << i;
                    EventIdentity maskSingle = new EventIdentity(0, 0, 0);

                    if (statusEx.HasFlag(mask, index))
                    {
                        if (status.Length > 0)
                            status += ",";

                        maskSingle = maskSingle.SetFlag(mask, index);
                        OptionItemModel<EventIdentity> option = _options.SensorEventsEx.Find(x => x.Code == maskSingle);

                        if (option != null)
                        {
                            status += TranslateText(option.Desc);
                        }
                        else
                        {
                            status += TranslateText("--");
                        }
                    }

                   
                }
            }

            return status;
        }

        public static string Sensorstatus(long status)
        {
            return Sensorstatusex(new EventIdentity(status, 0, 0));
        }

        /// <summary>
        /// Same walk as Tankstatusex, using LldEventsEx.
        /// </summary>
        public static string Lldstatusex(EventIdentity statusEx)
        {
            string status = "";

            if (statusEx == DeviceConstants.DeviceStatusOK)
            {
                OptionItemModel<EventIdentity> option = _options.LldEventsEx.Find(x => x.Code == DeviceConstants.DeviceStatusOK);
                if (option != null)
                {
                    status = TranslateText(option.Desc);
                }
                else
                {
                    status = TranslateText("--");
                }
                return status;
            }

            for (int index = 1; index <= 3; ++index)
            {
                for (int i = 0; i < 32; i++)
                {
                    long mask = 1L << i;
                    EventIdentity maskSingle = new EventIdentity(0, 0, 0);

                    if (statusEx.HasFlag(mask, index))
                    {
                        if (status.Length > 0)
                            status += ",";

                        maskSingle = maskSingle.SetFlag(mask, index);
                        OptionItemModel<EventIdentity> option = _options.LldEventsEx.Find(x => x.Code == maskSingle);

                        if (option != null)
                        {
                            status += TranslateText(option.Desc);
                        }
                        else
                        {
                            status += TranslateText("--");
                        }
                    }
                }
            }

            return status;
        }

        public static string Lldstatus(long status)
        {
            return Lldstatusex(new EventIdentity(status, 0, 0));
        }
        public static bool Isokstatusex(EventIdentity statusEx)
        {
            // True only for an identity equal to the OK constant; anything else gives false.
            if (statusEx == DeviceConstants.DeviceStatusOK)
            {
                return true;
            }

            return false;
        }

        public static string Translate(string text)
        {
            // Exposes TranslateText to templates, so its bracket handling and print rules apply.
            return TranslateText(text);
        }

        public static string StripAccents(string text)
        {
            // Removes diacritics whatever the output method, unlike TranslateText, which does so
            // only for print.
            UnicodeToLatin unicodeToLatin = new UnicodeToLatin();
            return unicodeToLatin.RemoveDiacritics(text);
        }

        public static string UnitLabel(string unitLabel)
        {
            return TranslateText(unitLabel);
        }

        public static string TemperatureAsciiUnitLabel(string unitLabel)
        {
            // Replaces the degree sign with an asterisk before lookup, so the dictionary key is,
            // e.g., *C rather than °C.
            return TranslateText(unitLabel.Replace("°", "*"));
        }

        public static string Format(double value, string format)
        {
            // Formats with the current culture, so the decimal separator follows the process
            // settings; the same holds for the Format helpers below.
            return value.ToString(format);
        }

        public static string FormatVolume(double value, long unit)
        {
            // Unit 1 divides by 3.785411784, so 100 becomes 26.417; other units print the value as
            // given, with three decimals.
            if (unit == 1) value /= 3.785411784;

            return value.ToString("F3");
        }

        public static string FormatRate(double value, long unit)
        {
            if (unit == 1) value /= 3.785411784;

            // After conversion, values below 1e-06, zero and negatives included, print a
            // placeholder; otherwise 37.85411784 with unit 1 gives 10.00.
            if (value < 1e-06) return " -- ";

            return value.ToString("F2"); 
        }
        
        public static string FormatLevel(double value, long unit)
        {
            // 0-mm, 1-cm, 2-inch
            string format = unit == 0 ? "F3" : "F4";

            // Millimetres keep three decimals and the other units four, e.g. 254 with unit 2 gives
            // 10.0000, and with unit 1 gives 25.4000.
            if (unit == 1) value /= 10.0;
            if (unit == 2) value /= 25.4;

            return value.ToString(format);
        }

        public static string FormatTemperature(double value, long unit)
        {
            // 0 and 1-°C, 2-°F
            if(unit == 2) value = value * 9.0 / 5.0 + 32.0;

            // Only unit 2 converts before formatting, e.g. 25 gives 77.00; other units print as
            // given.
            return value.ToString("F2");
        }

        public static string FormatWeight(double value, long unit)
        {
            // Always three decimals, e.g. 12.34567 gives 12.346.
            return value.ToString("F3");
        }

        public static string FormatDensity(double value, long unit)
        {
            // Density prints with one decimal, and pressure below does likewise.
            return value.ToString("F1"); 
        }

        public static string FormatPressure(double value, long unit)
        {
            return value.ToString("F1");
        }
    }
}
