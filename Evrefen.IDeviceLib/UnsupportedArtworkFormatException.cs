/*
 * Signals an artwork image size with no supported format, under a fixed category text.
 */
namespace Evrefen.IDeviceLib
{
	public class UnsupportedArtworkFormatException : BaseSharePodLibException
	{
		public UnsupportedArtworkFormatException(uint imageSize)
			: base("The artwork format (size " + imageSize + ") is not currently supported.")
		{
			this.Category = "Unsupported Artwork format.";
		}
	}
}
