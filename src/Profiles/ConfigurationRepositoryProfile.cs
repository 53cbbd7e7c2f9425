/*
 * Configures AutoMapper to map SettingsModel to SettingsRepositoryModel and back. Each settings
 * section is copied only when the source holds it. So mapping a partial SettingsModel onto an
 * existing repository model overwrites just the supplied sections and keeps the rest. In the
 * forward direction, the software version and apply-needed flag are never taken from the source.
 */
using AutoMapper;
using Valdelio.Models;
using System;

namespace Valdelio.Profiles
{
    public class ConfigurationRepositoryProfile : Profile
    {
        public ConfigurationRepositoryProfile()
        {
            // Members not configured here map by matching names, and ReverseMap also registers the
            // opposite SettingsRepositoryModel to SettingsModel map.
            CreateMap<SettingsModel, SettingsRepositoryModel>()
                .ForMember(m => m.SofwareVersion, opt => opt.Ignore())

                .ForMember(m => m.Site, opt =>
                {
                    // Condition is checked after the source value is resolved. When it is false,
                    // the destination member is not assigned, so it stays null on a new object or
                    // keeps its current value on an existing one.
                    opt.Condition(src => src.Site != null);
                })
                .ForMember(m => m.System, opt =>
                {
                    opt.Condition(src => src.System != null);
                })
                .ForMember(m => m.Protocol, opt =>
                {
                    opt.Condition(src => src.Protocol != null);
                })
                .ForMember(m => m.Smtp, opt =>
                {
                    opt.Condition(src => src.Smtp != null);
                })
                .ForMember(m => m.Ifsf, opt =>
                {
                    opt.Condition(src => src.Ifsf != null);
                })
                .ForMember(m => m.Shift, opt =>
                {
                    opt.Condition(src => src.Shift != null);
                })
                .ForMember(m => m.Console, opt =>
                {
                    opt.Condition(src => src.Console != null);
                })
                .ForMember(m => m.Feature, opt =>
                {
                    opt.Condition(src => src.Feature  != null);
                })
                .ForMember(m => m.ScheduledOpenClose, opt =>
                {
                    opt.Condition(src => src.ScheduledOpenClose != null);
                })
                .ForMember(m => m.Eltano, opt =>
                {
                    opt.Condition(src => src.Eltano != null);
                })
                .ForMember(m => m.Anywhere, opt =>
                {
                    opt.Condition(src => src.Anywhere != null);
                })
                .ForMember(m => m.DataRetention, opt =>
                {
                    opt.Condition(src => src.DataRetention != null);
                })

                .ForMember(m => m.Dipswitches, opt =>
                {
                    // Unlike the Condition calls above, PreCondition is checked before the source
                    // value is resolved, so a null Dipswitches skips resolution entirely.
                    opt.PreCondition(src => src.Dipswitches != null);
                })

                .ForMember(m => m.IsApplyNeeded, opt => opt.Ignore())

                .ReverseMap();
        }
    }
}
