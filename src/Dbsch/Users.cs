namespace Valdelio.Dbsch;

/// <summary>
/// Unlike the other records, this has no JsonIgnore attributes, so every field, including Password
/// and Token, is serialized.
/// </summary>
public class Users
{
    public long Id { get; set; }

    public string Username { get; set; }

    public string Password { get; set; }

    public bool IsAdmin { get; set; }

    public bool IsSuperAdmin { get; set; }

    public long Role { get; set; }

    public string Token { get; set; }

    /// <summary>
    /// Values of Role, as the migrations seed them (AddUserRoles: Technician 2, Admin 3).
    /// </summary>
    public enum UserRole
    {
        Installer = 2,
        Admin = 3,
    }
}
