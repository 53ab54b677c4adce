namespace Evrefen.IPhoneExplorer.EvrefenWebservice
{
    using System.ComponentModel;

    using Evrefen.Web.Service.Contracts;

    public delegate void CheckForUpdateCompletedEventHandler(object sender, CheckForUpdateCompletedEventArgs e);

    public class CheckForUpdateCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] _results;

        internal CheckForUpdateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            _results = results;
        }

        /// <summary>
        /// RaiseExceptionIfNecessary throws TargetInvocationException wrapping the call's error, or
        /// InvalidOperationException if cancelled, before the result is read.
        /// </summary>
        public ApplicationInfoResponse Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return (ApplicationInfoResponse)_results[0];
            }
        }
    }
}
