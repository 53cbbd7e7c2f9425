using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Security.Claims;
using System.Text;
using Valdelio.Dbsch;
using Microsoft.IdentityModel.Tokens;

namespace Valdelio.Services
{
    /// <summary>
    /// Users of the console. Passwords are stored encrypted with SecurityUtil.PasswordEncryptAes;
    /// a login token is signed with the key Startup validates (SecurityUtil.getJwtToken).
    /// </summary>
    public class UserService : IUserService
    {
        private readonly DataContext _dbcontext;

        public UserService(DataContext context)
        {
            _dbcontext = context;
        }

        public Users Authenticate(string username, string password)
        {
            var user = _dbcontext.Users.FirstOrDefault(x => x.Username == username);
            if (user == null)
            {
                return null;
            }

            // Same check as change_password: the stored value carries its IV, so encrypting the
            // given password with it must give the stored value back.
            if (SecurityUtil.PasswordEncryptAes(password, user.Password) != user.Password)
            {
                return null;
            }

            var key = Encoding.ASCII.GetBytes(SecurityUtil.getJwtToken());
            var tokenHandler = new JwtSecurityTokenHandler();
            var tokenDescriptor = new SecurityTokenDescriptor
            {
                Subject = new ClaimsIdentity(new Claim[]
                {
                    new Claim("id", user.Id.ToString()),
                    new Claim(ClaimTypes.Role, user.Role.ToString())
                }),
                SigningCredentials = new SigningCredentials(new SymmetricSecurityKey(key), SecurityAlgorithms.HmacSha256Signature)
            };
            user.Token = tokenHandler.WriteToken(tokenHandler.CreateToken(tokenDescriptor));

            return user;
        }

        public IEnumerable<Users> GetAll()
        {
            return _dbcontext.Users.ToList();
        }

        public Users GetUser(int userId)
        {
            return _dbcontext.Users.SingleOrDefault(x => x.Id == userId);
        }

        public void EncryptUserPasswords()
        {
            var users = _dbcontext.Users.ToList();
            int count = 0;
            foreach (var user in users)
            {
                if (string.IsNullOrEmpty(user.Password) || IsEncrypted(user.Password))
                {
                    continue;
                }
                user.Password = SecurityUtil.PasswordEncryptAes(user.Password);
                count++;
            }

            if (count > 0)
            {
                _dbcontext.SaveChanges();
                Logger.Log(Logger.MIdHelpers, Logger.Level.Info, $" User pwd database encrypted ({count})");
            }
        }

        /// <summary>
        /// PasswordEncryptAes gives upper-case hex: a 16-byte IV followed by whole 16-byte blocks.
        /// </summary>
        private static bool IsEncrypted(string password)
        {
            return password.Length >= 64 && password.Length % 32 == 0 &&
                   password.All(c => (c >= '0' && c <= '9') || (c >= 'A' && c <= 'F'));
        }
    }
}
