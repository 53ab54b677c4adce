/*
 * Asynchronous contract for the web service calls. Authorization, update check and license
 * validation each take a query string and return a typed response; upload sends raw bytes together
 * with the job.
 */
using System.Threading.Tasks;

namespace Evrefen.Web.Service.Contracts
{
    public interface IWebservice
    {
        Task<AuthorizationResponse> GetAuthorizationAsync(string query);
        Task<ApplicationInfoResponse> CheckForUpdatesAsync(string query);
        Task<LicenseCheckResponse> ValidateLicenseAsync(string query);
        Task<string> GetPriceAsync(string languageISOa2);
        Task<UploadFileResponse> UploadJobAsync(byte[] fileBytes, UploadJob job);
    }
}
