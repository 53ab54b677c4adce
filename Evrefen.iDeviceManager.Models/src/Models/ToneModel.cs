/*
 * Carries a tone's metadata, its device and local file paths and its playback state, with an
 * editing subtype that adds a visibility flag and a start and end time. FileName, Path and
 * LocalFileExtension are computed from FilePath or LocalFilePath on every read rather than stored.
 * Tones sort by an ordinal comparison of their string Id.
 */
using System;

namespace Evrefen.iDeviceManager.Models
{
    public class ToneEditModel : ToneModel
    {
        public bool Show
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public TimeSpan AudioStart
        {
            get => GetValue<TimeSpan>();
            set => SetValue(value);
        }
        
        public TimeSpan AudioEnd
        {
            get => GetValue<TimeSpan>();
            set => SetValue(value);
        }
    }
    
    public class ToneModel : App.NotifyPropertyChanged, IComparable<ToneModel>
    {
        public string Id
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        /// <summary>
        /// Takes the last path segment, so a/b/x.m4r gives x.m4r, and a null FilePath gives null.
        /// </summary>
        public string FileName => System.IO.Path.GetFileName(FilePath);

        /// <summary>
        /// Takes the directory part and swaps backslashes for forward slashes; the ?. keeps null
        /// when there is no directory part, as for a null or root path, instead of throwing.
        /// </summary>
        public string Path => System.IO.Path.GetDirectoryName(FilePath)?.Replace(@"\", "/");

        public string FilePath
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string Title
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string Artist
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string AlbumArtist
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string Album
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string Genre
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string Duration
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public TimeSpan DurationTime
        {
            get => GetValue<TimeSpan>();
            set => SetValue(value);
        }

        public bool IsPlaying
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }
        
        public string LocalFilePath
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        /// <summary>
        /// The result includes the leading dot, as in .mp3, and is empty when the name has no
        /// extension.
        /// </summary>
        public string LocalFileExtension => System.IO.Path.GetExtension(LocalFilePath);

        public int CompareTo(ToneModel other)
        {
            if (other == null) return 1;
            // Compares char codes, so "10" sorts before "9" and uppercase before lowercase; a null
            // Id sorts before any non-null Id.
            return String.CompareOrdinal(Id, other.Id);
        }
    }
}
