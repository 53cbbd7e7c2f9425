/*
 * Settings holder with one optional Secret string, null when unset.
 */
namespace Valdelio.Helpers
{
    public class AppSettings
    {
        public string? Secret { get; set; }
    }
}
