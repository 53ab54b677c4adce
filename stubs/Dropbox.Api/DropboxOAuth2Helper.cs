// Stand-in for Dropbox.Api.DropboxOAuth2Helper (token flow: authorize URI and redirect fragment).
using System;

namespace Dropbox.Api
{
    public enum OAuthResponseType
    {
        Token,
        Code
    }

    public sealed class OAuth2Response
    {
        public OAuth2Response(string accessToken, string uid, string state)
        {
            AccessToken = accessToken;
            Uid = uid;
            State = state;
        }

        public string AccessToken { get; }
        public string Uid { get; }
        public string State { get; }
    }

    public static class DropboxOAuth2Helper
    {
        public static Uri GetAuthorizeUri(OAuthResponseType oauthResponseType, string clientId, Uri redirectUri, string state)
        {
            return new Uri("https://www.dropbox.com/oauth2/authorize?response_type=" +
                           (oauthResponseType == OAuthResponseType.Token ? "token" : "code") +
                           "&client_id=" + Uri.EscapeDataString(clientId) +
                           "&redirect_uri=" + Uri.EscapeDataString(redirectUri.ToString()) +
                           "&state=" + Uri.EscapeDataString(state ?? string.Empty));
        }

        /// <summary>
        /// Reads access_token, uid and state from the fragment ("#access_token=...&amp;state=...").
        /// </summary>
        public static OAuth2Response ParseTokenFragment(Uri redirectedUri)
        {
            string token = null, uid = null, state = null;
            foreach (var pair in redirectedUri.Fragment.TrimStart('#').Split('&'))
            {
                var index = pair.IndexOf('=');
                if (index < 0) continue;
                var value = Uri.UnescapeDataString(pair.Substring(index + 1));
                switch (pair.Substring(0, index))
                {
                    case "access_token": token = value; break;
                    case "uid": uid = value; break;
                    case "state": state = value; break;
                }
            }
            if (string.IsNullOrEmpty(token))
                throw new ArgumentException("No access token in the redirect fragment.", nameof(redirectedUri));
            return new OAuth2Response(token, uid, state);
        }
    }
}
