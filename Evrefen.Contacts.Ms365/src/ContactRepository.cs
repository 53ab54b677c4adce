/*
 * Reads the signed-in user's contacts from Microsoft Graph and returns them as full Person
 * objects, lightweight previews, a single Person found by id, or a photo stream. Every public
 * method first builds a fresh GraphServiceClient through the authentication provider factory,
 * using the fixed app id and scopes. The list reads then follow NextPageRequest through
 * me/contacts until it is null. Full contacts go through the shared PersonConverter, while
 * previews are built inline from a reduced field set. Read failures are traced and rethrown as
 * UnauthorizedAccessException, and photo failures are traced and yield null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Graph;
using Evrefen.App;
using Evrefen.Contacts.Ms365.Converter;
using Evrefen.Net.MsGraph;
using Trace = System.Diagnostics.Trace;

namespace Evrefen.Contacts.Ms365
{
    public sealed class ContactRepository : IContactReadRepository
    {
        /// <inheritdoc />
        public ContactRepository(IAuthenticationProviderFactory factory, string appId)
        {
            _factory   = factory;
            _appId     = appId;
            // One converter instance is held for the repository's lifetime and reused for every
            // contact on every page.
            _converter = new PersonConverter();
        }

        /// <inheritdoc />
        async Task<IReadOnlyCollection<Person>> IContactReadRepository.GetAsync(CancellationToken token)
        {
            try
            {
                var client   = await GetAuthenticatedClientAsync();

                var contacts = await client.Me.Contacts.Request().GetAsync(token).ConfigureAwait(
                    false);

                var result = new List<Person>();
                // The first page is converted before the loop, and each later page replaces
                // contacts, so the loop ends when a page reports no NextPageRequest.
                GetPersons(contacts.CurrentPage, ref result);

                while (contacts.NextPageRequest != null)
                {
                    contacts = await contacts.NextPageRequest.GetAsync(token);

                    GetPersons(contacts.CurrentPage, ref result);
                }

                return result;
            }
            catch (Exception ex)
            {
                // Any failure, whether from authentication, the network or conversion, is traced
                // and surfaced as UnauthorizedAccessException with the original as the inner
                // exception, so callers handle one exception type.
                Trace.TraceError(ex.Message);
                throw new UnauthorizedAccessException("Can not read contacts.", ex);
            }
        }

        /// <inheritdoc />
        async Task<IReadOnlyCollection<PersonContactPreview>> IContactReadRepository.GetPreviewAsync(CancellationToken token)
        {
            try
            {
                var client   = await GetAuthenticatedClientAsync();

                // Select asks Graph to return only the listed fields, so each page carries less
                // data than the full contact read.
                var contacts = await client.Me.Contacts.Request().Select(u => new
                                                                               {
                                                                                   u.GivenName,
                                                                                   u.Surname,
                                                                                   u.EmailAddresses,
                                                                                   u.MobilePhone,
                                                                                   u.HomePhones
                                                                               }).GetAsync(token).ConfigureAwait(
                    false);

                var result = new List<PersonContactPreview>();
                result.AddRange(
                    GetPersonPreview(contacts.CurrentPage));

                while (contacts.NextPageRequest != null)
                {
                    contacts = await contacts.NextPageRequest.GetAsync(token);

                    result.AddRange(
                        GetPersonPreview(contacts.CurrentPage));
                }

                return result;
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.Message);
                throw new UnauthorizedAccessException("Can not read contacts.", ex);
            }
        }

        /// <inheritdoc />
        async Task<Person> IContactReadRepository.GetAsync(string id, CancellationToken token)
        {
            try
            {
                var client   = await GetAuthenticatedClientAsync();

                var contacts = await client.Me.Contacts.Request().GetAsync(token).ConfigureAwait(
                    false);

                // Walks page by page and returns the first match whose conversion is non-null. Ids
                // are compared with ordinal, case-sensitive equality. Reaching the last page
                // without a match breaks out and falls through to return null.
                while (contacts != null)
                {
                    foreach (var contact in contacts.CurrentPage.Where(c => c.Id == id))
                    {
                        var result = _converter.Convert(contact);

                        if (result != null)
                        {
                            return result;
                        }
                    }

                    if (contacts.NextPageRequest == null)
                    {
                        break;
                    }

                    contacts = await contacts.NextPageRequest.GetAsync(token);
                }
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.Message);
                throw new UnauthorizedAccessException("Can not read contact.", ex);
            }

            return null;
        }

        /// <inheritdoc />
        async Task<Stream> IContactReadRepository.GetContactPhotoAsync(string id, CancellationToken token)
        {
            try
            {
                var client = await GetAuthenticatedClientAsync();

                // ResponseContentRead makes the call complete only after the whole photo body has
                // been read into the response.
                var stream = await client.Me.Contacts[id].Photo.Content.Request().GetAsync(token, HttpCompletionOption.ResponseContentRead)
                                         .ConfigureAwait(false);

                return stream;
            }
            catch (ServiceException ex)
            {
                // A contact without a photo comes back as 404, which is treated as a normal "no
                // photo" result and is not traced.
                if (ex.StatusCode is HttpStatusCode.NotFound)
                {
                    return null;
                }
                
                Trace.TraceError(ex.Message);
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.Message);
            }

            // Any other failure is traced but swallowed, so callers get null both for a missing
            // photo and for a failed request.
            return null;
        }

        /// <summary>
        /// Builds a new client on every call, so each request asks the factory for an
        /// authentication provider with the same app id and scopes.
        /// </summary>
        private async Task<GraphServiceClient> GetAuthenticatedClientAsync()
        {
            var authProvider = await _factory.CreateAsync(_appId, _scopes);

            return new GraphServiceClient(authProvider);
        }

        /// <summary>
        /// Appends the converted person for each contact to persons, skipping any contact the
        /// converter turns into null.
        /// </summary>
        private void GetPersons(IEnumerable<Microsoft.Graph.Contact> contacts, ref List<Person> persons)
        {
            foreach (var contact in contacts)
            {
                var person = _converter.Convert(contact);

                if (person != null)
                {
                    persons.Add(person);
                }
            }
        }

        private List<PersonContactPreview> GetPersonPreview(IEnumerable<Microsoft.Graph.Contact> contacts)
        {
            var result = new List<PersonContactPreview>();

            foreach (var contact in contacts)
            {
                // The preview phone is the mobile number when that has non-whitespace text,
                // otherwise the first home number, or null when there is none. Example:
                // MobilePhone " " with HomePhones ["0123"] gives "0123".
                string primaryPhone = contact.MobilePhone;

                if (string.IsNullOrWhiteSpace(primaryPhone))
                {
                    primaryPhone = contact.HomePhones.FirstOrDefault();
                }

                // Only the first email address is kept, and Image is an empty instance because
                // previews load no photo.
                var p = new PersonContactPreview
                            {
                                Id           = contact.Id,
                                PrimaryPhone = primaryPhone,
                                LastName     = contact.Surname,
                                FirstName    = contact.GivenName,
                                PrimaryEmail = contact.EmailAddresses?.FirstOrDefault()?.Address,
                                Image        = new Image()
                            };

                result.Add(
                    p);
            }

            return result;
        }

        private readonly string                            _appId;
        private readonly IAuthenticationProviderFactory    _factory;
        private readonly IConverter<Microsoft.Graph.Contact, Person> _converter;
        /// <summary>
        /// Both scopes are passed to the factory every time a client is created.
        /// </summary>
        private readonly string[] _scopes = { "Contacts.ReadWrite", "Contacts.Read" };
    }
}
