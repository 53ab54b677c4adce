/*
 * Reports whether a contact source is installed on this machine.
 */
namespace Evrefen.Contacts
{
    public interface IContactSourceAvailability
    {
        bool IsInstalled();
    }
}
