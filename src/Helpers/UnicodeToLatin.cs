using System.Globalization;
using System.Text;

namespace Valdelio.Helpers
{
    /// <summary>
    /// Turns accented letters into their plain Latin letters (e.g. "Čerpací" gives "Cerpaci") for printers and POS.
    /// </summary>
    public class UnicodeToLatin
    {
        public string RemoveDiacritics(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            var sb = new StringBuilder(text.Length);
            foreach (char c in text.Normalize(NormalizationForm.FormD))
            {
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                {
                    sb.Append(c);
                }
            }
            return sb.ToString().Normalize(NormalizationForm.FormC);
        }
    }
}
