using System.Globalization;

namespace Evrefen.Net
{
    /// <summary>
    /// Web pages the app opens in the browser.
    /// </summary>
    public static class WebPaths
    {
        public static string UpgradeUrl()
        {
            return (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.Equals("de")
                       ? "https://www.vendor-de.example"
                       : "https://www.vendor-intl.example") + "/upgrade";
        }
    }
}
