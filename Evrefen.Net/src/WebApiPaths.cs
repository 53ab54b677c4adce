/*
 * Holds the relative endpoint paths; callers add query strings, and WebApiService puts the host in
 * front.
 */
namespace Evrefen.Net
{
    internal static class WebApiPaths
    {
        public static string AppRatingPath = "api/sendapprating";

        public static string AuthorizationPath = "api/authorization/get";

        public static string CheckForUpdatesPath = "api/product/checkforupdates";

        public static string LicenseValidatePath = "api/license/validate";

        public static string GetPricePath = "api/product/getprice";
    }
}
