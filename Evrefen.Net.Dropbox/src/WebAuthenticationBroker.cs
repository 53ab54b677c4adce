using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Dropbox.Api;

namespace Evrefen.Net.Dropbox
{
    /// <summary>
    /// Dropbox sign-in in the browser (token flow) with a loopback listener: the browser comes back to
    /// <see cref="IAuthenticationInfo.RedirectUri"/>, whose page hands the URL fragment (which holds the token) on to
    /// <see cref="IAuthenticationInfo.JSRedirectUri"/>.
    /// </summary>
    internal static class WebAuthenticationBroker
    {
        public static async Task<OAuth2Response> AuthenticateAsync(IAuthenticationInfo authenticationInfo)
        {
            // A fresh random state for each sign-in; a reply carrying any other state is refused
            // below.
            var state = Guid.NewGuid().ToString("N");
            var authorizeUri = DropboxOAuth2Helper.GetAuthorizeUri(
                OAuthResponseType.Token, authenticationInfo.AppKey, authenticationInfo.RedirectUri, state);

            using (var listener = new HttpListener())
            {
                // An HttpListener prefix must end in "/", and it has to cover both redirect paths.
                listener.Prefixes.Add(authenticationInfo.LoopbackHost);
                // The listener starts before the browser opens, so the redirect cannot arrive
                // before anyone is listening.
                listener.Start();

                Process.Start(authorizeUri.ToString());

                Uri redirectUri = null;
                // There is no timeout: the loop waits until the second redirect arrives.
                while (redirectUri == null)
                {
                    var context = await listener.GetContextAsync();
                    var path = context.Request.Url.AbsolutePath;
                    // Browsers never send the URL fragment to the server, so this page's script
                    // passes the whole URL back as a query value.
                    if (path == authenticationInfo.RedirectUri.AbsolutePath)
                    {
                        await RespondAsync(context,
                            "<html><body><script>window.location.replace('" + authenticationInfo.JSRedirectUri +
                            "?url_with_fragment=' + encodeURIComponent(window.location));</script></body></html>");
                    }
                    else if (path == authenticationInfo.JSRedirectUri.AbsolutePath)
                    {
                        redirectUri = new Uri(context.Request.QueryString["url_with_fragment"]);
                        await RespondAsync(context, "<html><body>Signed in. You can close this window.</body></html>");
                    }
                    else
                    {
                        // Any other request, such as one for a favicon, gets a 404, and the wait
                        // goes on.
                        context.Response.StatusCode = 404;
                        context.Response.Close();
                    }
                }

                var result = DropboxOAuth2Helper.ParseTokenFragment(redirectUri);
                if (result.State != state)
                {
                    throw new InvalidOperationException("The Dropbox sign-in answered another request.");
                }

                return result;
            }
        }

        private static async Task RespondAsync(HttpListenerContext context, string html)
        {
            var buffer = Encoding.UTF8.GetBytes(html);
            context.Response.ContentType = "text/html";
            context.Response.ContentLength64 = buffer.Length;
            // Disposing the output stream ends the response.
            using (Stream output = context.Response.OutputStream)
            {
                await output.WriteAsync(buffer, 0, buffer.Length);
            }
        }
    }
}
