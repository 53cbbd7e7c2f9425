/*
 * Fills tank-group details into an existing leakage-model destination from a list of tank records,
 * using the same logic for two destination types. Convert finds the tank whose number matches the
 * destination's. It copies that tank's group and group name, and collects the numbers of all tanks
 * in the same group.
 */
using Valdelio.Models;

using AutoMapper;
using System.Collections.Generic;
using System.Linq;

namespace Valdelio.Profiles
{
    public class LeakageModelGroupsTypeConverter : ITypeConverter<List<TankRepositoryModel>, LeakageModelGroups>
    {
        public LeakageModelGroups Convert(List<TankRepositoryModel> tanks, LeakageModelGroups leakageModelGroup, ResolutionContext context)
        {
            // A null destination yields null, and the tanks list is never searched.
            if (leakageModelGroup == null) return null;
            // Находим резервуар для барражной группы
            var tank = tanks.FirstOrDefault(r => r.TankNumber == leakageModelGroup.TankNumber);
            if (tank != null)
            {
                leakageModelGroup.TankGroup = tank.TankGroup;
                leakageModelGroup.TankGroupName = tank.GroupName;
                // Group 0 gives an empty array; otherwise the array includes the matched tank
                // itself, so tanks 1 and 2 in group 5 give [1, 2] for either tank.
                leakageModelGroup.TankGroupIds = tank.TankGroup == 0 ? new List<long>().ToArray() :
                    new List<long>(tanks.Where(t => t.TankGroup == tank.TankGroup).Select(t => t.TankNumber)).ToArray();
            }
            // With no matching tank, the destination comes back unchanged.
            return leakageModelGroup;
        }
    }
    public class SldLeakageModelGroupsTypeConverter : ITypeConverter<List<TankRepositoryModel>, SldLeakageModelGroups>
    {
        public SldLeakageModelGroups Convert(List<TankRepositoryModel> tanks, SldLeakageModelGroups leakageModelGroup, ResolutionContext context)
        {
            // Same rules as the converter above: a null destination gives null, and an unmatched
            // tank leaves it untouched.
            if (leakageModelGroup == null) return null;
            // Находим резервуар для барражной группы
            var tank = tanks.FirstOrDefault(r => r.TankNumber == leakageModelGroup.TankNumber);
            if (tank != null)
            {
                leakageModelGroup.TankGroup = tank.TankGroup;
                leakageModelGroup.TankGroupName = tank.GroupName;
                leakageModelGroup.TankGroupIds = tank.TankGroup == 0 ? new List<long>().ToArray() :
                    new List<long>(tanks.Where(t => t.TankGroup == tank.TankGroup).Select(t => t.TankNumber)).ToArray();
            }
            return leakageModelGroup;
        }
    }
}
