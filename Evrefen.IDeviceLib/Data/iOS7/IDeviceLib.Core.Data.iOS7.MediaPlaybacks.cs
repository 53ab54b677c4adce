/*
 * Maps the item_playback table, which holds per-item playback settings and audio details: start
 * and stop times, relative volume, EQ preset, format, sample rate, duration and codec. Rows share
 * the item_pid key with the item table, so a playback is found from a media record's ID. Serialize
 * writes through the serializer without naming a mode, and Clone gives a shallow copy.
 */
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;
using System;

namespace Evrefen.IDeviceLib.Data.iOS7
{
    [Serializable]
    [Table(TableName = "item_playback")]
    class MediaPlayback : MediaCacheBase, IMediaPlayback, ICloneable, ISerialize
    {
        /// <summary>
        /// Uses the same key as the item table, which ties each playback row to one item instead of
        /// giving it an id of its own.
        /// </summary>
        [MappingField(IsPrimaryKey = true, FieldName = "item_pid")]
        public long? ID
        {
            get;
            set;
        }
        [MappingField(FieldName = "start_time_ms")]
        public float StartTime_Milliseconds
        {
            get;
            set;
        }
        [MappingField(FieldName = "stop_time_ms")]
        public float StopTime_Milliseconds
        {
            get;
            set;
        }
        [MappingField(FieldName = "relative_volume")]
        public int? RelativeVolume
        {
            get;
            set;
        }
        [MappingField(FieldName = "eq_preset")]
        public string EQ_Preset
        {
            get;
            set;
        }
        [MappingField(FieldName = "audio_format")]
        public Int32 AudioFormat
        {
            get;
            set;
        }
        [MappingField(FieldName = "sample_rate")]
        public Int32 SampleRate
        {
            get;
            set;
        }
        [MappingField(FieldName = "duration")]
        public Int32 Duration
        {
            get;
            set;
        }
        /// <summary>
        /// Mapped without an explicit FieldName, so the column name comes from the serializer's
        /// default for the property.
        /// </summary>
        [MappingField]
        public String Format
        {
            get;
            set;
        }
        [MappingField(FieldName = "codec_type")]
        public UInt32 Codec
        {
            get;
            set;
        }
        [MappingField(FieldName = "codec_subtype")]
        public UInt32 Codec_Subtype
        {
            get;
            set;
        }

        internal MediaPlayback(IDataAccess dataAccess)
            : base(dataAccess)
        {
        }

        public void Serialize()
        {
            // No mode is passed, so whether this inserts or updates is left to the serializer's
            // default.
            Manager.Serializer.Serialize<MediaPlayback>(this);
        }

        internal static MediaPlayback[] Deserialize(IDataAccess dataAccess)
        {
            return dataAccess.Serializer.DeserializeArray<MediaPlayback>();
        }

        internal static MediaPlayback Deserialize(IDataAccess dataAccess, IMediaData mediaData)
        {
            if (mediaData == null)
            {
                throw new ArgumentNullException("mediaData");
            }

            // Looks up the row whose item_pid equals the media record's ID. When no row exists, it
            // returns whatever the serializer yields.
            return dataAccess.Serializer.Deserialize<MediaPlayback>(
                    new Filter("item_pid", mediaData.ID));
        }

        public object Clone()
        {
            // No key-clearing copy is offered here, so a clone keeps the same ID as its source.
            return this.MemberwiseClone();
        }
    }
}
