/*
 * Exception for device initialization failures that carries an Error code, an optional message and
 * an optional inner exception. The shorter constructors chain to the three-argument one, passing
 * null for what they omit.
 */
namespace Evrefen.IDeviceLib
{
    public class InitializationException : DeviceException
    {
        public InitializationException(Error errorCode)
            : this(errorCode, null, null)
        {
            
        }

        public InitializationException(Error errorCode, string message)
            :this(errorCode, message, null)
        {
            
        }

        public InitializationException(Error errorCode, string message, System.Exception innerException)
            : base(errorCode, message, innerException)
        {

        }
    }
}
