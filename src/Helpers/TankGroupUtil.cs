/*
 * Finds a tank's place within a tank group, where group 0 means the tank is ungrouped. Group
 * members are counted in ascending Id order, except in the overload for repository models, which
 * keeps the list's own order.
 */
using System.Collections.Generic;
using System.Linq;
using Valdelio.Dbsch;

namespace Valdelio.Helpers
{
    public static class TankGroupUtil
	{
        /// <summary>
        /// Returns the 1-based position of TankId among the tanks in GroupId. For example, if group
        /// 2 holds Ids 3, 5 and 9, TankId 5 gives 2. Returns 0 for group 0 or when TankId is not in
        /// the group.
        /// </summary>
        public static uint TankGroupOrderIdx(uint TankId, uint GroupId, List<Dbsch.Tanks> dbTanks)
        {
            if (GroupId == 0)
            {
                return 0;
            }
            uint idx = 0;
            var orderedTanks = dbTanks.OrderBy(tank => tank.Id);
            
            foreach (var tank in orderedTanks)
            {
                if (tank.TankGroup == GroupId)
                {
                    idx++;
                    if (tank.Id == TankId)
                    {
                        return idx;
                    }
                }
            }
            return 0; // Should not happen
        }

        /// <summary>
        /// Returns the lowest Id in the group. For group 0, or a group with no members in the list,
        /// it returns TankId.
        /// </summary>
        public static uint FirstTankInGroup(uint TankId, uint GroupId, List<Dbsch.Tanks> dbTanks)
        {
            if (GroupId == 0)
            {
                return TankId;
            }
            
            var orderedTanks = dbTanks.OrderBy(tank => tank.Id);
            foreach (var tank in orderedTanks)
            {
                if (tank.TankGroup == GroupId)
                {
                    return (uint)tank.Id;
                }
            }
            return TankId; // Should not happen
        }


        /// <summary>
        /// This overload does not sort, so the caller's list order decides which tank counts as
        /// first.
        /// </summary>
        public static long FirstTankInGroup(long TankId, long GroupId, List<Models.TankRepositoryModel> dbTanks)
        {
            if (GroupId == 0)
            {
                return TankId;
            }
            // Assume dbTanks is ordered by Id
            foreach (var tank in dbTanks)
            {
                if (tank.TankGroup == GroupId)
                {
                    return tank.Id;
                }
            }
            return TankId; // Should not happen
        }
    }
}
