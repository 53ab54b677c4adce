// Stands in for the maker's web service (update check and licence validation), which is not part
// of this tree: every call is refused, as a licence server that cannot be reached.
using System;
using System.Net;
using System.Threading.Tasks;
using Evrefen.Web.Service.Contracts;

namespace Evrefen.OfficeCleanUP.Webservice
{
    internal class OverviewService : IWebservice
    {
        private static Task<T> Refused<T>()
        {
            return Task.FromException<T>(new WebException("The web service is not available.", WebExceptionStatus.ConnectFailure));
        }

        public Task<AuthorizationResponse> GetAuthorizationAsync(string query)
        {
            return Refused<AuthorizationResponse>();
        }

        public Task<ApplicationInfoResponse> CheckForUpdatesAsync(string query)
        {
            return Refused<ApplicationInfoResponse>();
        }

        public Task<LicenseCheckResponse> ValidateLicenseAsync(string query)
        {
            return Refused<LicenseCheckResponse>();
        }

        public Task<string> GetPriceAsync(string languageISOa2)
        {
            return Refused<string>();
        }

        public Task<UploadFileResponse> UploadJobAsync(byte[] fileBytes, UploadJob job)
        {
            return Refused<UploadFileResponse>();
        }
    }
}
