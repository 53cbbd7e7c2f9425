/*
 * Carries the username and password a login request must supply; both are marked required for
 * validation.
 */
using System.ComponentModel.DataAnnotations;

namespace Valdelio.Models
{
    public class AuthenticateModel
    {
        [Required]
        public string Username { get; set; }

        [Required]
        public string Password { get; set; }
    }
}
