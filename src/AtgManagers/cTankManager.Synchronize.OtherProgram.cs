/*
 * Saves sale and calibration data. Each method maps the incoming model to one or more database
 * entities with the shared mapper, adds them to the context from atg.DbContext(), saves, and
 * returns the new row's Id. Concurrency and SQLite failures on save are caught inside each method,
 * so callers get an id back rather than an exception. Only the calibration save logs the SQLite
 * message.
 */
using AutoMapper;
using Valdelio.AtgNotification;
using Valdelio.Dbsch;
using Valdelio.Helpers;
using Valdelio.Models;
using Valdelio.Profiles;
using Valdelio.Services;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using System.Text.Json;

namespace Valdelio.AtgManagers
{
    public partial class cTankManager
    {
        private async Task<long> SaveSaleStatusToDb(SaleModel sale)
        {
            var dbNozzleSale = atg.Mapper().Map<NozzleSales>(sale);
            var dbDispenserSale = atg.Mapper().Map<DispenserSales>(sale);
            var _context = atg.DbContext();
            _context.Add(dbNozzleSale);
            // Both the nozzle row and the dispenser row go in one SaveChangesAsync call, and the
            // id returned is the nozzle row's.
            _context.Add(dbDispenserSale);
            try
            {
                await _context.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException)
            {
            }
            catch (SqliteException)
            {
            }

            // The Id is read after the save, so it carries the key set on insert only when the
            // save went through.
            return dbNozzleSale.Id;
        }

        private async Task<long> SaveSaleTransactionToDb(SaleModel sale)
        {
            var dbSale = atg.Mapper().Map<NozzleSales>(sale);
            var _context = atg.DbContext();
            _context.Add(dbSale);
            try
            {
                await _context.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException)
            {
            }
            catch (SqliteException)
            {
            }

            return dbSale.Id;
        }


        private async Task<long> SaveCalibrationToDb(AutocalibrationStatusModel newStatus)
        {
            var dbnewStatus = atg.Mapper().Map<Calibrations>(newStatus);
            var _context = atg.DbContext();
            _context.Add(dbnewStatus);
            try
            {
                await _context.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException)
            {
            }
            catch (SqliteException e)
            {
                Logger.Log(LogSource.Atg, Logger.Level.Info, "Sqlite exception " + e.Message);
            }

            return dbnewStatus.Id;
        }
    }
}
