/*
 * Maps one row of the item_playback table, which holds an item's start and stop times, volume,
 * equalizer preset and audio format details, keyed by the item_pid shared with its media data. The
 * static Deserialize overloads load every row or the one row whose key equals an IMediaData's ID.
 * Serialize passes the object to the serializer without a mode.
 */
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;
using System;

namespace Evrefen.IDeviceLib.Data.iOS8
{
    [Serializable]
    [Table(TableName = "item_playback")]
    class MediaPlayback : MediaCacheBase, IMediaPlayback, ICloneable, ISerialize
    {
        /// <summary>
        /// Nullable, so an unsaved row has no key yet.
        /// </summary>
        [MappingField(IsPrimaryKey = true, FieldName = "item_pid")]
        public long? ID { get; set; }

        [MappingField(FieldName = "start_time_ms")]
        public float StartTime_Milliseconds { get; set; }

        [MappingField(FieldName = "stop_time_ms")]
        public float StopTime_Milliseconds { get; set; }

        [MappingField(FieldName = "relative_volume")]
        public int? RelativeVolume { get; set; }

        [MappingField(FieldName = "eq_preset")]
        public string EQ_Preset { get; set; }

        [MappingField(FieldName = "audio_format")]
        public int AudioFormat { get; set; }

        [MappingField(FieldName = "sample_rate")]
        public int SampleRate { get; set; }

        [MappingField(FieldName = "duration")]
        public int Duration { get; set; }

        [MappingField]
        public string Format { get; set; }

        [MappingField(FieldName = "codec_type")]
        public uint Codec { get; set; }

        [MappingField(FieldName = "codec_subtype")]
        public uint Codec_Subtype { get; set; }

        internal MediaPlayback(IDataAccess dataAccess)
            : base(dataAccess)
        { }

        public void Serialize()
        {
            Manager.Serializer.Serialize(this);
        }

        internal static MediaPlayback[] Deserialize(IDataAccess dataAccess)
        {
            return dataAccess.Serializer.DeserializeArray<MediaPlayback>();
        }

        internal static MediaPlayback Deserialize(IDataAccess dataAccess, IMediaData mediaData)
        {
            if (mediaData == null)
                throw new ArgumentNullException("mediaData");

            // Rejects a null argument before querying, then looks the row up by the media data's
            // ID.
            return dataAccess.Serializer.Deserialize<MediaPlayback>(new Filter("item_pid", mediaData.ID));
        }

        public object Clone()
        {
            // The shallow copy keeps ID, so the clone still refers to the same row.
            return MemberwiseClone();
        }
    }
}
