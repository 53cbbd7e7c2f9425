/*
 * Lookup record pairing a country code with its description by id.
 */
using System.Text.Json.Serialization;

namespace Valdelio.Dbsch;
public class Countries
{
    public long Id { get; set; }

    public string CountryCode { get; set; }

    public string CountryDesc { get; set; }

}
