/*
 * Holds plain data for a timezone choice, with its time, options and current value, and for a
 * user's id, name, role and token.
 */
using System.Collections.Generic;

namespace Valdelio.Models
{
    public class TimezoneModel
    {
        public string Time { get; set; }
        public List<string> Options { get; set; } = new List<string>();
        public string Current { get; set; }
    }

    public class UserModel
    {
        public long Id { get; set; }
        public string Username { get; set; }
        public long Role { get; set; }
        public string Token { get; set; }
    }
}
