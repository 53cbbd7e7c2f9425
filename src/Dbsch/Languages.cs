/*
 * Entity for one language entry, with its name, code, an enabled value and an optional password.
 */
namespace Valdelio.Dbsch
{
    public partial class Languages
    {
        public long Id { get; set; }
        /// <summary>
        /// null! only silences the nullable warning, so Language and Code hold null until they are
        /// assigned.
        /// </summary>
        public string Language { get; set; } = null!;
        public string Code { get; set; } = null!;
        /// <summary>
        /// A long rather than a bool, so it can hold values other than 0 and 1.
        /// </summary>
        public long Enabled { get; set; }
        public string? Password { get; set; }
    }
}
