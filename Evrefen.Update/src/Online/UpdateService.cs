using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using Evrefen.Web.Service.Contracts;

namespace Evrefen.Update.Online
{
    /// <summary>
    /// SOAP client of the update web service (CheckForUpdate). Its address is the setting
    /// Update/updateurl of UpdateSettings.
    /// </summary>
    [WebServiceBinding(Name = "OverviewV1Soap", Namespace = NAMESPACE)]
    internal class UpdateService : SoapHttpClientProtocol
    {
        internal const string NAMESPACE = "http://tempuri.org/";

        internal UpdateService(string url)
        {
            Url = url;
        }

        [SoapDocumentMethod(NAMESPACE + "CheckForUpdate", RequestNamespace = NAMESPACE, ResponseNamespace = NAMESPACE, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public ApplicationInfoResponse CheckForUpdate(string applicationName, VersionRequest version)
        {
            object[] results = Invoke("CheckForUpdate", new object[] { applicationName, version });
            return (ApplicationInfoResponse)results[0];
        }
    }
}
