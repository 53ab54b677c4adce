using System.Threading.Tasks;

namespace Evrefen.Net
{
    /// <summary>
    /// Signs in to an online storage (Dropbox) and checks a kept token.
    /// </summary>
    public interface IAuthenticationProvider
    {
        Task<string> GetAccessTokenAsync(IAuthenticationInfo authenticationInfo);

        Task<bool> IsAccessTokenValid(IAuthenticationInfo authenticationInfo, string accessToken);
    }
}
