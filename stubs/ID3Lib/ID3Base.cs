// Stand-in for ID3Lib.ID3Base: the base of the tag readers, with the genre list and the MPEG audio
// header fields of the file (read over TagLibSharp; null where the file has no MPEG header).
using System.Linq;

namespace ID3Lib
{
    public enum MPEGVersion { Reserved, V1, V2, V25 }

    public enum Layer { Reserved, I, II, III }

    public enum ChannelMode { Stereo, Joint, Mono2Channels, Mono }

    public enum Copyright { NotCopyrighted, Copyrighted }

    public enum ProtectionType { NoProtection, ProtectedByCRC }

    public class ID3Base
    {
        /// <summary>The standard genre names.</summary>
        public static string[] Genres
        {
            get { return TagLib.Genres.Audio; }
        }

        public int? Bitrate { get; private set; }
        public bool? IsVariableBitrate { get; private set; }
        public int? Frequency { get; private set; }
        public MPEGVersion? MPEGVersion { get; private set; }
        public Layer? Layer { get; private set; }
        public Copyright? Copyright { get; private set; }
        public ChannelMode? ChannelMode { get; private set; }
        public ProtectionType? Protection { get; private set; }

        /// <summary>Takes the header fields from the file's first MPEG audio codec.</summary>
        protected void ReadMPEGHeader(TagLib.File file)
        {
            var headers = file.Properties == null ? new TagLib.Mpeg.AudioHeader[0] : file.Properties.Codecs.OfType<TagLib.Mpeg.AudioHeader>().ToArray();
            if (headers.Length == 0)
                return;
            var header = headers[0];
            Bitrate = header.AudioBitrate * 1000;
            IsVariableBitrate = header.XingHeader.Present || header.VBRIHeader.Present;
            Frequency = header.AudioSampleRate;
            MPEGVersion = header.Version == TagLib.Mpeg.Version.Version1 ? ID3Lib.MPEGVersion.V1
                : header.Version == TagLib.Mpeg.Version.Version2 ? ID3Lib.MPEGVersion.V2
                : header.Version == TagLib.Mpeg.Version.Version25 ? ID3Lib.MPEGVersion.V25 : ID3Lib.MPEGVersion.Reserved;
            Layer = header.AudioLayer >= 1 && header.AudioLayer <= 3 ? (Layer)header.AudioLayer : ID3Lib.Layer.Reserved;
            Copyright = header.IsCopyrighted ? ID3Lib.Copyright.Copyrighted : ID3Lib.Copyright.NotCopyrighted;
            ChannelMode = header.ChannelMode == TagLib.Mpeg.ChannelMode.JointStereo ? ID3Lib.ChannelMode.Joint
                : header.ChannelMode == TagLib.Mpeg.ChannelMode.DualChannel ? ID3Lib.ChannelMode.Mono2Channels
                : header.ChannelMode == TagLib.Mpeg.ChannelMode.SingleChannel ? ID3Lib.ChannelMode.Mono : ID3Lib.ChannelMode.Stereo;
            Protection = header.IsProtected ? ProtectionType.ProtectedByCRC : ProtectionType.NoProtection;
        }
    }
}
