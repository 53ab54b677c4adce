/*
 * Creates OAuth2 authentication providers and reuses them through a shared cache. CreateAsync
 * checks its arguments and builds a key from the client id and scopes. It then asks the cache for
 * a provider under that key. On a miss it constructs an Oauth2AuthenticationProvider with the
 * factory's logging and data path and stores it. The client secret is not part of the key, so a
 * later call with the same id and scopes gets the cached provider whatever secret it passes.
 */
using Evrefen.Caching;
using Evrefen.Diagnostics;
using System.Threading.Tasks;

namespace Evrefen.Net.GoogleOauth2
{
    public class AuthenticationProviderFactory : IAuthenticationProviderFactory
    {
        private readonly ICache _memoryCache;
        private readonly string _appDataPath;
        private readonly ILogging _logging;

        public AuthenticationProviderFactory(ICache memoryCache, string appDataPath, ILogging logging)
        {
            _memoryCache = memoryCache ?? throw new System.ArgumentNullException(nameof(memoryCache));
            // Only the cache is null-checked here; the path and logging pass through as given.
            _appDataPath = appDataPath;
            _logging = logging;
        }

        public async Task<IAuthenticationProvider> CreateAsync(string clientId, string clientSecret, string[] scopes)
        {
            if (clientId == null)
            {
                throw new System.ArgumentNullException(nameof(clientId));
            }

            if (clientSecret == null)
            {
                throw new System.ArgumentNullException(nameof(clientSecret));
            }

            if (scopes == null)
            {
                throw new System.ArgumentNullException(nameof(scopes));
            }

            if (scopes.Length == 0)
            {
                throw new System.ArgumentOutOfRangeException(nameof(scopes), "Minimum one scope is needed.");
            }

            string cacheKey = GetCacheKey(clientId, scopes);
            var authenticationProvider = await _memoryCache.GetAsync<IAuthenticationProvider>(cacheKey);

            if (authenticationProvider == null)
            {
                authenticationProvider = new Oauth2AuthenticationProvider(
                    _logging,
                    clientId,
                    clientSecret,
                    scopes,
                    _appDataPath);

                await _memoryCache.PutAsync(cacheKey, authenticationProvider);
            }

            return authenticationProvider;
        }

        private static string GetCacheKey(string appId, string[] scopes)
        {
            // With clientId "abc" and scopes ["a","b"] the key is
            // "AuthenticationProviderFactory~abc~a~b"; scope order counts, so ["b","a"] gives
            // another key.
            return $"{nameof(AuthenticationProviderFactory)}~{appId}~{string.Join("~", scopes)}";
        }
    }
}
