/*
 * Works through a spooler table of pending emails and print jobs and marks each row's outcome in
 * its Valid column. A caller is expected to call Work repeatedly. A run starts when NewReport has
 * set ReadyToSendReport, or when the stopwatch started by Initialize passes 300 seconds. Until
 * Initialize is called, the stopwatch stays at zero, so only NewReport can start a run. Each run
 * first expires stale rows, then tries each remaining pending row once, sending it by email or to
 * a printer port.
 */
using System.Net.Mail;

using Valdelio.Results;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Quartz;
using System.Diagnostics;
using Valdelio.Models;
using Valdelio.Repositories;
using Valdelio.Dbsch;
using AutoMapper.Internal;

namespace Valdelio.Reports
{
    public class ReportTask
    {
        /// <summary>
        /// Set by NewReport or by the five-minute timer in Work, and cleared after a run of
        /// SendReports finishes.
        /// </summary>
        public bool ReadyToSendReport { get; set; } = false;
        public Dbsch.DataContext DbContext()
        {
            return _reportService.DbContext();
        }

        public AutoMapper.IMapper Mapper()
        {
            return _reportService.Mapper();
        }

        public IConfigurationRepository ConfigRepository()
        {
            return _reportService.ConfigRepository();
        }

        private Services.ReportService _reportService;

        private PrinterCommands _printer = new PrinterCommands();
        private Stopwatch timeout = new();

        public ReportTask(Services.ReportService reportService)
        {
            this._reportService = reportService;
        }

        public void Initialize()
        {
            timeout.Start();
        }

        public void Deinitialize()
        {
        }

        public void NewReport()
        {
            ReadyToSendReport = true;
        }

        /// <summary>
        /// When the flag is set, this awaits a full run before clearing it. The timer check only
        /// sets the flag, so a timeout found here is sent on the next call. For example, a call at
        /// 301 s with the flag false restarts the stopwatch and sends nothing yet.
        /// </summary>
        public async void Work(System.Threading.CancellationToken stoppingToken)
        {
            if (ReadyToSendReport == true)
            {
                await SendReports(stoppingToken);
                ReadyToSendReport = false;
            }
            if (timeout.Elapsed.TotalSeconds > 300)
            {
                timeout.Restart();
                ReadyToSendReport = true;
            }
        }

        private async Task SendReports(System.Threading.CancellationToken stoppingToken)
        {
            // The settings are read once, so both phases below use the same snapshot.
            var settings = _reportService.ConfigRepository().GetSettingsAsync().Result;

            if (settings.System.SldOfflineMode == false)
            {
                var DataContext = DbContext();
                var counter = 0;

                // Unix seconds in UTC. Values in Valid above 1 are compared against this number,
                // so they act as the time a row was queued.
                long timestamp = new DateTimeOffset(DateTime.Now).ToUniversalTime().ToUnixTimeSeconds();

                // 1800 seconds. With timestamp 1,000,000, rows whose Valid is from 2 to 999,799
                // are expired.
                const int timelock = 60 * 30;

                do
                {
                    // Takes up to 50 rows per pass in Id order. The loop ends on the first pass
                    // that returns no rows.
                    var pack = await DataContext.Spoolers.Where(s => s.Valid > 1 && s.Valid < timestamp - timelock).OrderBy(r => r.Id).Take(50).ToListAsync();
                    counter = pack.Count;

                    if (stoppingToken.IsCancellationRequested) { return; }

                    if (counter > 10)
                    {
                        Logger.Log((uint)LogReports.ReportTmo, Logger.Level.Info, $"Reports: {counter} records are processed. {DateTime.Now.ToString("dd/MM HH:mm:ss.fff")}");
                    }

                    // Setting Valid to 0 takes the row out of the "Valid > 1" filter, which is
                    // what lets this loop end; if the save fails this run ends and the rows are
                    // tried again on the next run.
                    pack.ForEach(r => { r.Valid = 0; });

                    // On either save error the method returns, so the sending phase is skipped for
                    // this run.
                    try { await DataContext.SaveChangesAsync(); }
                    catch (DbUpdateConcurrencyException) { return; }
                    catch (SqliteException ex) { Logger.Log((uint)LogReports.ReportTmo, Logger.Level.Info, "Reports: send Sqlite exception " + ex.Message); return; }

                    if (stoppingToken.IsCancellationRequested) { return; }

                    if (counter > 10)
                    {
                        Logger.Log((uint)LogReports.ReportTmo, Logger.Level.Info, $"Reports: {counter} emails/reports are marked as invalidated. {DateTime.Now.ToString("dd/MM HH:mm:ss.fff")}");
                    }
                }
                while (counter > 0);

                // Failed rows keep Valid > 1, so the filter alone would pick them again. This Id
                // cursor makes each row get one attempt per run. For example, after a batch with
                // Ids 3, 7 and 9 where 7 fails, the next query asks for Id > 9.
                long lastElementId = 0;
                // After the first print failure, the remaining print jobs in this run are skipped,
                // while emails are still tried.
                var printerError = false;

                do
                {
                    var pack = await DataContext.Spoolers.Where(s => s.Valid > 1 && s.Id > lastElementId).OrderBy(r => r.Id).Take(10).ToListAsync();
                    counter = pack.Count;

                    foreach (var spooler in pack)
                    {
                        // Rows arrive in ascending Id order, so the cursor ends at the batch's
                        // highest Id.
                        if (spooler.Id > lastElementId)
                        {
                            lastElementId = (long)spooler.Id;
                        }

                        var result = false;

                        // A row whose Method matches neither email nor print leaves result false
                        // and stays pending.
                        if (spooler.Method == Report.MethodEmail)
                        {
                            result = SendEmail(spooler, settings);
                        }

                        if (spooler.Method == Report.MethodPrint && printerError == false)
                        {
                            if (PrintReport(spooler, settings) == true)
                            {
                                result = true;
                            }
                            else
                            {
                                printerError = true;
                            }
                        }

                        if (result == true)
                        {
                            // A value of 1 falls outside both "Valid > 1" filters, so the row is
                            // never picked again. A failed row keeps its queued time until the
                            // first phase expires it after 30 minutes.
                            spooler.Valid = 1;
                        }

                        // Breaking leaves the rest of the batch untouched, but the rows already
                        // handled are still saved below before returning.
                        if (stoppingToken.IsCancellationRequested) { break; }
                    }

                    // Save errors do not stop the loop. The cursor has already moved past this
                    // batch, so unsaved rows stay pending in the database until a later run.
                    try { await DataContext.SaveChangesAsync(); }
                    catch (DbUpdateConcurrencyException) { }
                    catch (SqliteException ex) { Logger.Log((uint)LogReports.ReportTmo, Logger.Level.Info, "Reports: spoolers Sqlite exception " + ex.Message); }

                    if (stoppingToken.IsCancellationRequested) { return; }
                }
                while (counter > 0);
            }
        }

        /// <summary>
        /// Builds a new SmtpClient from the settings on every call. Returns false when building the
        /// message fails or when sending fails.
        /// </summary>
        public bool SendEmail(Dbsch.Spoolers spooler, SettingsModel settings)
        {
            var result = true;

            var mail = new System.Net.Mail.SmtpClient(settings.Smtp.Server, (int)settings.Smtp.Port);

            if (settings.Smtp.EnableSsl == true)
            {
                mail.EnableSsl = true;
            }
            else
            {
                mail.EnableSsl = false;
            }

            mail.UseDefaultCredentials = false;
            mail.Credentials = new System.Net.NetworkCredential(settings.Smtp.User, settings.Smtp.Password);
            mail.DeliveryMethod = SmtpDeliveryMethod.Network;

            Logger.Log((uint)LogReports.ReportTmo, Logger.Level.Info, $"Spooler: Try email {spooler.Id} to {spooler.Email}: {spooler.Subject} (server: {mail.Host}:{mail.Port} ssl {(mail.EnableSsl ? "enabled" : "disabled")})");

            var msg = new System.Net.Mail.MailMessage();

            // MailAddress and To.Add throw ArgumentException for a null or empty address and
            // FormatException for a malformed one. Those errors are caught here, so no send is
            // attempted.
            try
            {
                msg.From = new System.Net.Mail.MailAddress(settings.Smtp.EmailSender);
                msg.To.Add(spooler.Email);
                msg.Body = spooler.Body;
                msg.IsBodyHtml = true;
                msg.BodyEncoding = System.Text.Encoding.UTF8;
                msg.Subject = spooler.Subject;
                msg.SubjectEncoding = System.Text.Encoding.UTF8;
            }
            catch (ArgumentException ex)
            {
                Logger.Log((uint)LogReports.ReportTmo, Logger.Level.Info, $"Spooler: Email format error: {ex.Message}");
                result = false;
            }
            catch (FormatException ex)
            {
                Logger.Log((uint)LogReports.ReportTmo, Logger.Level.Info, $"Spooler: Email format error: {ex.Message}");
                result = false;
            }

            if (result == false)
            {
                return false;
            }

            try
            {
                mail.Send(msg);
            }
            catch (SmtpFailedRecipientsException)
            {
                Logger.Log((uint)LogReports.ReportTmo, Logger.Level.Info, "Spooler: Smtp failed recipient");
                result = false;
            }
            catch (SmtpException ex)
            {
                Logger.Log((uint)LogReports.ReportTmo, Logger.Level.Info, $"Spooler: Smtp error: {ex.Message}, Status {ex.StatusCode}");
                result = false;
            }
            catch (Exception)
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Chooses the output port from the printer protocol number, writes the row body, then ends
        /// with a cut or a feed command.
        /// </summary>
        private bool PrintReport(Dbsch.Spoolers spooler, SettingsModel settings)
        {
            Logger.Log((uint)LogReports.ReportTmo, Logger.Level.Info, $"Spooler: Try print {spooler.Id}");

            var result = true;

            string port = "";
            // Values 0 and 3 both use the USB port. Any other value leaves port empty and fails
            // below.
            switch (settings.Protocol.Printer)
            {
                case 0: port = _reportService.PortUsb; break;
                case 1: port = _reportService.PortSerial1; break;
                case 2: port = _reportService.PortSerial2; break;
                case 3: port = _reportService.PortUsb; break;
                default: break;
            }

            if (String.IsNullOrEmpty(port))
            {
                Logger.Log((uint)LogReports.ReportTmo, Logger.Level.Info, $"Spooler: Printer port not configured [{settings.Protocol.Printer}]");
                return false;
            }

            try
            {
                // The port is opened as a file path. Disposing the writer flushes the written
                // text, and any error from opening, writing or flushing is caught below.
                using (var sw = new StreamWriter(port))
                {
                    sw.Write(spooler.Body);
                    if (settings.Protocol.PrinterCut)
                    {
                        // The empty line makes the cut or feed command start on its own line after
                        // the body.
                        sw.WriteLine("");
                        sw.WriteLine(_printer.Cut());
                    }
                    else
                    {
                        sw.WriteLine("");
                        sw.WriteLine(_printer.Feed());
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log((uint)LogReports.ReportTmo, Logger.Level.Info, $"Spooler: Printer error: {ex.Message}");
                result = false;
            }

            return result;
        }
    }
}
