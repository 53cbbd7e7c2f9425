/*
 * POS serial link settings that default to type 2, 9600 baud, 8 data bits, one stop bit, no parity
 * and unit set 4.
 */
using System.Text.Json.Serialization;

namespace Valdelio.Models;

/// <summary>
///     LM800 POS protocol
/// </summary>
public class PosProtocol
{
    public int Type { get; set; } = 2;
    public int BaudRate { get; set; } = 9600;
    public int DataBit { get; set; } = 8;
    public int StopBit { get; set; } = 1;
    public string Parity { get; set; } = "N";
    public int Pos { get; set; } = 0;
    public int Port { get; set; } = 0;
    public int Protocol { get; set; } = 0;
    public int Acr { get; set; } = 0;
    public int UnitSet { get; set; } = 4;
    public string SecurityCode { get; set; } = "";
    /// <summary>
    /// Configuration is left out of JSON, so it is never serialized, and it starts empty.
    /// </summary>
    [JsonIgnore]
    public string Configuration { get; set; } = "";
}
