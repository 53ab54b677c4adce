/*
 * Declares the single operation that obtains a Google user credential, cancellable by token.
 */
using Google.Apis.Auth.OAuth2;
using System.Threading;
using System.Threading.Tasks;

namespace Evrefen.Net.GoogleOauth2
{
    public interface IAuthenticationProvider
    {
        Task<UserCredential> AuthenticateRequestAsync(CancellationToken token = default);
    }
}
