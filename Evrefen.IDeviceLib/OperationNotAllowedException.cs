/*
 * Exception for refused operations, tagged with a fixed Category text in its only constructor.
 */
namespace Evrefen.IDeviceLib
{
    public class OperationNotAllowedException : BaseSharePodLibException
    {
        public OperationNotAllowedException(string message)
            : base(message)
        {
            Category = "Operation not allowed";
        }
    }
}
