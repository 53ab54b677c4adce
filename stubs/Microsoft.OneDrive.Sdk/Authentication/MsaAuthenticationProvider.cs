// Stand-in for Microsoft.OneDrive.Sdk.Authentication.MsaAuthenticationProvider and CredentialVault. The Microsoft
// account sign-in is a host that is not here: nothing is cached and every sign-in is refused.
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Graph;

namespace Microsoft.OneDrive.Sdk.Authentication
{
    public class MsaAuthenticationProvider : IAuthenticationProvider
    {
        public MsaAuthenticationProvider(string clientId, string returnUrl, string[] scopes, CredentialVault credentialVault)
        {
        }

        public bool IsAuthenticated => false;

        public Task RestoreMostRecentFromCacheOrAuthenticateUserAsync(string userName = null) => Refuse();

        public Task AuthenticateUserAsync(string userName = null) => Refuse();

        public Task AuthenticateRequestAsync(HttpRequestMessage request) => Refuse();

        private static Task Refuse() => Task.FromException(
            new ServiceException("Microsoft account sign-in is not reachable (no cloud service here).", System.Net.HttpStatusCode.ServiceUnavailable));
    }

    public class CredentialVault
    {
        public CredentialVault(string clientId)
        {
        }
    }
}
