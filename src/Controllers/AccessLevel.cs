namespace Valdelio.Controllers
{
    /// <summary>
    /// User role numbers as the migrations seed them (AddUserRoles): the vendor level is the
    /// Superadmin role.
    /// </summary>
    public enum AccessLevel
    {
        Vendor = 4
    }
}
