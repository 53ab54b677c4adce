/*
 * Turns optional media search fields into a Filter array for querying the device media database.
 * Title, artist and album become PartOf filters, and Year and GenreID become two-argument filters.
 * The chosen media types become OR-grouped filters, whose column names and values depend on the
 * major firmware version reported by the DeviceManager singleton. The array is rebuilt on each
 * read of DeserializationFilter, so it reflects the current property values and the current device
 * instance.
 */
using System;
using System.Collections.Generic;
using Evrefen.Serialization.Helper;

namespace Evrefen.IPhoneLib.Data
{
    [Serializable]
    public class MediaSearchCriterias : ISearchCriterias
    {
        #region Properties

        /// <summary>
        /// Multimedia title (in itdb 'Title').
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Multimedia artist (in itdb 'Artist').
        /// </summary>
        public string Artist { get; set; }

        /// <summary>
        /// Multimedia album (in itdb 'Album Name').
        /// </summary>
        public string Album { get; set; }

        /// <summary>
        /// Multimedia year (in itdb 'Year').
        /// </summary>
        public int? Year { get; set; }

        /// <summary>
        /// Compared against the genre_id column when set; null adds no filter.
        /// </summary>
        public long? GenreID { get; set; }

        private MediaType[] _mediaTypes;
        /// <summary>
        /// Array multimedia types (in itdb 'Media Files'). Is used as optional search criteria,
        /// e.g. for <see cref="MultimediaManager.GetEntries"/> method.
        /// </summary>
        public MediaType[] MediaTypes
        {
            // A null backing field reads as a new empty array, so callers can test Length without
            // a null check; that empty array is not stored back.
            get { return _mediaTypes ?? new MediaType[] { }; }
            set { _mediaTypes = value; }
        }

        /// <summary>
        /// Search criteria array which can be used with <see cref="IDatabaseAccess.GetEntries(Filter[])"/> method 
        /// </summary>
        public Filter[] DeserializationFilter
        {
            // Filters are added in a fixed order: title, year, artist, album, genre, then media
            // types. Null or empty strings and unset numbers add nothing, so with no criteria and
            // no media types the result is an empty array.
            get
            {
                var filters = new List<Filter>();

                if (!string.IsNullOrEmpty(Title))
                    filters.Add(new Filter("title", Title, FilterType.PartOf));

                // Year and GenreID use the two-argument Filter form and not the PartOf type given
                // to the text fields.
                if (Year.HasValue)
                    filters.Add(new Filter("year", Year));

                if (!string.IsNullOrEmpty(Artist))
                    filters.Add(new Filter("artist", Artist, FilterType.PartOf));

                if (!string.IsNullOrEmpty(Album))
                    filters.Add(new Filter("album", Album, FilterType.PartOf));

                if (GenreID.HasValue)
                    filters.Add(new Filter("genre_id", GenreID));

                // GetInstance is called on each evaluation, so the version check below follows
                // whichever instance is current at that moment.
                DeviceManager iDevice = DeviceManager.GetInstance();

                // Without a device instance the firmware version is unknown, and without media
                // types there is nothing to map, so only the field filters are returned.
                if (iDevice == null || MediaTypes.Length == 0)
                    return filters.ToArray();

                /*
                 * use the 'is_xxx' filters in all firmware version < 5
                 * the 'media_kind' was introduced in firmware 5
				*/
                if (iDevice.SystemVersion.ProductVersion.Major < 5)
                {
                    // All media type filters share the group "MediaType" with OperatorType.OR. A
                    // row then matches any one chosen type instead of having to match all of them.
                    foreach (var mapping in MediaTypes)
                    {
                        // Each selected type adds its own is_ column set to 1, so a type listed
                        // twice in the array adds the same filter twice.
                        switch (mapping)
                        {
                            case MediaType.AudioBook:
                                filters.Add(new Filter("is_audio_book", 1)
                                {
                                    Operator = OperatorType.OR,
                                    OperatorGroupName = "MediaType"
                                });
                                break;

                            case MediaType.Song:
                                filters.Add(new Filter("is_song", 1)
                                {
                                    Operator = OperatorType.OR,
                                    OperatorGroupName = "MediaType"
                                });
                                break;

                            case MediaType.Movie:
                                filters.Add(new Filter("is_movie", 1)
                                {
                                    Operator = OperatorType.OR,
                                    OperatorGroupName = "MediaType"
                                });
                                break;

                            case MediaType.MusicVideo:
                                filters.Add(new Filter("is_music_video", 1)
                                {
                                    Operator = OperatorType.OR,
                                    OperatorGroupName = "MediaType"
                                });
                                break;

                            case MediaType.PodCast:
                                filters.Add(new Filter("is_podcast", 1)
                                {
                                    Operator = OperatorType.OR,
                                    OperatorGroupName = "MediaType"
                                });
                                break;

                            case MediaType.Rental:
                                filters.Add(new Filter("is_rental", 1)
                                {
                                    Operator = OperatorType.OR,
                                    OperatorGroupName = "MediaType"
                                });
                                break;

                            case MediaType.Ringtone:
                                filters.Add(new Filter("is_ringtone", 1)
                                {
                                    Operator = OperatorType.OR,
                                    OperatorGroupName = "MediaType"
                                });
                                break;

                            case MediaType.TVShow:
                                filters.Add(new Filter("is_tv_show", 1)
                                {
                                    Operator = OperatorType.OR,
                                    OperatorGroupName = "MediaType"
                                });
                                break;
                            case MediaType.VoiceMemo:
                                filters.Add(new Filter("is_voice_memo", 1)
                                {
                                    Operator = OperatorType.OR,
                                    OperatorGroupName = "MediaType"
                                });
                                break;
                        }
                    }
                }
                else
                {
                    // From major version 5 the switch has cases only for Song, AudioBook, Movie
                    // and MusicVideo; any other selected type adds no filter on these devices.
                    foreach (var mapping in MediaTypes)
                    {
                        switch (mapping)
                        {
                            // Song, Movie and MusicVideo map to media_kind values 1, 2 and 32 in
                            // the shared OR group, so {Song, Movie} on version 6 adds media_kind=1
                            // OR media_kind=2.
                            case MediaType.Song:
                                filters.Add(new Filter("media_kind", 1)
                                {
                                    Operator = OperatorType.OR,
                                    OperatorGroupName = "MediaType"
                                });
                                break;

                            // AudioBook is matched through a separate flag column and not a
                            // media_kind value, but it joins the same OR group.
                            case MediaType.AudioBook:
                                filters.Add(new Filter("is_audible_audio_book", 1)
                                {
                                    Operator = OperatorType.OR,
                                    OperatorGroupName = "MediaType"
                                });
                                break;

                            case MediaType.Movie:
                                filters.Add(new Filter("media_kind", 2)
                                {
                                    Operator = OperatorType.OR,
                                    OperatorGroupName = "MediaType"
                                });
                                break;

                            case MediaType.MusicVideo:
                                filters.Add(new Filter("media_kind", 32)
                                {
                                    Operator = OperatorType.OR,
                                    OperatorGroupName = "MediaType"
                                });
                                break;
                        }
                    }
                }
                // For example, Title "Live", Year 2010 and MediaTypes {Song} on a device with
                // major version 4 yield title, year and is_song=1 filters, in that order.
                return filters.ToArray();
            }
        }
        #endregion
    }
}
