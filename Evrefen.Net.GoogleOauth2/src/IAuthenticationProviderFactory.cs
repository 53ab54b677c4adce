/*
 * Declares how callers get an authentication provider for a client id, secret and scopes.
 */
using System.Threading.Tasks;

namespace Evrefen.Net.GoogleOauth2
{
    public interface IAuthenticationProviderFactory
    {
        Task<IAuthenticationProvider> CreateAsync(string clientId, string clientSecret, string[] scopes);
    }
}
