using Evrefen.Contacts;

namespace Evrefen.iDeviceManager.Factories
{
    /// <summary>
    /// The contact source for a contact service type (ContactsPageSettings.LastContactServiceType,
    /// PersonContactPreviewModel.ContactServiceType).
    /// </summary>
    public interface IContactServiceFactory
    {
        IContactReadRepository Create(byte contactServiceType);
    }
}
