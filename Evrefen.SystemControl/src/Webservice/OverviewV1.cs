namespace Evrefen.SystemControl.Webservice
{
    using System.ComponentModel;
    using System.Threading;
    using System.Web.Services;
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    using Evrefen.Web.Service.Contracts;

    /// <summary>
    /// SOAP client of the update and registration web service. Its address is the setting
    /// Evrefen_SystemControl_Webservice_OverviewV1 (Properties.Settings).
    /// </summary>
    [WebServiceBinding(Name = "OverviewV1Soap", Namespace = OverviewV1.NAMESPACE)]
    public class OverviewV1 : SoapHttpClientProtocol
    {
        /// <summary>
        /// Both the SOAP action and the request and response namespaces are built from this value,
        /// so it must match the service.
        /// </summary>
        public const string NAMESPACE = "http://tempuri.org/";

        private SendOrPostCallback _checkForUpdateOperationCompleted;
        private SendOrPostCallback _registerLicenseOperationCompleted;

        public event CheckForUpdateCompletedEventHandler CheckForUpdateCompleted;
        public event RegisterLicenseCompletedEventHandler RegisterLicenseCompleted;

        public OverviewV1()
        {
            // Each instance reads the address from the settings when it is created.
            Url = Properties.Settings.Default.Evrefen_SystemControl_Webservice_OverviewV1;
        }

        [SoapDocumentMethod(NAMESPACE + "CheckForUpdate", RequestNamespace = NAMESPACE, ResponseNamespace = NAMESPACE, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public ApplicationInfoResponse CheckForUpdate(string applicationName, VersionRequest version)
        {
            object[] results = Invoke("CheckForUpdate", new object[] { applicationName, version });
            // With the wrapped parameter style, results[0] is the method's return value.
            return (ApplicationInfoResponse)results[0];
        }

        public void CheckForUpdateAsync(string applicationName, VersionRequest version)
        {
            // The completion delegate is made on the first async call and reused for later ones.
            if (_checkForUpdateOperationCompleted == null)
            {
                _checkForUpdateOperationCompleted = OnCheckForUpdateOperationCompleted;
            }
            // No user state is passed, so UserState in the completed event is null.
            InvokeAsync("CheckForUpdate", new object[] { applicationName, version }, _checkForUpdateOperationCompleted, null);
        }

        private void OnCheckForUpdateOperationCompleted(object arg)
        {
            // With no handler subscribed, the result of the async call, even an error, is dropped.
            if (CheckForUpdateCompleted != null)
            {
                var invokeArgs = (InvokeCompletedEventArgs)arg;
                CheckForUpdateCompleted(this, new CheckForUpdateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [SoapDocumentMethod(NAMESPACE + "RegisterLicense", RequestNamespace = NAMESPACE, ResponseNamespace = NAMESPACE, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public bool RegisterLicense(RegisterDataRequest registerData)
        {
            object[] results = Invoke("RegisterLicense", new object[] { registerData });
            // results[0] holds the service's bool answer.
            return (bool)results[0];
        }

        public void RegisterLicenseAsync(RegisterDataRequest registerData)
        {
            // Made once and reused, as for CheckForUpdateAsync.
            if (_registerLicenseOperationCompleted == null)
            {
                _registerLicenseOperationCompleted = OnRegisterLicenseOperationCompleted;
            }
            InvokeAsync("RegisterLicense", new object[] { registerData }, _registerLicenseOperationCompleted, null);
        }

        private void OnRegisterLicenseOperationCompleted(object arg)
        {
            if (RegisterLicenseCompleted != null)
            {
                var invokeArgs = (InvokeCompletedEventArgs)arg;
                RegisterLicenseCompleted(this, new RegisterLicenseCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }

    public class CheckForUpdateCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] _results;

        internal CheckForUpdateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            _results = results;
        }

        public ApplicationInfoResponse Result
        {
            get
            {
                // Throws if the call failed or was cancelled, so _results is read only for a
                // completed call.
                RaiseExceptionIfNecessary();
                return (ApplicationInfoResponse)_results[0];
            }
        }
    }

    public class RegisterLicenseCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] _results;

        internal RegisterLicenseCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            _results = results;
        }

        public bool Result
        {
            get
            {
                // Throws on error or cancel before the results are read, as in
                // CheckForUpdateCompletedEventArgs.
                RaiseExceptionIfNecessary();
                return (bool)_results[0];
            }
        }
    }
}
