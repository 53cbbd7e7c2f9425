/*
 * Serial Modbus settings whose defaults give protocol off, unit id 1, 9600 baud, one stop bit and
 * no parity.
 */
namespace Valdelio.Models;

public class ModbusProtocol
{
    public int Type { get; set; } = 0; // 0 -> disabled, 1 ascii, 2 rtu
    public int ModbusId { get; set; } = 1;
    public int BaudRate { get; set; } = 9600;
    public int StopBit { get; set; } = 1;
    public string Parity { get; set; } = "N";
    public int UnitSet { get; set; } = 4;
}
