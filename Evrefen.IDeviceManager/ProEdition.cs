using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Xml.Linq;
using System.Xml.Serialization;
using Evrefen.Web.Service.Contracts;

namespace Evrefen.IDeviceManager
{
    /// <summary>
    /// The Pro-Edition licence on the maker's web service: the online validation of the
    /// registered key and the pages to renew it and to compare the editions.
    /// </summary>
    public class ProEdition
    {
        private readonly Frame _frame;

        public ProEdition(Frame frame)
        {
            _frame = frame;
        }

        public string LicenseRenewUrl
        {
            get { return "https://www.vendor.example/idevicemanager/renew?key=" + Uri.EscapeDataString(_frame.LicenseChecker.LicenseKey ?? string.Empty); }
        }

        public string VersionCompareUrl
        {
            get { return "https://www.vendor.example/idevicemanager/versions?lang=" + _frame.CurrentUICultureInfo.TwoLetterISOLanguageName; }
        }

        /// <summary>
        /// Validates the licence key online: whether it is valid and, if not, the server's reason.
        /// A check that cannot reach the server is counted (UserSettings.License) unless
        /// ignoreStat, and the HttpRequestException is passed on.
        /// </summary>
        public async Task<Tuple<bool, ErrorType?>> ValidateLicenseAsync(bool ignoreStat)
        {
            Lic license = _frame.UserSettings.License;
            try
            {
                var request = new ValidationRequest
                {
                    LicenseKey = _frame.LicenseChecker.LicenseKey,
                    PCToken = Convert.ToBase64String(license.PCToken),
                    ApplicationName = _frame.InternalProductName,
                    AppVersion = _frame.InternalProductVersion.ToString()
                };
                XElement result = await Frame.CallWebServiceAsync("ValidateLicense", Frame.ToElement("request", request));
                var response = (LicenseCheckResponse)new XmlSerializer(typeof(LicenseCheckResponse), new XmlRootAttribute(result.Name.LocalName) { Namespace = result.Name.NamespaceName })
                    .Deserialize(result.CreateReader());
                license.ClearCheck();
                return Tuple.Create(response.ErrorType == null, response.ErrorType);
            }
            catch (HttpRequestException)
            {
                if (!ignoreStat)
                    license.AddCheck(DateTime.Now);
                throw;
            }
        }
    }
}
