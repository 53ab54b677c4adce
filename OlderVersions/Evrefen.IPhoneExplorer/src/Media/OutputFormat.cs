/*
 * Lists the audio output formats, and each format's attribute pairs a file extension with an
 * encoder name.
 */
using System.Text;


namespace Evrefen.IPhoneExplorer.Media
{
  public enum OutputFormat : byte
  {
    [OutputFormatDetails(Extension = ".aac", Encoder = "AAC Encoder")]
    AAC = 0,
    /// <summary>
    /// Reuses the AAC encoder and differs from AAC only by its extension.
    /// </summary>
    [OutputFormatDetails(Extension = ".m4r", Encoder = "AAC Encoder")]
    M4R,    //AAC
    [OutputFormatDetails(Extension = ".mp3", Encoder = "MP3 Encoder")]
    MP3,
    [OutputFormatDetails(Extension = ".aiff", Encoder = "AIFF Encoder")]
    AIFF,
    [OutputFormatDetails(Extension = ".wav", Encoder = "WAV Encoder")]
    WAV
  }
}
