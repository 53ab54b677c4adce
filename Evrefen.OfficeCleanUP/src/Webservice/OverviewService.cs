using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using Evrefen.Web.Service.Contracts;

namespace Evrefen.OfficeCleanUP.Webservice
{
    /// <summary>
    /// SOAP client of the update and registration web service (OverviewV1), the one SystemControl
    /// asks. Its address is the setting Evrefen_OfficeCleanUP_Webservice_OverviewV1 (Properties.Settings).
    /// </summary>
    [WebServiceBinding(Name = "OverviewV1Soap", Namespace = OverviewService.NAMESPACE)]
    internal class OverviewService : SoapHttpClientProtocol
    {
        /// <summary>
        /// The SOAP action of each call is this namespace followed by the method name, so it must
        /// match the namespace the service publishes.
        /// </summary>
        public const string NAMESPACE = "http://tempuri.org/";

        public OverviewService()
        {
            // The address is read from the settings each time a client is built, so a changed
            // setting only applies to clients created afterwards.
            Url = Properties.Settings.Default.Evrefen_OfficeCleanUP_Webservice_OverviewV1;
        }

        [SoapDocumentMethod(NAMESPACE + "CheckForUpdate", RequestNamespace = NAMESPACE, ResponseNamespace = NAMESPACE, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public ApplicationInfoResponse CheckForUpdate(string applicationName, VersionRequest version)
        {
            // Invoke finds the SOAP method by this name, and the arguments must be in the order of
            // the parameters; results[0] is the returned value.
            object[] results = Invoke("CheckForUpdate", new object[] { applicationName, version });
            return (ApplicationInfoResponse)results[0];
        }

        [SoapDocumentMethod(NAMESPACE + "ValidateLicense", RequestNamespace = NAMESPACE, ResponseNamespace = NAMESPACE, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public LicenseCheckResponse ValidateLicense(string licenseKey)
        {
            object[] results = Invoke("ValidateLicense", new object[] { licenseKey });
            return (LicenseCheckResponse)results[0];
        }
    }
}
