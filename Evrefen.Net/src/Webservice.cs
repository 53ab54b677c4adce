/*
 * Wraps the authorization, update-check, license-validation and price endpoints. Each method
 * builds a query string from the request fields, GETs it through a new WebApiService and
 * deserializes the JSON reply; the price is returned as raw text. Queries carry a language code
 * reduced to "de" or "en". The authorization and license queries also carry a caller token built
 * from an application name and the user's domain.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using Evrefen.Shared;

namespace Evrefen.Net
{
    public class Webservice : IWebservice
    {
        private readonly IJsonSerializer _serializer;

        public Webservice(IJsonSerializer serializer)
        {
            _serializer = serializer;
        }

        async Task<AuthorizationResponse> IWebservice.GetAuthorizationAsync(AuthorizationRequest request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            // This token is built from ProductName, whereas license validation builds its token
            // from ApplicationName.
            string token = CreateToken(request.ProductName);
            var pathAndQuery = WebApiPaths.AuthorizationPath +
                               $"?productid={request.ProductId}&productname={UrlEncode(request.ProductName)}&languageisoa2={WebpageLanguage()}&callertoken={UrlEncode(token)}";
            var api = new WebApiService(_serializer);
            string json = await api.GetAsync(pathAndQuery);
            return _serializer.Deserialize<AuthorizationResponse>(json);
        }

        async Task<ApplicationInfoResponse> IWebservice.CheckForUpdatesAsync(ProductUpdateRequest request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            // The six version parts are sent as separate parameters, and the endpoint compares
            // them.
            var pathAndQuery = WebApiPaths.CheckForUpdatesPath +
                               $"?major={request.Major}&majorrevision={request.MajorRevision}&minor={request.Minor}&minorrevision={request.MinorRevision}&build={request.Build}&revision={request.Revision}&applicationname={UrlEncode(request.ApplicationName)}";
            var api = new WebApiService(_serializer);
            string json = await api.GetAsync(pathAndQuery);
            return _serializer.Deserialize<ApplicationInfoResponse>(json);
        }

        async Task<LicenseCheckResponse> IWebservice.ValidateLicenseAsync(ValidationRequest request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            // This query also sends the Windows user name. PCToken bytes are Base64 encoded and
            // then URL-encoded, because Base64 can contain '+', '/' and '='. A null PCToken makes
            // Convert.ToBase64String throw ArgumentNullException.
            var pathAndQuery = WebApiPaths.LicenseValidatePath +
                               $"?productid={request.ProductId}&applicationname={request.ApplicationName}&appversion={request.AppVersion}&username={UrlEncode(Environment.UserName)}&is64bit={request.Is64Bit}&licensekey={UrlEncode(request.LicenseKey)}&languageisoa2={WebpageLanguage()}&windowsfullname={UrlEncode(request.WindowsFullName)}&pctoken={UrlEncode(Convert.ToBase64String(request.PCToken))}&callertoken={UrlEncode(CreateToken(request.ApplicationName))}&authorizationtoken={UrlEncode(request.AuthorizationToken)}";
            var api = new WebApiService(_serializer);
            string json = await api.GetAsync(pathAndQuery);
            return _serializer.Deserialize<LicenseCheckResponse>(json);
        }

        async Task<string> IWebservice.GetPriceAsync(int productId)
        {
            // There is no request object to check here, and the body is returned without
            // deserializing.
            var pathAndQuery = $"{WebApiPaths.GetPricePath}?productid={productId}&languageisoa2={WebpageLanguage()}";
            var api = new WebApiService(_serializer);
            return await api.GetAsync(pathAndQuery);
        }

        /// <summary>
        /// The comparison ignores case, and any other language, for example "fr", becomes "en". The
        /// X-Language header, by contrast, still sends the full two-letter code.
        /// </summary>
        private string WebpageLanguage()
        {
            if (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.Equals("de",
                StringComparison.InvariantCultureIgnoreCase))
            {
                return "de";
            }

            return "en";
        }

        /// <summary>
        /// For example, appName "App" with domain "CORP" gives the UTF-8 bytes of "AppCORP". A null
        /// appName leaves just the domain name.
        /// </summary>
        private byte[] CreateCallerToken(string appName)
        {
            return Encoding.UTF8.GetBytes(appName + Environment.UserDomainName);
        }

        /// <summary>
        /// The bytes from CreateCallerToken are Base64 encoded on one line, then URL-encoded by the
        /// callers.
        /// </summary>
        private string CreateToken(string appName)
        {
            return Convert.ToBase64String(
                CreateCallerToken(appName),
                Base64FormattingOptions.None);
        }

        /// <summary>
        /// HttpUtility.UrlEncode turns spaces into '+' and returns null for null, which the query
        /// interpolation writes as an empty value.
        /// </summary>
        private string UrlEncode(string value)
        {
            return HttpUtility.UrlEncode(value);
        }
    }
}
