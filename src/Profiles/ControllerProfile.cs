/*
 * Builds the controller configuration record from the application's settings model, through an
 * AutoMapper profile that hands the whole conversion to a custom converter. The converter fills an
 * existing destination or a fresh one and strips diacritics from the site texts. It then picks one
 * of two ways to fill the three POS protocol slots, copies the Modbus settings and logs them, and
 * finally copies the remaining protocol and system flags.
 */
using AutoMapper;
using Valdelio.AtgNotification;
using Valdelio.Helpers;
using Valdelio.Models;
using System;

namespace Valdelio.Profiles
{
	public class ControllerProfile : Profile
	{
		public ControllerProfile()
		{
			// ConvertUsing replaces member-by-name mapping, so every field written on the record
			// comes from ControllerDataConverter.
			CreateMap<SettingsModel, sValdelioControllerData>().ConvertUsing(new ControllerDataConverter());
		}
	}

	public class ControllerDataConverter : ITypeConverter<SettingsModel, sValdelioControllerData>
	{
		public sValdelioControllerData Convert(SettingsModel settings, sValdelioControllerData controllerData, ResolutionContext context)
		{
			// AutoMapper passes null when no destination is supplied; otherwise the caller's
			// object is updated in place, so fields not assigned below keep their earlier values.
			if (controllerData == null)
			{
				controllerData = new sValdelioControllerData();
			}

			var converter = new UnicodeToLatin();

			controllerData.SiteName = converter.RemoveDiacritics(settings.Site.SiteName);
			controllerData.SoftwareVersion = new string(settings.SofwareVersion);

			// The list form is used only when the list holds at least three entries and Comm1,
			// Comm2 and TcpIpPort are all zero, and entries past the third are ignored. Example:
			// four entries with all three legacy values zero fill A, B and C from entries 0 to 2.
			if ((settings.Protocol.PosProtocols.Count >= 3) &&
				(settings.Protocol.Comm1 == 0) &&
				(settings.Protocol.Comm2 == 0) &&
				(settings.Protocol.TcpIpPort == 0) )
			{
				controllerData.PosProtocolA.Port = settings.Protocol.PosProtocols[0].Port;
				controllerData.PosProtocolA.Configuration = settings.Protocol.PosProtocols[0].Configuration;
				controllerData.PosProtocolA.Protocol = settings.Protocol.PosProtocols[0].Protocol;
				// Acr becomes true for any value above zero, false for zero or below.
				controllerData.PosProtocolA.Acr = settings.Protocol.PosProtocols[0].Acr > 0 ? true : false;
				controllerData.PosProtocolA.UnitSet = settings.Protocol.PosProtocols[0].UnitSet;
				controllerData.PosProtocolA.SecurityCode = settings.Protocol.PosProtocols[0].SecurityCode;

				controllerData.PosProtocolB.Port = settings.Protocol.PosProtocols[1].Port;
				controllerData.PosProtocolB.Configuration = settings.Protocol.PosProtocols[1].Configuration;
				controllerData.PosProtocolB.Protocol = settings.Protocol.PosProtocols[1].Protocol;
				controllerData.PosProtocolB.Acr = settings.Protocol.PosProtocols[1].Acr > 0 ? true : false;
				controllerData.PosProtocolB.UnitSet = settings.Protocol.PosProtocols[1].UnitSet;
				controllerData.PosProtocolB.SecurityCode = settings.Protocol.PosProtocols[1].SecurityCode;

				controllerData.PosProtocolC.Port = settings.Protocol.PosProtocols[2].Port;
				controllerData.PosProtocolC.Configuration = settings.Protocol.PosProtocols[2].Configuration;
				controllerData.PosProtocolC.Protocol = settings.Protocol.PosProtocols[2].Protocol;
				controllerData.PosProtocolC.Acr = settings.Protocol.PosProtocols[2].Acr > 0 ? true : false;
				controllerData.PosProtocolC.UnitSet = settings.Protocol.PosProtocols[2].UnitSet;
				controllerData.PosProtocolC.SecurityCode = settings.Protocol.PosProtocols[2].SecurityCode;
			}
			else
			{
				// Fallback from the single legacy fields: A gets port 1 with Comm1, B gets port 2
				// with Comm2, and C takes TcpIpPort as its port with Comm1 as its protocol.
				// Configuration, Acr, UnitSet and SecurityCode are not set here.
				controllerData.PosProtocolA.Port = 1;
				controllerData.PosProtocolA.Protocol = (int)settings.Protocol.Comm1;

				controllerData.PosProtocolB.Port = 2;
				controllerData.PosProtocolB.Protocol = (int)settings.Protocol.Comm2;

				controllerData.PosProtocolC.Port = (int)settings.Protocol.TcpIpPort;
				controllerData.PosProtocolC.Protocol = (int)settings.Protocol.Comm1;
			}

			controllerData.ModbusProtocol.Type = settings.Protocol.Modbus.Type;
			controllerData.ModbusProtocol.ModbusId = settings.Protocol.Modbus.ModbusId;
			controllerData.ModbusProtocol.BaudRate = settings.Protocol.Modbus.BaudRate;
			controllerData.ModbusProtocol.StopBit = settings.Protocol.Modbus.StopBit;
			controllerData.ModbusProtocol.Parity = settings.Protocol.Modbus.Parity;
			controllerData.ModbusProtocol.UnitSet = settings.Protocol.Modbus.UnitSet;
			// The values are logged after being copied, so the log shows exactly what the record
			// carries.
			Logger.Log(Logger.MIdUnknown, Logger.Level.Info, $" Modbus config to send: Type={controllerData.ModbusProtocol.Type} Id={controllerData.ModbusProtocol.ModbusId} Baud={controllerData.ModbusProtocol.BaudRate} Stop={controllerData.ModbusProtocol.StopBit} Parity={controllerData.ModbusProtocol.Parity} Unit={controllerData.ModbusProtocol.UnitSet}");

			controllerData.EnableSetCommands = settings.Protocol.EnableGilbarcoSetCommands;
			controllerData.InvalidDataFill = (byte)settings.Protocol.GilbarcoInvalidDataFill;
			controllerData.PosOverfillAlarm = settings.Protocol.PosOverfillAlarm;
			controllerData.StationHeader1 = converter.RemoveDiacritics(settings.Site.Header1);
			controllerData.StationHeader2 = converter.RemoveDiacritics(settings.Site.Header2);
			controllerData.StationHeader3 = converter.RemoveDiacritics(settings.Site.Header3);
			controllerData.SldOfflineMode = settings.System.SldOfflineMode;
			controllerData.PnetLanPort = (uint)settings.System.PnetLanPort;

			return controllerData;
		}
	}
}
