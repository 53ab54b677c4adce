/*
 * Supplies bearer tokens for Graph requests through an MSAL public client that accepts work,
 * school and personal Microsoft accounts. The first token request signs the user in interactively
 * and remembers the account. Later requests fetch tokens silently for that account, so each
 * instance serves one signed-in user.
 */
using Microsoft.Graph;
using Microsoft.Identity.Client;
using System;
using System.Diagnostics;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace Evrefen.Net.MsGraph
{
    internal class GraphAuthenticationProvider : IAuthenticationProvider
    {
        private readonly IPublicClientApplication _msalClient;
        private readonly string[] _scopes;
        /// <summary>
        /// Null until an interactive sign-in succeeds; whether it is set decides between
        /// interactive and silent acquisition.
        /// </summary>
        private IAccount _userAccount;

        public GraphAuthenticationProvider(string appId, string[] scopes)
        {
            _scopes = scopes;
            _msalClient = PublicClientApplicationBuilder
                .Create(appId)
                .WithAuthority(AadAuthorityAudience.AzureAdAndPersonalMicrosoftAccount, true)
                .Build();
        }

        public async Task<string> GetAccessToken()
        {
            // If there is no userAccount then log in interactively
            if (_userAccount is null)
            {
                try
                {
                    var loggedInResult = await _msalClient.AcquireTokenInteractive(_scopes).ExecuteAsync();
                    _userAccount = loggedInResult.Account;
                    return loggedInResult.AccessToken;
                }
                catch (Exception ex)
                {
                    // The failure is logged and null returned, leaving _userAccount null so the
                    // next call tries interactive sign-in again.
                    Trace.TraceError("Error getting access token: " + ex.Message);
                    return null;
                }
            }

            // Exceptions from silent acquisition are not caught here and reach the caller.
            var accessTokenResult = await _msalClient.AcquireTokenSilent(_scopes, _userAccount).ExecuteAsync();
            return accessTokenResult.AccessToken;
        }

        public async Task AuthenticateRequestAsync(System.Net.Http.HttpRequestMessage requestMessage)
        {
            var headers = requestMessage.Headers;
            var token = await GetAccessToken();
            headers.Authorization = new AuthenticationHeaderValue("bearer", token);
        }
    }
}
