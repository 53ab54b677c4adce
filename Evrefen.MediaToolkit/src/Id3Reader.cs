using System;
using System.IO;
using System.Threading.Tasks;
using Evrefen.Media;
using ATLTrack = ATL.Track;

namespace Evrefen.MediaToolkit
{
    /// <summary>
    /// A service that provides the ability to read ID3 informations from a file.
    /// </summary>
    public sealed class Id3Reader : IId3Reader
    {

        /// <summary>
        /// Reads the ID3 of tags of a media file.
        /// </summary>
        /// <remarks>This operation supports multiple file formats. So it could be possible to read ID3 data from a *.MP3 or *.M4A file.</remarks>
        /// <param name="audioFilePath">The full file name of the audio file to read from.</param>
        /// <exception cref="FileNotFoundException">The file <paramref name="audioFilePath"/> could not be found.</exception>
        /// <returns>Returns the <see cref="AudioTrack"/> instance that contains all ID3 data.</returns>
        async Task<AudioTrack> IId3Reader.ReadAsync(string audioFilePath)
        {
            // Checked before ATL opens the file, so a missing path always gives
            // FileNotFoundException with that path.
            if (File.Exists(audioFilePath) == false)
                throw new FileNotFoundException($"The file {audioFilePath} could not be found.", audioFilePath);
            // The tags are read from the file while this track object is built.
            var track = new ATLTrack(audioFilePath);
            // No awaited I/O happens here: Task.FromResult wraps a value that was already read
            // synchronously on the caller's thread.
            return await Task.FromResult(new AudioTrack
            {
                Artist = track.Artist,
                Album = track.Album,
                Genre = track.Genre,
                AlbumArtist = track.AlbumArtist,
                Bitrate = track.Bitrate,
                CodecFamily = track.CodecFamily,
                AdditionalFields = track.AdditionalFields,
                Comment = track.Comment,
                Composer = track.Composer,
                Conductor = track.Conductor,
                Copyright = track.Copyright,
                Date = track.Date,
                Description = track.Description,
                DiscNumber = track.DiscNumber,
                DiscTotal = track.DiscTotal,
                Duration = TimeSpan.FromMilliseconds(track.DurationMs),
                IsVBR = track.IsVBR,
                OriginalAlbum = track.OriginalAlbum,
                OriginalArtist = track.OriginalArtist,
                Popularity = track.Popularity,
                Publisher = track.Publisher,
                PublishingDate = track.PublishingDate,
                SampleRate = track.SampleRate,
                Title = track.Title,
                TrackNumber = track.TrackNumber,
                TrackTotal = track.TrackTotal,
                Year = track.Year,
                FilePath = audioFilePath
            });
        }

    }
}
