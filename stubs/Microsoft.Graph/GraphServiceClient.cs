// Stand-in for Microsoft.Graph.GraphServiceClient and the request builders of /me/contacts that Evrefen.Contacts.Ms365 calls.
// The Graph host is not here: executing a request throws ServiceException (503).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq.Expressions;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Microsoft.Graph
{
    public class GraphServiceClient
    {
        public GraphServiceClient(IAuthenticationProvider authenticationProvider)
        {
            AuthenticationProvider = authenticationProvider;
        }

        public IAuthenticationProvider AuthenticationProvider { get; }

        public UserRequestBuilder Me => new UserRequestBuilder();
    }

    public class UserRequestBuilder
    {
        public UserContactsCollectionRequestBuilder Contacts => new UserContactsCollectionRequestBuilder();
    }

    public class UserContactsCollectionRequestBuilder
    {
        public IUserContactsCollectionRequest Request() => new UserContactsCollectionRequest();

        /// <summary>
        /// The id is ignored here; the library puts it into the request URL.
        /// </summary>
        public ContactRequestBuilder this[string id] => new ContactRequestBuilder();
    }

    public interface IUserContactsCollectionRequest
    {
        IUserContactsCollectionRequest Select(Expression<Func<Contact, object>> selectExpression);

        Task<IUserContactsCollectionPage> GetAsync(CancellationToken cancellationToken = default);
    }

    public interface IUserContactsCollectionPage
    {
        IList<Contact> CurrentPage { get; }

        IUserContactsCollectionRequest NextPageRequest { get; }
    }

    internal class UserContactsCollectionRequest : IUserContactsCollectionRequest
    {
        /// <summary>
        /// The expression is dropped in this stub; the library's Select adds it as a $select query
        /// option.
        /// </summary>
        public IUserContactsCollectionRequest Select(Expression<Func<Contact, object>> selectExpression) => this;

        public Task<IUserContactsCollectionPage> GetAsync(CancellationToken cancellationToken = default)
        {
            return Task.FromException<IUserContactsCollectionPage>(ServiceException.NotReachable());
        }
    }

    public class ContactRequestBuilder
    {
        public ProfilePhotoRequestBuilder Photo => new ProfilePhotoRequestBuilder();
    }

    public class ProfilePhotoRequestBuilder
    {
        public ProfilePhotoContentRequestBuilder Content => new ProfilePhotoContentRequestBuilder();
    }

    public class ProfilePhotoContentRequestBuilder
    {
        public ProfilePhotoContentRequest Request() => new ProfilePhotoContentRequest();
    }

    public class ProfilePhotoContentRequest
    {
        public Task<Stream> GetAsync(CancellationToken cancellationToken = default, HttpCompletionOption completionOption = HttpCompletionOption.ResponseContentRead)
        {
            return Task.FromException<Stream>(ServiceException.NotReachable());
        }
    }
}
