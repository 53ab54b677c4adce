/*
 * License request that adds the license key to be checked.
 */
namespace Evrefen.Web.Service.Contracts
{
    public class ValidationRequest : ProductLicenseRequest
    {
        public string LicenseKey { get; set; }
    }
}
