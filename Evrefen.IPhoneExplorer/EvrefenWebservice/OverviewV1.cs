namespace Evrefen.IPhoneExplorer.EvrefenWebservice
{
    using System.Threading;
    using System.Web.Services;
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;

    using Evrefen.Web.Service.Contracts;

    /// <summary>
    /// SOAP client of the update web service. Its address is the setting
    /// Evrefen_IPhoneExplorer_EvrefenWebservice_Overview (Properties.Settings, overridden in App.config).
    /// </summary>
    [WebServiceBinding(Name = "OverviewV1Soap", Namespace = OverviewV1.NAMESPACE)]
    public class OverviewV1 : SoapHttpClientProtocol
    {
        public const string NAMESPACE = "http://tempuri.org/";

        private SendOrPostCallback _checkForUpdateOperationCompleted;

        public event CheckForUpdateCompletedEventHandler CheckForUpdateCompleted;

        public OverviewV1()
        {
            // Assigning Url after construction overrides the configured address.
            Url = Properties.Settings.Default.Evrefen_IPhoneExplorer_EvrefenWebservice_Overview;
        }

        [SoapDocumentMethod(NAMESPACE + "CheckForUpdate", RequestNamespace = NAMESPACE, ResponseNamespace = NAMESPACE, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public ApplicationInfoResponse CheckForUpdate(string applicationName, VersionRequest version)
        {
            // Blocks until the reply arrives. The single return value is the first element of
            // results.
            object[] results = Invoke("CheckForUpdate", new object[] { applicationName, version });
            return (ApplicationInfoResponse)results[0];
        }

        public void CheckForUpdateAsync(string applicationName, VersionRequest version)
        {
            if (_checkForUpdateOperationCompleted == null)
            {
                // The delegate is created once and reused for every asynchronous call.
                _checkForUpdateOperationCompleted = OnCheckForUpdateOperationCompleted;
            }
            // No user state is passed, so every completion event has a null UserState.
            InvokeAsync("CheckForUpdate", new object[] { applicationName, version }, _checkForUpdateOperationCompleted, null);
        }

        private void OnCheckForUpdateOperationCompleted(object arg)
        {
            // Runs on the synchronization context captured by InvokeAsync. With no subscriber, the
            // result is dropped.
            if (CheckForUpdateCompleted != null)
            {
                var invokeArgs = (InvokeCompletedEventArgs)arg;
                CheckForUpdateCompleted(this, new CheckForUpdateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
