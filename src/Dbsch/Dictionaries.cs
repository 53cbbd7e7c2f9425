/*
 * Holds one text entry in 24 language slots, Lang0 to Lang23, which are reached by a numeric
 * index. GetLang reads a slot and SetLang writes one, and both fall back to Lang0 for any index
 * outside 0 to 23. SetAll writes one text into every slot at once. Nothing is validated or copied,
 * so slots keep whatever string or null they were given.
 */
using System;

namespace Valdelio.Dbsch
{
    public partial class Dictionaries
    {
        public long Id { get; set; }
        public long Type { get; set; }
        public string? Lang0 { get; set; }
        public string? Lang1 { get; set; }
        public string? Lang2 { get; set; }
        public string? Lang3 { get; set; }
        public string? Lang4 { get; set; }
        public string? Lang5 { get; set; }
        public string? Lang6 { get; set; }
        public string? Lang7 { get; set; }
        public string? Lang8 { get; set; }
        public string? Lang9 { get; set; }
        public string? Lang10 { get; set; }
        public string? Lang11 { get; set; }
        public string? Lang12 { get; set; }
        public string? Lang13 { get; set; }
        public string? Lang14 { get; set; }
        public string? Lang15 { get; set; }
        public string? Lang16 { get; set; }
        public string? Lang17 { get; set; }
        public string? Lang18 { get; set; }
        public string? Lang19 { get; set; }
        public string? Lang20 { get; set; }
        public string? Lang21 { get; set; }
        public string? Lang22 { get; set; }
        public string? Lang23 { get; set; }

        /// <summary>
        /// Returns the slot for ids 0 to 23 and Lang0 for every other value, including negatives.
        /// For example, GetLang(24) and GetLang(-1) both return Lang0. An unset slot returns null.
        /// </summary>
        public string? GetLang(long id)
        {
            // The discard arm makes the switch total, so no id ever throws.
            return (id) switch {
                 0 => Lang0,
                 1 => Lang1,
                 2 => Lang2,
                 3 => Lang3,
                 4 => Lang4,
                 5 => Lang5,
                 6 => Lang6,
                 7 => Lang7,
                 8 => Lang8,
                 9 => Lang9,
                10 => Lang10,
                11 => Lang11,
                12 => Lang12,
                13 => Lang13,
                14 => Lang14,
                15 => Lang15,
                16 => Lang16,
                17 => Lang17,
                18 => Lang18,
                19 => Lang19,
                20 => Lang20,
                21 => Lang21,
                22 => Lang22,
                23 => Lang23,
                _ => Lang0
            };
        }

        /// <summary>
        /// All 24 properties end up pointing at the same string. A later SetLang changes only the
        /// slot it targets.
        /// </summary>
        public void SetAll(string text)
        {
            Lang0 = text;
            Lang1 = text;
            Lang2 = text;
            Lang3 = text;
            Lang4 = text;
            Lang5 = text;
            Lang6 = text;
            Lang7 = text;
            Lang8 = text;
            Lang9 = text;
            Lang10 = text;
            Lang11 = text;
            Lang12 = text;
            Lang13 = text;
            Lang14 = text;
            Lang15 = text;
            Lang16 = text;
            Lang17 = text;
            Lang18 = text;
            Lang19 = text;
            Lang20 = text;
            Lang21 = text;
            Lang22 = text;
            Lang23 = text;
        }

        /// <summary>
        /// Uses the same index mapping as GetLang, so a value written with an id always reads back
        /// with that id. For example, SetLang(30, "x") overwrites Lang0, and afterwards GetLang(30)
        /// and GetLang(0) both return "x".
        /// </summary>
        public void SetLang(long id, string text)
        {
            switch (id) {
                case 0: Lang0 = text; break;
                case 1: Lang1 = text; break;
                case 2: Lang2 = text; break;
                case 3: Lang3 = text; break;
                case 4: Lang4 = text; break;
                case 5: Lang5 = text; break;
                case 6: Lang6 = text; break;
                case 7: Lang7 = text; break;
                case 8: Lang8 = text; break;
                case 9: Lang9 = text; break;
                case 10: Lang10 = text; break;
                case 11: Lang11 = text; break;
                case 12: Lang12 = text; break;
                case 13: Lang13 = text; break;
                case 14: Lang14 = text; break;
                case 15: Lang15 = text; break;
                case 16: Lang16 = text; break;
                case 17: Lang17 = text; break;
                case 18: Lang18 = text; break;
                case 19: Lang19 = text; break;
                case 20: Lang20 = text; break;
                case 21: Lang21 = text; break;
                case 22: Lang22 = text; break;
                case 23: Lang23 = text; break;
                // An out-of-range id replaces Lang0 silently instead of failing.
                default: Lang0 = text; break;        
            }
        }
    }
}
