using System.Collections.Generic;

namespace Evrefen.MobileDevice.Backup
{
    /// <summary>
    /// The outcome of a backup service call: successful while no error was added.
    /// </summary>
    public sealed class ServiceResult
    {
        public Dictionary<ServiceErrors, string> Errors { get; } = new Dictionary<ServiceErrors, string>();

        public bool Success => Errors.Count == 0;

        /// <summary>
        /// Adds an error; a second error of the same kind replaces the message of the first.
        /// </summary>
        public void AddError(ServiceErrors error, string message)
        {
            Errors[error] = message;
        }

        public void AddErrors(IDictionary<ServiceErrors, string> errors)
        {
            foreach (var error in errors)
                AddError(error.Key, error.Value);
        }
    }
}
