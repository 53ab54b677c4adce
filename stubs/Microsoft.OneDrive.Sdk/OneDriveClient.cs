// Stand-in for Microsoft.OneDrive.Sdk.OneDriveClient and the request builders Evrefen.Net.OneDrive calls. The OneDrive host is not
// here: executing any request returns a task faulted with Microsoft.Graph.ServiceException (503).
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Graph;

namespace Microsoft.OneDrive.Sdk
{
    public class OneDriveClient
    {
        public OneDriveClient(string baseUrl, IAuthenticationProvider authenticationProvider)
        {
            BaseUrl = baseUrl;
            AuthenticationProvider = authenticationProvider;
        }

        public string BaseUrl { get; }

        public IAuthenticationProvider AuthenticationProvider { get; }

        public DriveRequestBuilder Drive => new DriveRequestBuilder();

        /// <summary>
        /// Instead of sending HTTP as the library does, each request returns this already faulted
        /// task, so awaiting it throws ServiceException with status 503.
        /// </summary>
        internal static Task<T> Refuse<T>() => Task.FromException<T>(
            new ServiceException("OneDrive is not reachable (no cloud service here).", System.Net.HttpStatusCode.ServiceUnavailable));
    }

    public class DriveRequestBuilder
    {
        public DriveRequest Request() => new DriveRequest();

        public ItemsCollectionRequestBuilder Items => new ItemsCollectionRequestBuilder();
    }

    public class DriveRequest
    {
        public Task<Drive> GetAsync(CancellationToken cancellationToken = default) => OneDriveClient.Refuse<Drive>();
    }

    public class ItemsCollectionRequestBuilder
    {
        /// <summary>
        /// The id is ignored here, as are the path and upload descriptor below; the library's
        /// builders put such arguments into the request.
        /// </summary>
        public ItemRequestBuilder this[string id] => new ItemRequestBuilder();
    }

    public class ItemRequestBuilder
    {
        public ItemChildrenCollectionRequestBuilder Children => new ItemChildrenCollectionRequestBuilder();

        public ItemRequestBuilder ItemWithPath(string path) => new ItemRequestBuilder();

        public ItemRequest Request() => new ItemRequest();

        public ItemCreateSessionRequestBuilder CreateSession(ChunkedUploadSessionDescriptor item = null) => new ItemCreateSessionRequestBuilder();
    }

    public class ItemRequest
    {
        public Task<Item> CreateAsync(Item item, CancellationToken cancellationToken = default) => OneDriveClient.Refuse<Item>();

        public Task<Item> GetAsync(CancellationToken cancellationToken = default) => OneDriveClient.Refuse<Item>();

        public Task<Item> UpdateAsync(Item item, CancellationToken cancellationToken = default) => OneDriveClient.Refuse<Item>();

        public Task DeleteAsync(CancellationToken cancellationToken = default) => OneDriveClient.Refuse<object>();
    }

    public class ItemChildrenCollectionRequestBuilder
    {
        public ItemChildrenCollectionRequest Request() => new ItemChildrenCollectionRequest();
    }

    public class ItemChildrenCollectionRequest
    {
        public Task<IItemChildrenCollectionPage> GetAsync(CancellationToken cancellationToken = default) => OneDriveClient.Refuse<IItemChildrenCollectionPage>();
    }

    public class ItemCreateSessionRequestBuilder
    {
        public ItemCreateSessionRequest Request() => new ItemCreateSessionRequest();
    }

    public class ItemCreateSessionRequest
    {
        public Task<UploadSession> PostAsync(CancellationToken cancellationToken = default) => OneDriveClient.Refuse<UploadSession>();
    }
}
