/*
 * Runs Google's installed-application authorization for fixed client credentials and scopes. The
 * constructor rejects an empty scope list and null arguments other than the data path. Each
 * AuthenticateRequestAsync call then hands them to GoogleWebAuthorizationBroker, which keeps
 * tokens in a FileDataStore at that path under the user key "user". Any failure is logged and
 * yields null.
 */
using Google.Apis.Auth.OAuth2;
using Google.Apis.Util.Store;
using Evrefen.Diagnostics;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Evrefen.Net.GoogleOauth2
{
    public class Oauth2AuthenticationProvider : IAuthenticationProvider
    {
        private readonly ILogging _logging;
        private readonly string _clientSecret;
        private readonly string _clientId;
        private readonly string[] _scopes;
        private readonly string _appDataPath;

        public Oauth2AuthenticationProvider(ILogging logging, string clientId, string clientSecret, string[] scopes, string appDataPath)
        {
            _logging = logging ?? throw new ArgumentNullException(nameof(logging));
            _clientSecret = clientSecret ?? throw new ArgumentNullException(nameof(clientSecret));
            _clientId = clientId ?? throw new ArgumentNullException(nameof(clientId));
            _scopes = scopes ?? throw new ArgumentNullException(nameof(scopes));
            _appDataPath = appDataPath;

            if (scopes.Length < 1)
            {
                throw new ArgumentOutOfRangeException(nameof(scopes), "The argument scopes needs minimum one element.");
            }
        }

        /// <summary>
        /// Explicit implementation, so it is reachable only through an IAuthenticationProvider
        /// reference.
        /// </summary>
        async Task<UserCredential> IAuthenticationProvider.AuthenticateRequestAsync(CancellationToken token)
        {
            try
            {
                // The true flag makes FileDataStore treat the path as a full folder path, not one
                // relative to the application data folder.
                return await GoogleWebAuthorizationBroker.AuthorizeAsync(
                    new ClientSecrets
                    {
                        ClientId = this._clientId,
                        ClientSecret = this._clientSecret
                    },
                    this._scopes,
                    "user",
                    token,
                    new FileDataStore(_appDataPath, true));
            }
            catch (Exception ex)
            {
                this._logging.Error(ex);
            }

            // Reached only after a caught exception, cancellation included, so callers get null
            // rather than an exception.
            return null;
        }
    }
}
