
/*
 * Converts numeric values between units of measure whose enum codes pack a category in the high
 * nibble and a 1-based unit index in the low nibble. UnitOfMeasure looks up, in UnitSetTable, the
 * unit a unit set uses for a measure. UnitConversion handles temperature and density with offset
 * formulas, and the other categories by multiplying with a factor from a per-category table.
 * Unsupported pairs are logged and return the input unchanged.
 */
namespace Valdelio.Helpers;

public class UnitConversionHelper
{
    private const double FAHRENHEIT_FACTOR = 1.8;
    private const double CENTIGRADE_FACTOR = 5.0 / 9.0;
    private const double FAHRENHEIT_SHIFT = 32.0;
    private const double KELVIN_SHIFT = 273.15;

    private const int TYPE_MASK = 0xF0;
    private const int TEMPERATURE_TYPE = 0x10;
    private const int DENSITY_TYPE = 0x60;

    /// <summary>
    /// Each table is indexed [from index - 1, to index - 1] by the low nibbles, and the entry is
    /// the factor to multiply by. For example, row 3, column 1 here is 25.4, and row 2, column 0 of
    /// the time table is 3600.
    /// </summary>
    private static double[,] UnitTableLength = {    {	1.0,		10.0,		0.01,		0.393700787401575 }, // UNIT_MILLIMETER
                                                    {   0.1,		1.0,		0.001,		0.0393700787401575 }, // UNIT_CENTIMETER
                                                    {   100.0,	    1000.0,		1.0,		39.3700787401575 }, // UNIT_METER
                                                    {   2.54,		25.4,		0.0254,		1.0 }	// UNIT_INCH
    };

    private static double[,] UnitTableVolume = {
        { 1.0, 1000.0			,0.001,		0.264172052358148,		0.21996924829909 },				// UNIT_LITER
        { 0.001, 1.0           	, 0.000001,		0.000264172052358148,	0.00021996924829909 },			// UNIT_CUBIC_METER
        { 1000.0, 1000000.0, 1.0,		264.172052358148,		219.96924829909 },				            // UNIT_CUBIC_MILLIMETER
        { 3.785411784			,3785.411784,		
        0.003785411784,	    1.0,	0.832674184628989 },			    // UNIT_GALLON
        {   4.54609,	4546.09,	0.00454609		,1.2009499255		,1.0 }			            // UNIT_IMP_GALLON
    };

    private static double[,] UnitTableMass = {	{	1.0, 2.20462262184878		},
                                                {	0.45359237	, 1.0			}
    };

    private static double[,] UnitTableTime = {	{	1.0							, 0.0166666666666667		, 0.000277777777777778		, 0.0000115740740740741 },
                                                {	60.0						, 1.0						, 0.0166666666666667			, 0.000694444444444445 },
                                                {	3600.0						, 60.0						, 1.0							, 0.0416666666666667 },
                                                {	86400.0						, 1440.0					, 24.0							, 1.0 }
    };

    /// <summary>
    /// Rows follow the unit set number minus one. Columns follow the measure type in steps of 0x10,
    /// starting at the temperature code.
    /// </summary>
    private static eUnitType[,] UnitSetTable = {
        { eUnitType.CENTIGRADE,     eUnitType.CENTIMETER,	    eUnitType.LITER,		eUnitType.KILOGRAM,	    eUnitType.SECOND,	eUnitType.KG_BY_M3 },
        { eUnitType.FAHRENHEIT,	    eUnitType.INCH,		        eUnitType.GALLON,	eUnitType.POUND,    	eUnitType.SECOND,	eUnitType.API },
        { eUnitType.FAHRENHEIT,	    eUnitType.INCH,		        eUnitType.IMPERIAL_GALLON,  eUnitType.POUND,    	eUnitType.SECOND,   eUnitType.API },
        { eUnitType.CENTIGRADE,		eUnitType.MILLIMETER,	    eUnitType.LITER,		eUnitType.KILOGRAM,	    eUnitType.SECOND,	eUnitType.KG_BY_M3 }

    };


    public static eUnitType UnitOfMeasure(eMeasureType Type, eUnitSet UnitSet)
    {
        // A measure type code of 0x30 gives (0x30 - 0x10) >> 4 = 2, the third column, and unit set
        // 1 gives row 0.
        return UnitSetTable[(int)UnitSet - 1, ((int)Type - TEMPERATURE_TYPE) >> 4];
    }

    public static double UnitConversion(double Value, eUnitType From, eUnitType To)
    {
        // Equal units and NaN pass through before any category check.
        if (From == To) return Value;
        if (double.IsNaN(Value)) return Value;

        // From type 0x1 - Temperature degrees
        // To type 0x1 - Temperature degrees
        if (((int)From & TYPE_MASK) == TEMPERATURE_TYPE)
        {
            // Kelvin goes through centigrade: the input is shifted down, the centigrade/Fahrenheit
            // formula is applied, and the result is shifted back up when Kelvin is the target. For
            // example, 300 K to Fahrenheit gives 26.85 C, then 26.85 × 1.8 + 32 = 80.33.
            bool temperature = false;

            if (From == eUnitType.KELVIN)
            {
                From = eUnitType.CENTIGRADE;
                Value -= KELVIN_SHIFT;
            }
            if (To == eUnitType.KELVIN)
            {
                To = eUnitType.CENTIGRADE;
                temperature = true;
            }

            if (From == eUnitType.CENTIGRADE && To == eUnitType.FAHRENHEIT)
                Value = Value * FAHRENHEIT_FACTOR + FAHRENHEIT_SHIFT;
            else if (From == eUnitType.FAHRENHEIT && To == eUnitType.CENTIGRADE)
                Value = (Value - FAHRENHEIT_SHIFT) * CENTIGRADE_FACTOR;

            if (temperature)
                Value += KELVIN_SHIFT;

            return Value;
        }
        else if (((int)From & TYPE_MASK) == DENSITY_TYPE && ((int)To & TYPE_MASK) == DENSITY_TYPE)
        {
            // API and kg/m3
            if (From == eUnitType.KG_BY_M3 && To == eUnitType.API)
                Value = (141360.198 / Value) - 131.5;
            else if (From == eUnitType.API && To == eUnitType.KG_BY_M3)
                Value = 141360.198 / (Value + 131.5);

            // API and kg/m3 are linked by 141360.198 / (API + 131.5) and its inverse; API 10 gives
            // 141360.198 / 141.5, about 999.0 kg/m3. Any other density pair returns unchanged.
            return Value;
        }
        // From and To within same MeasureType
        else if (((int)From & TYPE_MASK) == ((int)To & TYPE_MASK))
        {
            // The category taken from From selects the table, and the low nibbles minus one pick
            // the row and column.
            switch ((eMeasureType)((int)From & TYPE_MASK))
            {
                case eMeasureType.UNIT_LENGTH:
                    return Value * UnitTableLength[((int)From & 0x0f) - 1, ((int)To & 0x0f) - 1];
                case eMeasureType.UNIT_VOLUME:
                    return Value * UnitTableVolume[((int)From & 0x0f) - 1, ((int)To & 0x0f) - 1];
                case eMeasureType.UNIT_MASS:
                    return Value * UnitTableMass[((int)From & 0x0f) - 1, ((int)To & 0x0f) - 1];
                case eMeasureType.UNIT_TIME:
                    return Value * UnitTableTime[((int)From & 0x0f) - 1, ((int)To & 0x0f) - 1];
                default:
                    break;
            }
        }

        // Any pair not handled above, such as units from different non-temperature categories, is
        // logged with both codes in hex, and the value comes back unconverted.
        Logger.Log(LogModule.DEBUG, Logger.Level.Info, "Error converting units from x" + From.ToString("X") + " to x" + To.ToString("X"));
        return Value;
    }
}
