/*
 * One notification entry, with a flag for each delivery method (e-mail, print, SMS) and its
 * contacts.
 */
namespace Valdelio.Models;

/// <summary>
///     Notification property
/// </summary>
public class NotificationModel
{
    public long Id { get; set; }
    public long Key { get; set; }
    public string Name { get; set; }
    public bool Email { get; set; }
    public bool Print { get; set; }
    public bool Sms { get; set; }
    /// <summary>
    /// Contacts has no initializer, so it is null until assigned.
    /// </summary>
    public List<ContactModel> Contacts { get; set; }
}
