// Stand-in for Google.Apis.PeopleService.v1.PeopleServiceService and PeopleResource (connections list, person get).
// The People API host is not here: executing a request is refused.
using System.Threading;
using System.Threading.Tasks;
using Google.Apis.Services;

namespace Google.Apis.PeopleService.v1
{
    public class PeopleServiceService
    {
        public PeopleServiceService(BaseClientService.Initializer initializer)
        {
            ApplicationName = initializer?.ApplicationName;
            People = new PeopleResource();
        }

        public string ApplicationName { get; }

        public virtual PeopleResource People { get; }

        public class Scope
        {
            public static string ContactsReadonly = "https://www.googleapis.com/auth/contacts.readonly";
        }

        internal static Task<T> Refuse<T>() =>
            Task.FromException<T>(new GoogleApiException("people", "The Google People API is not reachable (no cloud service here)."));
    }

    public class PeopleResource
    {
        public virtual ConnectionsResource Connections { get; } = new ConnectionsResource();

        /// <summary>
        /// resourceName is dropped here; the library's GetRequest keeps it as ResourceName.
        /// </summary>
        public virtual GetRequest Get(string resourceName) => new GetRequest();

        public class GetRequest
        {
            public virtual string RequestMaskIncludeField { get; set; }

            public Task<Data.Person> ExecuteAsync(CancellationToken cancellationToken = default) =>
                PeopleServiceService.Refuse<Data.Person>();
        }

        public class ConnectionsResource
        {
            /// <summary>
            /// resourceName is dropped here; the library's ListRequest keeps it as ResourceName.
            /// </summary>
            public virtual ListRequest List(string resourceName) => new ListRequest();

            public class ListRequest
            {
                public virtual string RequestMaskIncludeField { get; set; }

                public virtual SortOrderEnum? SortOrder { get; set; }

                public virtual string PageToken { get; set; }

                public Task<Data.ListConnectionsResponse> ExecuteAsync(CancellationToken cancellationToken = default) =>
                    PeopleServiceService.Refuse<Data.ListConnectionsResponse>();

                public enum SortOrderEnum
                {
                    LASTMODIFIEDASCENDING,
                    LASTMODIFIEDDESCENDING,
                    FIRSTNAMEASCENDING,
                    LASTNAMEASCENDING
                }
            }
        }
    }
}
