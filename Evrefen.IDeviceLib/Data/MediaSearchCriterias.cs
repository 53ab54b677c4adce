/*
 * Turns optional media search fields into Filter objects for the deserializer. Title, artist and
 * album match as substrings, while year and genre match exactly. The requested media types become
 * OR filters in a group named "MediaType". Which columns the type filters use depends on the major
 * version of the current device. With no device instance or no media types, only the field filters
 * are returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data
{
    [Serializable]
    public class MediaSearchCriterias : ISearchCriterias
    {
        /// <summary>
        /// May be null. The MediaTypes getter hides that by returning an empty array.
        /// </summary>
        private MediaType[] _mediaTypes;

        public string Title
        {
            get;
            set;
        }

        public string Artist
        {
            get;
            set;
        }

        public string Album
        {
            get;
            set;
        }

        public int? Year
        {
            get;
            set;
        }

        public long? GenreID
        {
            get;
            set;
        }

        public MediaType[] MediaTypes
        {
            get
            {
                return _mediaTypes ?? new MediaType[0];
            }
            set
            {
                _mediaTypes = value;
            }
        }

        /// <summary>
        /// Field filters come first, then type filters. Each type filter carries Operator OR and
        /// OperatorGroupName "MediaType" so that the types are grouped together; for example, Song
        /// plus PodCast should match media of either type.
        /// </summary>
        public Filter[] DeserializationFilter
        {
            get
            {
                List<Filter> filters = new List<Filter>();

                // Unlike the mail criteria, only null or empty strings are skipped here, so
                // whitespace-only text still adds a filter.
                if (!String.IsNullOrEmpty(Title))
                {
                    filters.Add(new Filter("title", Title, FilterType.PartOf));
                }

                if (Year.HasValue)
                {
                    filters.Add(new Filter("year", Year));
                }

                if (!String.IsNullOrEmpty(Artist))
                {
                    filters.Add(new Filter("artist", Artist, FilterType.PartOf));
                }

                if (!String.IsNullOrEmpty(Album))
                {
                    filters.Add(new Filter("album", Album, FilterType.PartOf));
                }

                if (GenreID.HasValue)
                {
                    filters.Add(new Filter("genre_id", GenreID));
                }

                // The device is read after the field filters, so those are kept even when it is
                // null.
                var device = Device.GetInstance();

                if (device == null || MediaTypes.Length == 0)
                {
                    return filters.ToArray();
                }
                else if (device.ProductVersion.Major < 5)
                {
                    foreach (MediaType mType in MediaTypes)
                    {
                        switch (mType)
                        {
                            case MediaType.AudioBook:
                                filters.Add(new Filter("is_audio_book", 1) { Operator = OperatorType.OR, OperatorGroupName = "MediaType" });
                                break;

                            case MediaType.Movie:
                                filters.Add(new Filter("is_movie", 1) { Operator = OperatorType.OR, OperatorGroupName = "MediaType" });
                                break;

                            case MediaType.MusicVideo:
                                filters.Add(new Filter("is_music_video", 1) { Operator = OperatorType.OR, OperatorGroupName = "MediaType" });
                                break;

                            case MediaType.PodCast:
                                filters.Add(new Filter("is_podcast", 1) { Operator = OperatorType.OR, OperatorGroupName = "MediaType" });
                                break;

                            case MediaType.Rental:
                                filters.Add(new Filter("is_rental", 1) { Operator = OperatorType.OR, OperatorGroupName = "MediaType" });
                                break;

                            case MediaType.Ringtone:
                                filters.Add(new Filter("is_ringtone", 1) { Operator = OperatorType.OR, OperatorGroupName = "MediaType" });
                                break;

                            case MediaType.Song:
                                filters.Add(new Filter("is_song", 1) { Operator = OperatorType.OR, OperatorGroupName = "MediaType" });
                                break;

                            case MediaType.TVShow:
                                filters.Add(new Filter("is_tv_show", 1) { Operator = OperatorType.OR, OperatorGroupName = "MediaType" });
                                break;

                            case MediaType.VoiceMemo:
                                filters.Add(new Filter("is_voice_memo", 1) { Operator = OperatorType.OR, OperatorGroupName = "MediaType" });
                                break;
                        }
                    }
                }
                else
                {
                    // Major version 5 and later uses a single media_kind column compared with one
                    // value per type. Rental has no case here and adds nothing.
                    foreach (MediaType mType in MediaTypes)
                    {
                        switch (mType)
                        {
                            case MediaType.AudioBook:
                                filters.Add(new Filter("is_audible_audio_book", 1) { Operator = OperatorType.OR, OperatorGroupName = "MediaType" });
                                break;

                            // Movie is media_kind 2 and MusicVideo media_kind 32. The existence check
                            // keeps a type from adding the same Or filter twice.
                            case MediaType.Movie:                                
                                if (!IsFilterExists(filters, "media_kind", 2))
                                {
                                    filters.Add(new Filter("media_kind", 2) { Operator = OperatorType.OR, OperatorGroupName = "MediaType" });
                                }

                                break;

                            case MediaType.MusicVideo:                                
                                if (!IsFilterExists(filters, "media_kind", 32))
                                {
                                    filters.Add(new Filter("media_kind", 32) { Operator = OperatorType.OR, OperatorGroupName = "MediaType" });
                                }
                                break;

                            // These media_kind values have no existence check, so listing the same
                            // type twice in MediaTypes adds the same filter twice.
                            case MediaType.MP4_Video:
                                filters.Add(new Filter("media_kind", 1024) { Operator = OperatorType.OR, OperatorGroupName = "MediaType" });
                                break;

                            case MediaType.MPEG4_Video:
                                filters.Add(new Filter("media_kind", 2048) { Operator = OperatorType.OR, OperatorGroupName = "MediaType" });
                                break;

                            case MediaType.PodCast:
                                filters.Add(new Filter("media_kind", 4) { Operator = OperatorType.OR, OperatorGroupName = "MediaType" });
                                break;

                            case MediaType.TVShow:
                                filters.Add(new Filter("media_kind", 64) { Operator = OperatorType.OR, OperatorGroupName = "MediaType" });
                                break;

                            case MediaType.Ringtone:
                                filters.Add(new Filter("media_kind", 16384) { Operator = OperatorType.OR, OperatorGroupName = "MediaType" });
                                break;

                            case MediaType.VoiceMemo:
                                filters.Add(new Filter("media_kind", 1048576) { Operator = OperatorType.OR, OperatorGroupName = "MediaType" });
                                break;

                            case MediaType.Song:
                                filters.Add(new Filter("media_kind", 1) { Operator = OperatorType.OR, OperatorGroupName = "MediaType" });
                                break;
                        }
                    }
                }

                return filters.ToArray();
            }
        }

        /// <summary>
        /// Returns true if some filter already has this name, ignoring case, and a boxed int value
        /// equal to filterValue. A null sequence gives false, and a value of any other type never
        /// matches.
        /// </summary>
        private bool IsFilterExists(IEnumerable<Filter> filters, string filterName, int filterValue)
        {
            if (filters == null)
            {
                return false;
            }

            return filters.Any(f => String.Equals(f.FilterName, filterName, StringComparison.InvariantCultureIgnoreCase) && f.FilterValue is int && (int)f.FilterValue == filterValue);
        }
    }
}
