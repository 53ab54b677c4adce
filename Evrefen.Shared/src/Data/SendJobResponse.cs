/*
 * Message contract reporting success or an error text.
 */
using System.ServiceModel;

namespace Evrefen.Shared.Data
{
    [MessageContract]
    public class SendJobResponse
    {
        private bool ? _success;

        [MessageBodyMember]
        public bool Success { get { if (!_success.HasValue) _success = string.IsNullOrWhiteSpace(ErrorReason); return _success.Value; } set { _success=value; } }

        [MessageBodyMember]
        public string ErrorReason { get; set; }
    }
}
