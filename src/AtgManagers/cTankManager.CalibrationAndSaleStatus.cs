/*
 * Saves tank autocalibration progress and fuelling-position sale status, opening a new DataContext
 * for each call. SaveCalibrationToDb updates the newest calibration row for a tank, creating one
 * if there is none. It reuses the stored strap table when the incoming one compares equal;
 * otherwise it first inserts a new strap table so the row can link to its Id. Calibration start
 * and end times are each stamped once, then the row is saved and the tanks are reloaded.
 * SaveSaleStatusToDb either closes the newest open sale for a fuelling position or creates or
 * updates it, with times as Unix seconds in UTC.
 */
using System;
using Valdelio.Models;
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore;
using Microsoft.Data.Sqlite;
using System.Linq;
using System.Threading.Tasks;

namespace Valdelio.AtgManagers
{
    public partial class cTankManager
    {
        public async Task<long> SaveCalibrationToDb(AutocalibrationStatusModel newStatus)
        {
            using DataContext dbContext = atg.DbContext();
            // Only the row with the largest CalculatedOn for this tank is considered; older rows
            // for the tank are left untouched.
            Calibrations dbCalibration = await dbContext.Calibrations.Where(r => r.TankNumber == (long?)newStatus.TankNumber).OrderByDescending(r => r.CalculatedOn).FirstOrDefaultAsync();
            
            if (dbCalibration == null)
            {
                // A new row starts with StraptableId 0 and is added to the context, so the later
                // save inserts it.
                dbCalibration = new Calibrations();
                dbCalibration.TankNumber = newStatus.TankNumber;
                dbCalibration.StraptableId = 0;
                await dbContext.Calibrations.AddAsync(dbCalibration);
            }
            
            Straptables dbStraptable = await dbContext.Straptables.Include(s => s.Details).Where(r => r.Id == dbCalibration.StraptableId).FirstOrDefaultAsync();
            // When the incoming strap table equals the stored one, its Id and calculation time are
            // kept, so CalculatedOn only changes when the table changes.
            if (newStatus.CompareStraptable(atg.Mapper().Map<StraptableModel>(dbStraptable)))
            {
                newStatus.StraptableId = dbCalibration.StraptableId.GetValueOrDefault();
                newStatus.CalculatedOn = dbCalibration.CalculatedOn.GetValueOrDefault();
            }
            else
            {
                dbStraptable = atg.Mapper().Map<Straptables>(newStatus.Straptable);
                dbStraptable.Id = 0;
                dbStraptable.Filename = "Calibration tank " + newStatus.TankNumber;
                dbStraptable.UploadedOn = (new DateTimeOffset(DateTime.Now)).ToUniversalTime().ToUnixTimeSeconds();
                await dbContext.Straptables.AddAsync(dbStraptable);

                try
                {
                    // Saving here, before the calibration row, lets the database assign
                    // dbStraptable.Id, which is then copied into newStatus.
                    await dbContext.SaveChangesAsync();
                }
                catch (DbUpdateConcurrencyException) { }
                catch (SqliteException e)
                {
                    Logger.Log(Logger.Channel.MAIN, Logger.Level.Info, "Tank strap Sqlite exception " + e.Message);
                }

                newStatus.StraptableId = dbStraptable.Id;
                newStatus.CalculatedOn = (new DateTimeOffset(DateTime.Now)).ToUniversalTime().ToUnixTimeSeconds();
            }

            AutocalibrationStatusModel dbCalibModel = atg.Mapper().Map<AutocalibrationStatusModel>(dbCalibration);
            // Each time is stamped only while it is still 0: the start on the first status 1 and
            // the end on the first status 3. Later calls carry the stored value forward through
            // newStatus.
            if (dbCalibModel.InitialTime == 0 && newStatus.CalibrationStatus == 1)
            {
                dbCalibModel.InitialTime = (new DateTimeOffset(DateTime.Now)).ToUniversalTime().ToUnixTimeSeconds();
            }
            if (dbCalibModel.FinalTime == 0 && newStatus.CalibrationStatus == 3)
            {
                dbCalibModel.FinalTime = (new DateTimeOffset(DateTime.Now)).ToUniversalTime().ToUnixTimeSeconds();
            }
            newStatus.InitialTime = dbCalibModel.InitialTime;
            newStatus.FinalTime = dbCalibModel.FinalTime;

            // Mapping onto the tracked entity makes the save below update that row instead of
            // inserting another.
            _ = atg.Mapper().Map<AutocalibrationStatusModel, Calibrations>(newStatus, dbCalibration);

            try
            {
                await dbContext.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException) { }
            catch (SqliteException e)
            {
                Logger.Log(Logger.Channel.MAIN, Logger.Level.Info, "Tank calib Sqlite exception " + e.Message);
            }

            Logger.Log(Logger.Channel.MAIN, Logger.Level.Info, "ReloadTanks - SaveCalibrationToDb()");
            // Tanks are reloaded on every call, even when the save above raised a caught
            // exception.
            atg.ConfigRepository().ReloadTanks();

            return (dbCalibration != null) ? dbCalibration.Id : 0;
        }

        public async Task<long> SaveSaleStatusToDb(SaleModel sale)

        {
            using DataContext dbContext = atg.DbContext();

            sale.TimeB = (new DateTimeOffset(DateTime.Now)).ToUniversalTime().ToUnixTimeSeconds();
            Sales dbSale = null;
            if (sale.Complete)
            {
                // Only the newest incomplete row for this position is closed. If there is none,
                // nothing is written and 0 is returned, and the TimeB set above is not copied in
                // this branch.
                dbSale = await dbContext.Sales.Where(r => r.FuelingPosition == (long?)sale.FuelingPosition && r.Complete == false).OrderByDescending(r => r.TimeB).FirstOrDefaultAsync();
                if (dbSale != null)
                {
                    dbSale.Complete = true;
                    // EltanoOn is -1 while a sale is open and 0 once it is complete.
                    dbSale.EltanoOn = 0;
                }
            }
            else
            {
                // An open sale is updated in place while it stays incomplete, so repeated updates
                // for one position keep a single row. A new row is added only when none is open.
                dbSale = await dbContext.Sales.Where(r => r.FuelingPosition == (long?)sale.FuelingPosition && r.Complete == false).OrderByDescending(r => r.TimeB).FirstOrDefaultAsync();
                if (dbSale == null)
                {
                    dbSale = new Sales();
                    dbContext.Add(dbSale);
                }
                _ = atg.Mapper().Map<SaleModel, Sales>(sale, dbSale);
                dbSale.EltanoOn = -1;
            }

            try
            {
                await dbContext.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException) { }
            catch (SqliteException e)
            {
                Logger.Log(Logger.Channel.MAIN, Logger.Level.Info, "Tank sale status Sqlite exception " + e.Message);
            }

            return (dbSale != null) ? dbSale.Id : 0;
        }
        
    }
}
