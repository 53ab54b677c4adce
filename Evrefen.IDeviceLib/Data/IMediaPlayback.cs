using System;

namespace Evrefen.IDeviceLib.Data
{
    /// <summary>
    /// Members shared by the entity classes of every iOS version that implement it.
    /// </summary>
    public interface IMediaPlayback
    {
        int AudioFormat { get; }
        uint Codec { get; }
        uint Codec_Subtype { get; }
        int Duration { get; }
        string EQ_Preset { get; }
        string Format { get; }
        long? ID { get; }
        int? RelativeVolume { get; }
        int SampleRate { get; }
        float StartTime_Milliseconds { get; }
        float StopTime_Milliseconds { get; }
    }
}
