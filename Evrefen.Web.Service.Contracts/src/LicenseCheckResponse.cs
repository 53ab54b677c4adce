/*
 * License validation result that adds a server token, which starts empty rather than null.
 */
namespace Evrefen.Web.Service.Contracts
{
    public class LicenseCheckResponse : AuthorizationResponse
    {
        public byte[] ServerSideToken { get; set; }

        public LicenseCheckResponse()
        {
            ServerSideToken = new byte[0];
        }
    }
}
