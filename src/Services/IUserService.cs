/*
 * Declares authentication by username and password, user listing and lookup, and password
 * encryption.
 */
using System.Collections.Generic;
using Valdelio.Dbsch;

namespace Valdelio.Services
{
    public interface IUserService
    {
	    Users Authenticate(string username, string password);
	    IEnumerable<Users> GetAll();
	    Users GetUser(int userId);
	    void EncryptUserPasswords();
    }
}
