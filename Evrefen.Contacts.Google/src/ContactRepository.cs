/*
 * Reads the authenticated user's Google contacts through the People API and returns them as
 * app-level full persons, lightweight previews, a single person, or a photo stream. Each public
 * operation first asks the injected authentication factory for a credential. When none comes back,
 * it returns an empty list or null instead of calling the API. Otherwise it builds a request whose
 * field mask comes from one of three field lists, so previews and photos fetch only what they
 * need. Full records pass through the person converter. Calls share no mutable state beyond the
 * configuration fields set in the constructor.
 */
using Google.Apis.Auth.OAuth2;
using Google.Apis.PeopleService.v1;
using Google.Apis.Services;
using Evrefen.App;
using Evrefen.Net.GoogleOauth2;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Evrefen.Contacts.Google
{
    public sealed class ContactRepository : IContactReadRepository
    {
        private readonly IAuthenticationProviderFactory _factory;
        private readonly string _clientId;
        private readonly string _secret;
        private readonly string _applicationName;
        private readonly IConverter<global::Google.Apis.PeopleService.v1.Data.Person, Person> _converter;
        /// <summary>
        /// Requested on every authentication, so the credential only ever grants read access to
        /// contacts.
        /// </summary>
        private readonly string[] _scopes = new[] { PeopleServiceService.Scope.ContactsReadonly };
        /// <summary>
        /// Preview mask: only the fields GetPreviewAsync reads, which keeps listing every
        /// connection cheaper than a full fetch.
        /// </summary>
        private readonly string[] _previewPersonFields = new[] { "person.names", "person.phoneNumbers", "person.emailAddresses" };
        private readonly string[] _normalPersonFields = new[] { "person.names", "person.phoneNumbers", "person.emailAddresses", "person.addresses", "person.genders", "person.birthdays", "person.organizations", "person.nicknames", "person.urls", "person.sipAddresses", "person.locations", "person.locales", "person.clientData" };
        /// <summary>
        /// Used alone by GetContactPhotoAsync, so photo lookups skip all other person data.
        /// </summary>
        private readonly string[] _photoPersonFields = new[] { "person.photos", "person.coverPhotos" };

        public ContactRepository(IAuthenticationProviderFactory factory, string clientId, string secret, string applicationName)
        {
            _factory = factory;
            _clientId = clientId;
            _secret = secret;
            _applicationName = applicationName;
            // The converter is built here rather than injected, so every instance maps contacts
            // the same way.
            _converter = new Converters.PersonConverter();
        }

        async Task<IReadOnlyCollection<Person>> IContactReadRepository.GetAsync(CancellationToken token)
        {
            List<Person> result = new List<Person>();
            UserCredential? credentials = await GetAuthenticatedClientAsync(token);

            if (credentials is null)
            {
                // No credential means no API call, and the caller receives an empty collection
                // instead of an exception.
                return result;
            }

            var contacts = await GetContactsAsync(credentials, _normalPersonFields, token);

            // GetPersons is lazy, so each contact is converted only here, while AddRange
            // enumerates it.
            result.AddRange(GetPersons(contacts));

            return result;
        }

        async Task<IReadOnlyCollection<PersonContactPreview>> IContactReadRepository.GetPreviewAsync(CancellationToken token)
        {
            List<PersonContactPreview> result = new List<PersonContactPreview>();
            UserCredential? credentials = await GetAuthenticatedClientAsync(token);

            if (credentials is null)
            {
                return result;
            }

            var contacts = await GetContactsAsync(credentials, _previewPersonFields, token);
            // Null entries are dropped here, whereas the full path in GetPersons passes them on to
            // the converter.
            var persons = contacts.Where(c => c is not null);

            foreach (var person in persons)
            {
                var name = person.Names?.FirstOrDefault();
                // Picks the first address with a value after sorting by type, where null types
                // sort first. For example, with types "work" and "home", the "home" entry wins.
                var email = person.EmailAddresses?.Where(e => e?.Value is not null).OrderBy(e => e.Type)?.FirstOrDefault();
                // A "Mobile" number wins regardless of case, then the rest sort by type. For
                // example, with "home" and "MOBILE", the MOBILE value becomes PrimaryPhone.
                var phone = person.PhoneNumbers?.Where(e => e?.Value is not null).OrderByDescending(e => string.Equals(e.Type, "Mobile", StringComparison.InvariantCultureIgnoreCase)).ThenBy(e => e.Type).FirstOrDefault();

                result.Add(new PersonContactPreview
                {
                    Id = person.ResourceName,
                    FirstName = name?.GivenName,
                    LastName = name?.FamilyName,
                    PrimaryEmail = email?.Value,
                    PrimaryPhone = phone?.Value
                });
            }

            return result;
        }

        async Task<Person?> IContactReadRepository.GetAsync(string id, CancellationToken token)
        {
            List<Person> result = new List<Person>();
            UserCredential? credentials = await GetAuthenticatedClientAsync(token);

            if (credentials is null)
            {
                return null;
            }

            // Fetches the same field mask as the full list, so a single person matches what
            // GetAsync returns for the whole list.
            var contact = await GetContactAsync(credentials, id, _normalPersonFields, token);

            result.Add(_converter.Convert(contact));

            return result.FirstOrDefault();
        }

        async Task<Stream?> IContactReadRepository.GetContactPhotoAsync(string id, CancellationToken token)
        {
            UserCredential? credentials = await GetAuthenticatedClientAsync(token);

            if (credentials is null)
            {
                return null;
            }

            var contact = await GetContactAsync(credentials, id, _photoPersonFields, token);
            var coverPhoto = contact.CoverPhotos?.FirstOrDefault();
            var photo = contact.Photos?.FirstOrDefault();

            if (photo is null && coverPhoto is null)
            {
                return null;
            }

            // The client is disposed when the method returns, after the bytes are fully read into
            // memory.
            using var client = new HttpClient();
            var data = await client.GetByteArrayAsync(photo?.Url ?? coverPhoto?.Url);

            if (data is null)
            {
                return null;
            }

            // The stream wraps the downloaded bytes, and the caller owns and disposes it.
            return new MemoryStream(data);
        }

        private async Task<IList<global::Google.Apis.PeopleService.v1.Data.Person>> GetContactsAsync(UserCredential credentials, string[] includeFields, CancellationToken token)
        {
            // A new service is built per call around the given credential, so requests always use
            // the credential just obtained.
            var service = new PeopleServiceService(new BaseClientService.Initializer
            {
                ApplicationName = _applicationName,
                HttpClientInitializer = credentials
            });

            // "people/me" lists the connections of the authenticated user. Every page the service
            // returns is read by following the page token.
            var request = service.People.Connections.List("people/me");
            request.RequestMaskIncludeField = string.Join(",", includeFields);
            // Results arrive ordered by first name, and the paging loop below keeps that order by
            // appending pages in sequence.
            request.SortOrder = global::Google.Apis.PeopleService.v1.PeopleResource.ConnectionsResource.ListRequest.SortOrderEnum.FIRSTNAMEASCENDING;

            // A missing response or connection list adds nothing, so callers get at least an empty
            // list and can enumerate without null checks.
            var result = new List<global::Google.Apis.PeopleService.v1.Data.Person>();
            string? pageToken = null;

            do
            {
                // The first pass sends a null token to get page one. Each later pass sends the
                // token from the previous response, and the loop ends once a response has no
                // token.
                request.PageToken = pageToken;
                var response = await request.ExecuteAsync(token);

                if (response?.Connections is not null)
                {
                    result.AddRange(response.Connections);
                }

                pageToken = response?.NextPageToken;
            }
            while (!string.IsNullOrEmpty(pageToken));

            return result;
        }

        private async Task<global::Google.Apis.PeopleService.v1.Data.Person> GetContactAsync(UserCredential credentials, string id, string[] includeFields, CancellationToken token)
        {
            var service = new PeopleServiceService(new BaseClientService.Initializer
            {
                ApplicationName = _applicationName,
                HttpClientInitializer = credentials
            });

            var request = service.People.Get(id);
            request.RequestMaskIncludeField = string.Join(",", includeFields);

            // The id is sent unchanged, so it has to be a resource name such as the preview Id.
            return await request.ExecuteAsync(token);
        }

        private async Task<UserCredential?> GetAuthenticatedClientAsync(CancellationToken token)
        {
            // A provider is created on every call, so each public operation authenticates afresh
            // with the configured client id, secret and scope.
            var factory = await _factory.CreateAsync(_clientId, _secret, _scopes);

            // A null credential here is what makes every public method return an empty or null
            // result.
            return await factory.AuthenticateRequestAsync(token);
        }

        private IEnumerable<Person> GetPersons(IEnumerable<global::Google.Apis.PeopleService.v1.Data.Person> contacts)
        {
            foreach (var contact in contacts)
            {
                yield return _converter.Convert(contact);
            }
        }
    }
}
