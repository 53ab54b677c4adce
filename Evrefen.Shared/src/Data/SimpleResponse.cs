/*
 * DataContract response base holding a success flag and error text; JobResponse extends it.
 */
using System.Runtime.Serialization;

namespace Evrefen.Shared.Data
{
    [DataContract]
    public class SimpleResponse
    {
        private bool? _success;

        [DataMember]
        public bool Success { get { if (!_success.HasValue) _success = string.IsNullOrWhiteSpace(ErrorReason); return _success.Value; } set { _success = value; } }

        [DataMember]
        public string ErrorReason { get; set; }
    }
}
