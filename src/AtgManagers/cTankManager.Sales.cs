/*
 * Records a fuel sale reported for a fueling position as one or two Sales rows, one per nonzero
 * meter id, reusing the newest open row of that position when one exists. Row values come through
 * the mapper, and a failed save is not rethrown.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Valdelio.Models;
using Valdelio.Dbsch;
using AutoMapper;
using Microsoft.EntityFrameworkCore;
using Valdelio;
using Microsoft.Data.Sqlite;
namespace Valdelio.AtgManagers
{
    public partial class cTankManager
    {
        /// <summary>
        /// 油罐机维护的销售数据 TIMEB＝TIMEC
        /// </summary>
        public async Task<long> TransactionAsync(SaleModel sale)
        {
            var db = atg.DbContext();
            sale.TimeC = DateTimeOffset.Now.ToUniversalTime().ToUnixTimeSeconds();
            Sales? s2 = null;
            // The newest incomplete row with a start time is updated in place, so its TimeB is
            // kept instead of the current time.
            var f = await db.Sales.Where(r => r.FuelingPosition == sale.FuelingPosition && r.Complete == false && r.TimeB > 0).OrderByDescending(r => r.TimeB).FirstOrDefaultAsync();
            if (f != null)
            {
                sale.TimeB = f.TimeB ?? 0;
            }
            else
            {
                sale.TimeB = sale.TimeC;
                f = new Sales();
                db.Add(f);
            }

            if (sale.MeterId != 0 && sale.MeterId2 != 0)
            {
                s2 = new Sales();
                db.Add(s2);
            }
            if (sale.MeterId != 0)
            {
                atg.Mapper().Map(sale, f);
                f.EltanoOn = 0;
            }
            if (sale.MeterId2 != 0)
            {
                // The second meter's volumes overwrite the first only after f was mapped above, so
                // f keeps the first meter's values; the caller's sale object is changed as well.
                sale.TransactionVolume = sale.TransactionVolume2;
                sale.CumulativeVolume = sale.CumulativeVolume2;
            }
            if (sale.MeterId != 0 && sale.MeterId2 != 0)
            {
                atg.Mapper().Map(sale, s2);
                s2.MeterId = sale.MeterId2;
                s2.EltanoOn = 0;
            }
            else if (sale.MeterId2 != 0)
            {
                atg.Mapper().Map(sale, f);
                f.MeterId = sale.MeterId2;
                f.EltanoOn = 0;
            }
            else if (sale.MeterId == 0 && sale.MeterId2 == 0)
            {
                // With both meter ids zero, one row is still written, with MeterId 0.
                atg.Mapper().Map(sale, f);
                f.MeterId = sale.MeterId;
                f.EltanoOn = 0;
            }
            // Concurrency conflicts are ignored and SQLite errors only logged, so the method
            // returns f's Id either way.
            try
            {
                await db.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException)
            {
            }
            catch (SqliteException e)
            {
                Logger.Log(Logger.MIdTankMng, Logger.Level.Info, "Tank sale trans Sqlite exception " + e.Message);
            }
            return f?.Id ?? 0;
        }
    }



}
