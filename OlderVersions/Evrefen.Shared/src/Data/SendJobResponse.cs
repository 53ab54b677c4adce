/*
 * Message contract reporting a sent job's result.
 */
using System.Diagnostics.CodeAnalysis;
using System.ServiceModel;

namespace Evrefen.Shared.Data
{
    [MessageContract]
    public class SendJobResponse
    {
        private bool? _success;

        [MessageBodyMember]
        public bool Success
        {
            get
            {
                // If Success was never set, it is computed once from ErrorReason being blank and
                // cached, so a later change to ErrorReason no longer affects it.
                if (!_success.HasValue)
                    _success = string.IsNullOrWhiteSpace(ErrorReason);
                return _success.Value;
            }
            set { _success = value; }
        }

        [MessageBodyMember]
        public string ErrorReason { get; set; }
    }
}
