/*
 * Serializable base response giving success and an error reason; JobResponse inherits it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace Evrefen.Shared.Data
{
    [Serializable, DataContract]
    public class SimpleResponse
    {
        private bool? _success;

        [DataMember]
        public bool Success
        {
            get
            {
                // Unless set, Success is derived on first read: a null, empty or whitespace
                // ErrorReason gives true, any text gives false, and that result is cached.
                if (!_success.HasValue)
                    _success = string.IsNullOrWhiteSpace(ErrorReason);
                return _success.Value;
            }
            set { _success = value; }
        }

        [DataMember]
        public string ErrorReason { get; set; }
    }
}
