/*
 * Reads the console's Settings, Tanks, Llds and Options tables into cache fields and builds new
 * model objects from them on each read. Settings are stored as one row per group and key. Sections
 * pairs each group with a SettingsModel property, and ReadSection and WriteSection move values
 * between rows and section objects by reflection: the property type picks ValueText, ValueInt or
 * ValueReal, and any other type goes to JSON in ValueText. Writes run under _writeLock on a
 * context from DbContext() and then drop the settings cache, so the next read fetches the stored
 * rows. Leak detector models take tank details from GetTanksAsync, which joins cached tanks with
 * groups, product types and each tank's newest records.
 */
using System.Reflection;
using System.Text.Json;
using AutoMapper;
using Valdelio.Dbsch;
using Valdelio.Helpers;
using Valdelio.Models;
using Valdelio.Services;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;

namespace Valdelio.Repositories
{
	#region ConfigurationRepository

	/// <summary>
	/// Singleton view of the console configuration. Settings rows (group/key), tanks, leak
	/// detectors and options are read once and kept until the matching Reload method is called;
	/// every read hands out new model objects, so callers may change what they get.
	/// Settings keys are the property names of the section models; a missing row gives the
	/// model's default and never a null string.
	/// </summary>
	public class ConfigurationRepository : RepositoryService, IConfigurationRepository
	{
		/// <summary>
		/// Dipswitch rows are not a section of property names. Each dipswitch has its own row,
		/// keyed by its row number as text.
		/// </summary>
		private const string DipswitchesGroup = "Dipswitches";
		/// <summary>
		/// A string property with this name, in any section, is decrypted on read and encrypted on
		/// write. An empty value is left as it is.
		/// </summary>
		private const string PasswordKey = "Password";

		// Settings section -> settings group
		private static readonly (string Group, PropertyInfo Section)[] Sections =
		{
			("SiteInfo", typeof(SettingsModel).GetProperty(nameof(SettingsModel.Site))),
			("System", typeof(SettingsModel).GetProperty(nameof(SettingsModel.System))),
			("Protocol", typeof(SettingsModel).GetProperty(nameof(SettingsModel.Protocol))),
			("SMTP", typeof(SettingsModel).GetProperty(nameof(SettingsModel.Smtp))),
			("IFSF", typeof(SettingsModel).GetProperty(nameof(SettingsModel.Ifsf))),
			("Shift", typeof(SettingsModel).GetProperty(nameof(SettingsModel.Shift))),
			("ScheduledOpenClose", typeof(SettingsModel).GetProperty(nameof(SettingsModel.ScheduledOpenClose))),
			("ConsoleSettings", typeof(SettingsModel).GetProperty(nameof(SettingsModel.Console))),
			("Feature", typeof(SettingsModel).GetProperty(nameof(SettingsModel.Feature))),
			("Eltano", typeof(SettingsModel).GetProperty(nameof(SettingsModel.Eltano))),
			("Anywhere", typeof(SettingsModel).GetProperty(nameof(SettingsModel.Anywhere))),
			("DataRetention", typeof(SettingsModel).GetProperty(nameof(SettingsModel.DataRetention))),
		};

		/// <summary>
		/// Read once from Versions:SoftwareVersion and copied into every SettingsModel that
		/// GetSettingsAsync builds.
		/// </summary>
		private readonly string _softwareVersion;
		/// <summary>
		/// Serialises the writers; reads do not take this lock.
		/// </summary>
		private readonly AsyncLock _writeLock = new AsyncLock();

		/// <summary>
		/// A cache field that is null means not loaded yet. The matching Reload method sets it back
		/// to null, and the next read queries the database again.
		/// </summary>
		private List<Settings> _settings;
		private List<Tanks> _tanks;
		private Dictionary<long, TankRecords> _tankRecords;
		/// <summary>
		/// Counts ReloadTanks calls. A reader notes the count before its query and stores the
		/// result only if the count is unchanged afterwards.
		/// </summary>
		private int _tankReloads;
		private List<Llds> _llds;
		private Dictionary<long, LldAlarms> _lldAlarms;
		private OptionsModel _options;
		/// <summary>
		/// Set after each settings save and cleared only by SettingsApplied; it is shown to callers
		/// as IsApplyNeeded. It lives only in memory, so it starts false.
		/// </summary>
		private bool _applyNeeded;

		public ConfigurationRepository(IServiceScopeFactory scopeFactory, IMapper mapper, IConfiguration config)
			: base(scopeFactory, mapper)
		{
			_softwareVersion = new string(config["Versions:SoftwareVersion"]);
		}

		public async Task<long> NumberOfTanks()
		{
			var settings = await GetSettingsAsync();
			// This is the configured tank count from the Site section, not the number of tank
			// rows.
			return settings.Site.NumberOfTanks;
		}

		public async Task<long> NumberOfLlds()
		{
			var llds = await GetLldsAsync();
			// Counts the leak detector rows that are not deleted.
			return llds.Count;
		}

		#region Settings

		/// <summary>
		/// Deleted rows are excluded. Ordering by Id means that when two rows share a group and
		/// key, the lookup in ReadSection takes the one with the lowest Id.
		/// </summary>
		private async Task<List<Settings>> SettingsRows()
		{
			var rows = _settings;
			if (rows == null)
			{
				rows = await DbContext().Settings.AsNoTracking().Where(s => s.DeletedAt == null).OrderBy(s => s.Id).ToListAsync();
				_settings = rows;
			}
			return rows;
		}

		public async Task<SettingsModel> GetSettingsAsync()
		{
			var rows = await SettingsRows();
			var settings = new SettingsModel();

			foreach (var (group, section) in Sections)
			{
				// Each section object is built only from the rows of its own group, so equal key
				// names in different groups do not clash.
				section.SetValue(settings, ReadSection(section.PropertyType, rows.Where(r => r.Group == group).ToList()));
			}

			// Dipswitches are listed in Sequence order. A missing value gives false, an empty
			// string or 0.
			settings.Dipswitches = rows.Where(r => r.Group == DipswitchesGroup)
				.OrderBy(r => r.Sequence)
				.Select(r => new DipswitchModel
				{
					Enabled = (r.ValueInt ?? 0) != 0,
					Name = r.ValueText ?? "",
					Description = r.Description ?? "",
					Row = r.Sequence ?? 0
				}).ToList();

			// The serial settings of each POS go to the engine as Configuration ("baud,parity,data,stop")
			foreach (var pos in settings.Protocol.PosProtocols)
			{
				// For example, BaudRate 9600, Parity "N", DataBit 8 and StopBit 1 give
				// "9600,N,8,1".
				pos.Configuration = $"{pos.BaudRate},{pos.Parity},{pos.DataBit},{pos.StopBit}";
			}

			settings.IsApplyNeeded = _applyNeeded;
			settings.SofwareVersion = _softwareVersion;
			return settings;
		}

		public async Task<long> SetSettingsAsync(SettingsModel newSettings)
		{
			long changes;
			using (await _writeLock.LockAsync())
			{
				DataContext context = DbContext();
				// This query is tracked, unlike SettingsRows, so the changes that GetRow and
				// WriteSection make to these rows are saved by SaveChangesAsync.
				var rows = await context.Settings.Where(s => s.DeletedAt == null).ToListAsync();

				// Only the sections present in newSettings are stored: the profile copies
				// a section only when the source holds it.
				var stored = new SettingsRepositoryModel();
				Mapper().Map(newSettings, stored);

				// Configuration ("4800,O,7,2") is not written to JSON: its parts are kept in the
				// serial fields of each POS.
				if (stored.Protocol != null)
				{
					foreach (var pos in stored.Protocol.PosProtocols.Where(p => !string.IsNullOrEmpty(p.Configuration)))
					{
						// "4800,O,7,2" gives BaudRate 4800, Parity "O", DataBit 7 and StopBit 2.
						// Fewer than four parts or a non-numeric number throws here, before
						// anything is saved.
						string[] parts = pos.Configuration.Split(',');
						pos.BaudRate = int.Parse(parts[0]);
						pos.Parity = parts[1];
						pos.DataBit = int.Parse(parts[2]);
						pos.StopBit = int.Parse(parts[3]);
					}
				}

				foreach (var (group, section) in Sections)
				{
					// The property is looked up on SettingsRepositoryModel by the section's name,
					// so both models must use the same section property names. A null section
					// leaves its group's rows untouched.
					object value = typeof(SettingsRepositoryModel).GetProperty(section.Name).GetValue(stored);
					if (value != null)
					{
						WriteSection(context, rows, group, value);
					}
				}

				if (stored.Dipswitches != null)
				{
					foreach (var dip in stored.Dipswitches)
					{
						// Dipswitch Row 3 is stored under key "3". A row is created when none
						// exists.
						var row = GetRow(context, rows, DipswitchesGroup, dip.Row.ToString());
						row.Sequence = dip.Row;
						row.ValueInt = dip.Enabled ? 1 : 0;
						row.ValueText = dip.Name;
						row.Description = dip.Description;
					}
				}

				// Returns the number of rows saved. The apply flag is then set and the cache is
				// dropped so that the next read sees the new values.
				changes = await context.SaveChangesAsync();
				_applyNeeded = true;
				ReloadSettings();
			}
			return changes;
		}

		/// <summary>
		/// Builds a SettingsModel with only Anywhere filled: it keeps Enabled and blanks Hub, Scope
		/// and Key. Because only the sections present are stored, other groups keep their rows.
		/// </summary>
		public async Task<long> ResetAnywhereSettings()
		{
			var settings = await GetSettingsAsync();
			var reset = new SettingsModel();
			reset.Anywhere = new AnywhereSettingsModel
			{
				Enabled = settings.Anywhere.Enabled,
				Hub = "",
				Scope = "",
				Key = ""
			};
			return await SetSettingsAsync(reset);
		}

		public void SettingsApplied()
		{
			_applyNeeded = false;
		}

		public void ReloadSettings()
		{
			_settings = null;
		}

		/// <summary>
		/// Writes the current Unix time in seconds into System/RunningConfigurationTimestamp.
		/// Unlike SetSettingsAsync, it does not set the apply flag.
		/// </summary>
		public async Task UpdateRunningTimestamp()
		{
			using (await _writeLock.LockAsync())
			{
				DataContext context = DbContext();
				var rows = await context.Settings.Where(s => s.Group == "System" && s.DeletedAt == null).ToListAsync();
				var row = GetRow(context, rows, "System", nameof(SystemSettingsModel.RunningConfigurationTimestamp));
				row.ValueInt = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
				row.UpdatedAt = DateTime.UtcNow;
				await context.SaveChangesAsync();
				ReloadSettings();
			}
		}

		/// <summary>
		/// Creates the section with its default constructor and matches each writable property to
		/// the row whose Key equals the property name. A property with no row keeps its default,
		/// except that a null string becomes "". A bool is true for any non-zero ValueInt. An int
		/// takes ValueInt cast down from long. Any other type is read as JSON from ValueText, and
		/// empty text keeps the default.
		/// </summary>
		private static object ReadSection(Type type, List<Settings> rows)
		{
			object section = Activator.CreateInstance(type);
			foreach (PropertyInfo property in type.GetProperties().Where(p => p.CanWrite))
			{
				Settings row = rows.FirstOrDefault(r => r.Key == property.Name);
				Type t = property.PropertyType;
				if (row == null)
				{
					if (t == typeof(string) && property.GetValue(section) == null)
						property.SetValue(section, "");
					continue;
				}

				if (t == typeof(string))
				{
					string text = row.ValueText ?? "";
					if (property.Name == PasswordKey && text.Length > 0)
						text = SecurityUtil.PasswordDecryptAes(text);
					property.SetValue(section, text);
				}
				else if (t == typeof(long))
					property.SetValue(section, row.ValueInt ?? 0);
				else if (t == typeof(int))
					property.SetValue(section, (int)(row.ValueInt ?? 0));
				else if (t == typeof(bool))
					property.SetValue(section, (row.ValueInt ?? 0) != 0);
				else if (t == typeof(double))
					property.SetValue(section, row.ValueReal ?? 0);
				else if (!string.IsNullOrEmpty(row.ValueText))
					property.SetValue(section, JsonSerializer.Deserialize(row.ValueText, t));
			}
			return section;
		}

		/// <summary>
		/// Every writable property is written, so storing a section rewrites all of its keys, not
		/// only the changed ones. The unboxing casts expect the property to hold exactly the type
		/// that was checked.
		/// </summary>
		private static void WriteSection(DataContext context, List<Settings> rows, string group, object section)
		{
			foreach (PropertyInfo property in section.GetType().GetProperties().Where(p => p.CanWrite))
			{
				Settings row = GetRow(context, rows, group, property.Name);
				object value = property.GetValue(section);
				Type t = property.PropertyType;

				if (t == typeof(string))
				{
					string text = (string)value ?? "";
					if (property.Name == PasswordKey && text.Length > 0)
						text = SecurityUtil.PasswordEncryptAes(text);
					row.ValueText = text;
				}
				else if (t == typeof(long))
					row.ValueInt = (long)value;
				else if (t == typeof(int))
					row.ValueInt = (int)value;
				else if (t == typeof(bool))
					row.ValueInt = (bool)value ? 1 : 0;
				else if (t == typeof(double))
					row.ValueReal = (double)value;
				else
					row.ValueText = JsonSerializer.Serialize(value, t);
			}
		}

		/// <summary>
		/// Finds the row by group and key. A missing row is added to the context and to rows, so a
		/// later lookup in the same write finds it instead of adding a second row. An existing row
		/// gets a new UpdatedAt.
		/// </summary>
		private static Settings GetRow(DataContext context, List<Settings> rows, string group, string key)
		{
			Settings row = rows.FirstOrDefault(r => r.Group == group && r.Key == key);
			if (row == null)
			{
				row = new Settings
				{
					Sequence = 0,
					Group = group,
					Key = key,
					ValueText = "",
					ValueInt = 0,
					ValueReal = 0,
					Description = ""
				};
				context.Settings.Add(row);
				rows.Add(row);
			}
			else
			{
				row.UpdatedAt = DateTime.UtcNow;
			}
			return row;
		}

		#endregion

		#region Tanks

		public async Task<List<Tanks>> GetDbTanksAsync()
		{
			var tanks = _tanks;
			if (tanks == null)
			{
				// The count is taken before the await, so a ReloadTanks that runs during the query
				// is noticed.
				int reloads = _tankReloads;
				tanks = await DbContext().Tanks
					.Include(t => t.Straptable).ThenInclude(s => s.Details)
					.Include(t => t.Relays)
					.Include(t => t.RecirculationSensors)
					.Where(t => t.DeletedAt == null)
					.OrderBy(t => t.TankNumber)
					.AsNoTracking()
					.ToListAsync();
				// A reload during the read leaves the cache empty, so the next call reads again.
				if (reloads == _tankReloads)
					_tanks = tanks;
			}
			return tanks;
		}

		public async Task<List<TankRepositoryModel>> GetTanksAsync()
		{
			var dbTanks = await GetDbTanksAsync();
			DataContext context = DbContext();
			// Groups and product types are read on every call; only tanks and records are cached.
			var groups = await context.TankGroups.AsNoTracking().Where(g => g.DeletedAt == null).ToListAsync();
			var products = await context.ProductTypes.AsNoTracking().ToListAsync();
			var records = _tankRecords;
			if (records == null)
			{
				int reloads = _tankReloads;
				records = await ReadTankRecords(context, dbTanks);
				if (reloads == _tankReloads)
					_tankRecords = records;
			}

			var tanks = new List<TankRepositoryModel>();
			foreach (var dbTank in dbTanks)
			{
				var tank = Mapper().Map<TankRepositoryModel>(dbTank);
				// The group is matched on GroupNumber and the product on Key. With no match the
				// name is "".
				tank.GroupName = groups.FirstOrDefault(g => g.GroupNumber == dbTank.TankGroup)?.GroupDescription ?? "";
				tank.ProductFamilyName = products.FirstOrDefault(p => p.Key == dbTank.ProductFamily)?.Name ?? "";
				// The group order index is worked out over all the loaded tanks, with tank number
				// and group cast to uint.
				tank.GroupOrderIdx = TankGroupUtil.TankGroupOrderIdx((uint)tank.TankNumber, (uint)tank.TankGroup, dbTanks);

				// A tank with no records, or a record part that is null, keeps whatever the tank
				// mapping gave.
				if (records.TryGetValue(tank.TankNumber, out var record))
				{
					if (record.Alarm != null)
						tank.TankAlarm = Mapper().Map<TankAlarmModel>(record.Alarm);
					if (record.Delivery != null)
						tank.Delivery = Mapper().Map<DeliveryModel>(record.Delivery);
					if (record.Leakage != null)
						tank.Leakage = Mapper().Map<LeakageModel>(record.Leakage);
					if (record.TltLeakage != null)
						tank.TltLeakage = Mapper().Map<LeakageModel>(record.TltLeakage);
					if (record.SldLeakage != null)
						tank.SldLeakageLastReport = Mapper().Map<SldLeakageModel>(record.SldLeakage);
					if (record.Calibration != null)
						tank.Calibration = Mapper().Map<AutocalibrationStatusModel>(record.Calibration);
				}
				tanks.Add(tank);
			}
			return tanks;
		}

		public async Task<TankRepositoryModel> GetTankAsync(long tankNumber)
		{
			var tanks = await GetTanksAsync();
			// Builds the full tank list and returns null when the number is not found.
			return tanks.FirstOrDefault(t => t.TankNumber == tankNumber);
		}

		public void ReloadTanks()
		{
			// The counter is raised before the caches are cleared, so a read in progress does not
			// store its result. The leak detector cache is not cleared, but GetLldsAsync reads
			// tanks on each call.
			_tankReloads++;
			_tanks = null;
			_tankRecords = null;
		}

		/// <summary>
		/// The newest stored records of one tank: alarm, delivery, leak test of any kind, timed
		/// leak test, SLD leak test and calibration (null where the tank has none).
		/// </summary>
		private class TankRecords
		{
			public TankAlarms Alarm;
			public Deliveries Delivery;
			public Leakages Leakage;
			public Leakages TltLeakage;
			public Leakages SldLeakage;
			public Calibrations Calibration;
		}

		/// <summary>
		/// Runs six queries per tank. Each takes the newest row by its time column, with the higher
		/// Id winning a tie. Leakage is the newest of any kind, TltLeakage the newest whose
		/// AutoLeakTestType is not 2, and SldLeakage the newest whose type is 2. A null tank number
		/// is stored under key 0.
		/// </summary>
		private static async Task<Dictionary<long, TankRecords>> ReadTankRecords(DataContext context, List<Tanks> dbTanks)
		{
			var records = new Dictionary<long, TankRecords>();
			foreach (var dbTank in dbTanks)
			{
				long? number = dbTank.TankNumber;
				var leakages = context.Leakages.AsNoTracking().Where(r => r.TankNumber == number).OrderByDescending(r => r.InitialTime).ThenByDescending(r => r.Id);
				records[number ?? 0] = new TankRecords
				{
					Alarm = await context.TankAlarms.AsNoTracking().Where(r => r.TankNumber == number).OrderByDescending(r => r.UpdatedAt).ThenByDescending(r => r.Id).FirstOrDefaultAsync(),
					Delivery = await context.Deliveries.AsNoTracking().Where(r => r.TankNumber == number).OrderByDescending(r => r.InitialTime).ThenByDescending(r => r.Id).FirstOrDefaultAsync(),
					Leakage = await leakages.FirstOrDefaultAsync(),
					TltLeakage = await leakages.Where(r => r.AutoLeakTestType != 2).FirstOrDefaultAsync(),
					SldLeakage = await leakages.Where(r => r.AutoLeakTestType == 2).FirstOrDefaultAsync(),
					Calibration = await context.Calibrations.AsNoTracking().Where(r => r.TankNumber == number).OrderByDescending(r => r.CalculatedOn).ThenByDescending(r => r.Id).FirstOrDefaultAsync()
				};
			}
			return records;
		}

		#endregion

		#region Leak detectors

		public async Task<List<LldRepositoryModel>> GetLldsAsync()
		{
			var dbLlds = _llds;
			if (dbLlds == null)
			{
				// Detectors are cached together with their relays and shutdowns. Alarms are cached
				// separately, and only for detectors that have one.
				dbLlds = await DbContext().Llds
					.Include(l => l.Relays)
					.Include(l => l.LldShutdowns)
					.Where(l => l.DeletedAt == null)
					.OrderBy(l => l.LldNumber)
					.AsNoTracking()
					.ToListAsync();
				_llds = dbLlds;
			}

			var alarms = _lldAlarms;
			if (alarms == null)
			{
				DataContext context = DbContext();
				alarms = new Dictionary<long, LldAlarms>();
				foreach (var dbLld in dbLlds)
				{
					// A null LldNumber is treated as 0, both here and in the lookup below.
					long number = dbLld.LldNumber ?? 0;
					var alarm = await context.LldAlarms.AsNoTracking().Where(r => r.LldNumber == number).OrderByDescending(r => r.UpdatedAt).ThenByDescending(r => r.Id).FirstOrDefaultAsync();
					if (alarm != null)
						alarms[number] = alarm;
				}
				_lldAlarms = alarms;
			}

			// Tanks come from GetTanksAsync on every call, so the tank details follow the tank
			// cache.
			var tanks = await GetTanksAsync();
			var llds = new List<LldRepositoryModel>();
			foreach (var dbLld in dbLlds)
			{
				var lld = Mapper().Map<LldRepositoryModel>(dbLld);
				if (alarms.TryGetValue(dbLld.LldNumber ?? 0, out var lldAlarm))
					lld.LldAlarm = Mapper().Map<LldAlarmModel>(lldAlarm);
				// A detector is linked to its tank by TankNumber. Without a match, it keeps its
				// mapped values.
				var tank = tanks.FirstOrDefault(t => t.TankNumber == dbLld.TankNumber);
				if (tank != null)
				{
					lld.TankDescription = tank.TankDescription;
					lld.ProductFamily = tank.ProductFamily;
					lld.ProductFamilyName = tank.ProductFamilyName;
				}
				llds.Add(lld);
			}
			return llds;
		}

		public async Task<LldRepositoryModel> GetLldAsync(long lldNumber)
		{
			var llds = await GetLldsAsync();
			// Returns null when no detector has this number.
			return llds.FirstOrDefault(l => l.LldNumber == lldNumber);
		}

		public void ReloadLlds()
		{
			_llds = null;
			_lldAlarms = null;
		}

		#endregion

		#region Options

		public async Task<OptionsModel> GetOptionsAsync()
		{
			var options = _options;
			if (options == null)
			{
				DataContext context = DbContext();
				// All option lists come from one table: they are split by Group, ordered by Order,
				// and deleted rows are excluded. Countries come from their own table.
				var rows = await context.Options.AsNoTracking().Where(o => o.DeletedAt == null).OrderBy(o => o.Order).ToListAsync();
				var countries = await context.Countries.AsNoTracking().ToListAsync();

				// Missing ValueInt, Description or ValueReal become 0, "" or 0.
				List<OptionItemModel<long>> Items(IEnumerable<Options> list) =>
					list.Select(o => new OptionItemModel<long> { Code = o.ValueInt ?? 0, Desc = o.Description ?? "", Real = o.ValueReal ?? 0 }).ToList();
				List<OptionItemModel<long>> Group(string group) => Items(rows.Where(o => o.Group == group));
				List<OptionItemModel<EventIdentity>> Events(IEnumerable<Options> list) =>
					list.Select(o => new OptionItemModel<EventIdentity>
					{
						Code = string.IsNullOrEmpty(o.Json) ? new EventIdentity(o.ValueInt ?? 0, 0, 0) : JsonSerializer.Deserialize<EventIdentity>(o.Json),
						Desc = o.Description ?? "",
						Real = o.ValueReal ?? 0
					}).ToList();

				// A "statuses" row with both OnTank and OnSensor set appears in both the tank and
				// the sensor lists.
				var tankEvents = rows.Where(o => o.Group == "statuses" && o.OnTank).ToList();
				var sensorEvents = rows.Where(o => o.Group == "statuses" && o.OnSensor).ToList();
				var lldEvents = rows.Where(o => o.Group == "lldstatuses").ToList();

				options = new OptionsModel
				{
					DateFormats = rows.Where(o => o.Group == "dateformats")
						.Select(o => new OptionItemModel<string> { Code = o.ValueText ?? "", Desc = o.Description ?? "", Real = o.ValueReal ?? 0 }).ToList(),
					DipSwitches = Group("dipswitches"),
					FieldSeparators = Group("fieldseparators"),
					IfsfNodes = Group("ifsfnodes"),
					LeakThresholds = Group("leakthresholds"),
					LevelUnits = Group("levelunits"),
					OptionalCards = Group("optionalcards"),
					Printers = Group("printers"),
					ProbeTypes = Group("probetype"),
					ProductTypes = Group("producttype"),
					Protocols = Group("protocols"),
					TankEvents = Items(tankEvents),
					SensorEvents = Items(sensorEvents),
					LldEvents = Items(lldEvents),
					TankEventsEx = Events(tankEvents),
					SensorEventsEx = Events(sensorEvents),
					LldEventsEx = Events(lldEvents),
					Temperatures = Group("temperatures"),
					TemperatureUnits = Group("temperatureunits"),
					TransferModes = Group("transfermodes"),
					VolumeUnits = Group("volumeunits"),
					Countries = Mapper().Map<List<CountryModel>>(countries)
				};
				_options = options;
			}
			return options;
		}

		public async Task<List<ProductTypes>> GetProductTypesAsync()
		{
			// Not cached: product types are read on each call and ordered by Key.
			return await DbContext().ProductTypes.AsNoTracking().OrderBy(p => p.Key).ToListAsync();
		}

		public void ReloadOptions()
		{
			_options = null;
		}

		#endregion
	}

	#endregion
}
