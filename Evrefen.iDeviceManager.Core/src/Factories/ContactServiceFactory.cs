using Evrefen.Contacts;

namespace Evrefen.iDeviceManager.Factories
{
    /// <summary>
    /// Contact service types in the order the container hands the sources in: 0 Microsoft 365, 1 Outlook,
    /// 2 Google, 3 CSV file.
    /// </summary>
    public sealed class ContactServiceFactory : IContactServiceFactory
    {
        private readonly IContactReadRepository[] _repositories;

        public ContactServiceFactory(IContactReadRepository ms365, IContactReadRepository outlook, IContactReadRepository google, IContactReadRepository csv)
        {
            _repositories = new[] { ms365, outlook, google, csv };
        }

        public IContactReadRepository Create(byte contactServiceType)
        {
            return _repositories[contactServiceType];
        }
    }
}
