/*
 * Registration details that also carry a license key.
 */
namespace Evrefen.Web.Service.Contracts
{
    public class RegisterDataRequest : RegisterDataBaseRequest
    {
        public string LicenseKey { get; set; }
    }
}
