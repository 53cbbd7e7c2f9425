/*
 * Builds one diagnostic snapshot of outbound data for an authorized GET request. For measurements,
 * deliveries, sales, tank alarms, sensor alarms and LLD alarms it applies the same three queries:
 * the largest EltanoOn stamp becomes the last send time, rows carrying that stamp are the last
 * batch, and rows stamped zero are pending. Spooled notifications are grouped by email or print
 * method and by their Valid code. Status from the Anywhere and ATG services is added last, and the
 * filled model is returned as the response body.
 */
using Valdelio.Dbsch;
using Valdelio.Helpers;
using Valdelio.Models;
using Valdelio.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;

namespace Valdelio.Controllers
{
    /// <summary>
    /// The single action below is served at api/v1/diagnostic/push_data, and both authorization
    /// attributes apply to it.
    /// </summary>
    [Route("api/v1")]
    [CustomAuthorizeApi]
    [ApiController, Authorize]
    public class DiagnosticController : ControllerBase
    {
        private readonly DataContext _context;
        private readonly AnywhereService _anywhere;
        private readonly AtgService _atgService;

        public DiagnosticController(AnywhereService anywhereService, AtgService atgService, DataContext context)
        {
            _context = context;
            _anywhere = anywhereService;
            _atgService = atgService;
        }

        #region DiagnosticController

        /// <summary>
        /// Every query is awaited before the next one starts, because one EF Core DataContext
        /// cannot run two operations at the same time. Starting them in parallel on _context would
        /// throw.
        /// </summary>
        [HttpGet("diagnostic/push_data")]
        public async Task<ActionResult<DiagnosticPushDataModel>> GetDiagnosticUpload()
        {
            // --------- Measurement ---------

            var timestamp = await _context.Measurements.MaxAsync(r => (long?)r.EltanoOn);
            // Casting to long? makes MaxAsync return null on an empty table instead of throwing.
            // SendTime then falls back to 0, the same value a table holding only unsent rows
            // produces.
            DiagnosticPushDataModel model = new()
            {
                EltanoInventory = new DiagnosticSendModel()
                {
                    SendTime = timestamp ?? 0
                }
            };
            // A null timestamp compares false here, so Uploaded stays unset when nothing has been
            // sent. Uploaded counts only the rows stamped with the latest EltanoOn, which is
            // the most recent batch, not the total.
            if (timestamp > 0)
            {
                model.EltanoInventory.Uploaded = await _context.Measurements.Where(r => r.EltanoOn == timestamp).CountAsync();

            }
            // EltanoOn of 0 marks a row not yet uploaded.
            model.EltanoInventory!.Waiting = await _context.Measurements.Where(r => r.EltanoOn == 0).CountAsync();
            // --------- Delivery ---------

            model.EltanoDelivery = new DiagnosticSendModel();
            // timestamp is reused by each section, so every block must read it again before using
            // it, or it would count another table's batch.
            timestamp = await _context.Deliveries.MaxAsync(r => (long?)r.EltanoOn);
            model.EltanoDelivery.SendTime = timestamp ?? 0;
            if (timestamp > 0)
            {
                model.EltanoDelivery.Uploaded = await _context.Deliveries.Where(r => r.EltanoOn == timestamp).CountAsync();
            }
            model.EltanoDelivery!.Waiting = await _context.Deliveries.Where(r => r.EltanoOn == 0).CountAsync();
            // --------- Transaction ---------

            model.EltanoTransaction = new DiagnosticSendModel();
            timestamp = await _context.Sales.MaxAsync(r => (long?)r.EltanoOn);
            model.EltanoTransaction.SendTime = timestamp ?? 0;
            if (timestamp > 0)
            {
                model.EltanoTransaction!.Uploaded = await _context.Sales.Where(r => r.EltanoOn == timestamp).CountAsync();
            }
            model.EltanoTransaction!.Waiting = await _context.Sales.Where(r => r.EltanoOn == 0).CountAsync();
            //--------- TankAlarm ---------

            model.EltanoTankAlarm = new DiagnosticSendModel();
            timestamp = await _context.TankAlarms.MaxAsync(r => (long?)r.EltanoOn);
            model.EltanoTankAlarm.SendTime = timestamp ?? 0;
            if (timestamp > 0)
            {
                model.EltanoTankAlarm.Uploaded = await _context.TankAlarms.Where(r => r.EltanoOn == timestamp).CountAsync();
            }
            model.EltanoTankAlarm!.Waiting = await _context.TankAlarms.Where(r => r.EltanoOn == 0).CountAsync();
            //--------- SensorAlarm ---------

            model.EltanoSensorAlarm = new DiagnosticSendModel();
            timestamp = await _context.SensorAlarms.MaxAsync(r => (long?)r.EltanoOn);
            model.EltanoSensorAlarm.SendTime = timestamp ?? 0;
            if (timestamp > 0)
            {
                model.EltanoSensorAlarm.Uploaded = await _context.SensorAlarms.Where(r => r.EltanoOn == timestamp).CountAsync();

            }
            model.EltanoSensorAlarm!.Waiting = await _context.SensorAlarms.Where(r => r.EltanoOn == 0).CountAsync();

            // LLD alarms follow the same pattern as the sections above, with their own send time,
            // last-batch count and pending count.
            model.EltanoLldAlarm = new DiagnosticSendModel();
            timestamp = await _context.LldAlarms.MaxAsync(r => (long?)r.EltanoOn);
            model.EltanoLldAlarm.SendTime = timestamp ?? 0;
            if (timestamp > 0)
            {
                model.EltanoLldAlarm.Uploaded = await _context.LldAlarms.Where(r => r.EltanoOn == timestamp).CountAsync();
            }
            model.EltanoLldAlarm!.Waiting = await _context.LldAlarms.Where(r => r.EltanoOn == 0).CountAsync();
            //--------- Notification ---------

            var ts = await _context.Spoolers.MinAsync(r => (DateTime?)r.CreatedAt);
            // With no spooler rows at all, NotificationsInitialTime keeps its default value.
            if (ts.HasValue)
            {
                // SpecifyKind marks the stored value as UTC so the DateTimeOffset constructor does
                // not apply the local offset. For example, 1970-01-01 00:01:00 becomes 60 seconds.
                model.NotificationsInitialTime = new DateTimeOffset(DateTime.SpecifyKind(ts.Value, DateTimeKind.Utc)).ToUnixTimeSeconds();
            }

            model.Email = new();
            // The email send time is the newest CreatedAt among rows with Valid equal to 1. If
            // there are none, SendTime keeps its default.
            ts = await _context.Spoolers.Where(r => r.Method == Reports.Report.MethodEmail && r.Valid == 1).MaxAsync(r => (DateTime?)r.CreatedAt);
            if (ts.HasValue)
            {
                model.Email.SendTime = new DateTimeOffset(DateTime.SpecifyKind(ts.Value, DateTimeKind.Utc)).ToUnixTimeSeconds();
            }
            // Valid sorts each spooler row into exactly one bucket: 1 counts as uploaded, any
            // value above 1 as waiting, and 0 as lost. Negative values fall into none of them.
            model.Email.Uploaded = await _context.Spoolers.Where(r => r.Method == Reports.Report.MethodEmail && r.Valid == 1).CountAsync();
            model.Email.Waiting = await _context.Spoolers.Where(r => r.Method == Reports.Report.MethodEmail && r.Valid > 1).CountAsync();
            model.Email.Lost = await _context.Spoolers.Where(r => r.Method == Reports.Report.MethodEmail && r.Valid == 0).CountAsync();

            // Print entries use the same Valid buckets and the same time conversion as email,
            // filtered on the print method instead.
            model.Print = new();
            ts = await _context.Spoolers.Where(r => r.Method == Reports.Report.MethodPrint && r.Valid == 1).MaxAsync(r => (DateTime?)r.CreatedAt);
            if (ts.HasValue)
            {
                model.Print.SendTime = new DateTimeOffset(DateTime.SpecifyKind(ts.Value, DateTimeKind.Utc)).ToUnixTimeSeconds();
            }
            model.Print.Uploaded = await _context.Spoolers.Where(r => r.Method == Reports.Report.MethodPrint && r.Valid == 1).CountAsync();
            model.Print.Waiting = await _context.Spoolers.Where(r => r.Method == Reports.Report.MethodPrint && r.Valid > 1).CountAsync();
            model.Print.Lost = await _context.Spoolers.Where(r => r.Method == Reports.Report.MethodPrint && r.Valid == 0).CountAsync();



            // Both service calls are synchronous and do not use _context, so their results come
            // only from each service's own state.
            model.Anywhere = _anywhere.GetDiagnostic();
            model.Modbus = _atgService.GetModbusDiagnostic();


            // Returning the model directly lets ActionResult wrap it as a 200 response with the
            // model serialized as the body.
            return model;
        }


        #endregion
    }
}
