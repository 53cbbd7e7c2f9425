namespace Valdelio.Helpers;

public enum eMeasureType
{
	/// <summary>
	/// Multiples of 16 leave the low four bits free for the eUnitSet value in eUnitType.
	/// </summary>
	UNIT_TEMPERATURE    = 16,  //	0x10
	UNIT_LENGTH         = 32,  //	0x20
	UNIT_VOLUME         = 48,  //	0x30
	UNIT_MASS           = 64,  //	0x40
	UNIT_TIME           = 80,  //	0x50
	UNIT_DENSITY        = 96   //	0x60
}
