/*
 * Reports whether Outlook is installed by checking that its COM ProgID resolves to a registered
 * type.
 */
namespace Evrefen.Contacts.Olk
{
    public sealed class Availability : IContactSourceAvailability
    {
        bool IContactSourceAvailability.IsInstalled()
        {
            return System.Type.GetTypeFromProgID(progID: "Outlook.Application") != null;
        }
    }
}
