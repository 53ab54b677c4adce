using System;

namespace Evrefen.Net
{
    /// <summary>
    /// App registration and token of an OAuth sign-in (Dropbox).
    /// </summary>
    public interface IAuthenticationInfo
    {
        string AppName { get; }

        string AppKey { get; }

        string AppSecret { get; }

        Uri RedirectUri { get; }

        Uri JSRedirectUri { get; }

        string LoopbackHost { get; }

        string AccessToken { get; set; }
    }
}
