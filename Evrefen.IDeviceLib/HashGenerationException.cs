/*
 * Exception for failed database hash generation, tagged with a fixed Category text.
 */
namespace Evrefen.IDeviceLib
{
    public class HashGenerationException : BaseSharePodLibException
    {
        public HashGenerationException(string message)
            : base(message)
        {
            Category = "iPod database hash generation failed";
        }
    }
}
