using System.Threading.Tasks;

namespace Evrefen.Net
{
    /// <summary>
    /// The maker's web API, called with request objects (Webservice builds the query strings).
    /// </summary>
    public interface IWebservice
    {
        Task<AuthorizationResponse> GetAuthorizationAsync(AuthorizationRequest request);

        Task<ApplicationInfoResponse> CheckForUpdatesAsync(ProductUpdateRequest request);

        Task<LicenseCheckResponse> ValidateLicenseAsync(ValidationRequest request);

        Task<string> GetPriceAsync(int productId);
    }
}
