/*
 * Supplies the app name, credentials, loopback redirect addresses and a settable access token
 * through an explicit IAuthenticationInfo implementation, so these members are reachable only
 * through that interface.
 */
using System;
using Evrefen.Net;

namespace Evrefen.iDeviceManager.Net
{
	public sealed class DropboxAuthenticationInfo : IAuthenticationInfo
	{
		#region Imp. IAuthenticationInfo
		string IAuthenticationInfo.AppName => "iDevice Manager";
		string IAuthenticationInfo.AppKey => "YOUR_APP_KEY";
		string IAuthenticationInfo.AppSecret => "YOUR_APP_SECRET";
		/// <summary>
		/// Both redirect URIs are built from the loopback host, so changing its port moves the
		/// authorize and token endpoints together.
		/// </summary>
		Uri IAuthenticationInfo.RedirectUri => new Uri(_loopbackHost + "authorize");
		Uri IAuthenticationInfo.JSRedirectUri => new Uri(_loopbackHost + "token");
		string IAuthenticationInfo.LoopbackHost => _loopbackHost;
		string IAuthenticationInfo.AccessToken { get; set; }
		#endregion

		private string _loopbackHost = "http://127.0.0.1:51748/";
	}
}
