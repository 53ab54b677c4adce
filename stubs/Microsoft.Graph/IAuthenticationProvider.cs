// Stand-in for Microsoft.Graph.IAuthenticationProvider (Microsoft.Graph.Core 2.x).
using System.Net.Http;
using System.Threading.Tasks;

namespace Microsoft.Graph
{
    public interface IAuthenticationProvider
    {
        Task AuthenticateRequestAsync(HttpRequestMessage request);
    }
}
