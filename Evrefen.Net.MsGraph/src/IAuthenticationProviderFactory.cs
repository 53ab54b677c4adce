/*
 * Declares how callers obtain a Graph authentication provider for an app id and scopes.
 */
using Microsoft.Graph;
using System.Threading.Tasks;

namespace Evrefen.Net.MsGraph
{
    public interface IAuthenticationProviderFactory
    {
        Task<IAuthenticationProvider> CreateAsync(string appId, string[] scopes);
    }
}
