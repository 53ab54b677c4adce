using System.Text;

namespace Evrefen.IDeviceManager.Media
{
	/// <summary>
	/// This enumeration represents the different output format choices provided by
	/// the conversion UI.
	/// </summary>
	public enum OutputFormat : byte
	{
		/// <summary>
		/// M4R reuses the AAC encoder, differing only by extension.
		/// </summary>
		[OutputFormatDetails(Extension = ".aac", Encoder = "AAC Encoder")]
		AAC = 0,

		[OutputFormatDetails(Extension = ".m4r", Encoder = "AAC Encoder")]
		M4R = 1,

		[OutputFormatDetails(Extension = ".mp3", Encoder = "MP3 Encoder")]
		MP3 = 2,

		[OutputFormatDetails(Extension = ".aiff", Encoder = "AIFF Encoder")]
		AIFF = 3,

		[OutputFormatDetails(Extension = ".wav", Encoder = "WAV Encoder")]
		WAV = 4
	}
}
