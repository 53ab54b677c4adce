/*
 * Exception type with the standard constructors, including the protected serialization constructor
 * that, together with Serializable, lets it be serialized.
 */
using System.Runtime.Serialization;

namespace System.Windows.Locator
{
    [Serializable]
    public class AlreadyRegisteredException : Exception
    {
        #region Constructors

        public AlreadyRegisteredException() { }

        public AlreadyRegisteredException(string strMessage) : base(strMessage) { }

        public AlreadyRegisteredException(string strMessage, Exception objInnerException) : base(strMessage, objInnerException) { }

        /// <summary>
        /// Used when deserializing to rebuild the exception from SerializationInfo.
        /// </summary>
        protected AlreadyRegisteredException(SerializationInfo objSerializationInfo, StreamingContext objContext) : base(objSerializationInfo, objContext) { }

        #endregion Constructors
    }
}
