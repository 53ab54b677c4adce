/*
 * Hands out Graph authentication providers, one per app id, kept in an injected cache so later
 * callers share a provider and the sign-in it holds.
 */
using Microsoft.Graph;
using Evrefen.Caching;
using System;
using System.Threading.Tasks;

namespace Evrefen.Net.MsGraph
{
    public class AuthenticationProviderFactory : IAuthenticationProviderFactory
    {
        private readonly ICache _memoryCache;

        public AuthenticationProviderFactory(ICache memoryCache)
        {
            _memoryCache = memoryCache ?? throw new ArgumentNullException(nameof(memoryCache));
        }

        public async Task<IAuthenticationProvider> CreateAsync(string appId, string[] scopes)
        {
            string cacheKey = GetCacheKey(appId);
            var authenticationProvider = await _memoryCache.GetAsync<IAuthenticationProvider>(cacheKey);
            // Scopes are used only when a provider is first built here; a cache hit returns the
            // existing provider unchanged.
            if (authenticationProvider is null)
            {
                authenticationProvider = new GraphAuthenticationProvider(appId, scopes);
                await _memoryCache.PutAsync(cacheKey, authenticationProvider);
            }
            return authenticationProvider;
        }

        private static string GetCacheKey(string appId)
        {
            // The key depends on appId alone: "abc" gives "AuthenticationProviderFactory~abc".
            return string.Concat(nameof(AuthenticationProviderFactory), '~', appId);
        }
    }
}
