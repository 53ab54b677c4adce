/*
 * Gets an access token through WebAuthenticationBroker and checks a token by making a space-usage
 * request with a Dropbox client. Any exception from that check is logged and treated as an invalid
 * token.
 */
using System;
using System.Diagnostics;
using System.Net.Http;
using System.Threading.Tasks;
using Dropbox.Api;

namespace Evrefen.Net.Dropbox
{
	public class DropboxAuthenticationProvider : IAuthenticationProvider
	{
		async Task<string> IAuthenticationProvider.GetAccessTokenAsync(IAuthenticationInfo authenticationInfo)
		{
			if (authenticationInfo == null)
			{
				throw new ArgumentNullException(nameof(authenticationInfo));
			}

			var result = await WebAuthenticationBroker.AuthenticateAsync(authenticationInfo);
			return result.AccessToken;
		}

		async Task<bool> IAuthenticationProvider.IsAccessTokenValid(IAuthenticationInfo authenticationInfo, string accessToken)
		{
			DropboxClient client = null;
			try
			{
				client = CreateClient(authenticationInfo, accessToken);
				// The result is discarded; only whether the call throws matters.
				await client.Users.GetSpaceUsageAsync().ConfigureAwait(false);
				return true;
			}
			catch (Exception exception)
			{
				// Any failure, including network errors, is reported as false rather than
				// rethrown.
				Trace.WriteLine(exception);
			}
			finally
			{
				// client is still null if CreateClient threw, hence the null-conditional dispose.
				client?.Dispose();
			}

			return false;
		}

		private DropboxClient CreateClient(IAuthenticationInfo authenticationInfo, string accessToken)
		{
			var config = CreateConfig(authenticationInfo);
			return new DropboxClient(accessToken, config);
		}

		private DropboxClientConfig CreateConfig(IAuthenticationInfo authenticationInfo)
		{
			var config = new DropboxClientConfig(authenticationInfo.AppName);

			var httpClient = new HttpClient(new HttpClientHandler());
			// Replaces HttpClient's default 100-second timeout.
			httpClient.Timeout = TimeSpan.FromHours(1);
			config.HttpClient = httpClient;

			return config;
		}
	}
}
