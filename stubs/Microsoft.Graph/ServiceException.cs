// Stand-in for Microsoft.Graph.ServiceException (Microsoft.Graph.Core 2.x).
using System;
using System.Net;

namespace Microsoft.Graph
{
    public class ServiceException : Exception
    {
        public ServiceException(string message, HttpStatusCode statusCode)
            : base(message)
        {
            StatusCode = statusCode;
        }

        public HttpStatusCode StatusCode { get; }

        /// <summary>
        /// The refusal of the absent Graph host.
        /// </summary>
        internal static ServiceException NotReachable()
        {
            return new ServiceException("Microsoft Graph is not reachable (no cloud service here).", HttpStatusCode.ServiceUnavailable);
        }
    }
}
