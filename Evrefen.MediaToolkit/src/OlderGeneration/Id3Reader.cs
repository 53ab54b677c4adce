/*
 * Reads a file's tags and technical details with ATL and copies them into an AudioTrack. All the
 * work is synchronous; the returned Task only wraps a result that is already finished.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Evrefen.Media;

namespace Evrefen.MediaToolkit
{
    public class Id3Reader : IId3Reader
    {
        async Task<AudioTrack> IId3Reader.ReadAsync(string audioFilePath)
        {
            // File.Exists returns false for a null or empty path, so those also end here with
            // FileNotFoundException rather than ArgumentNullException.
            if (!File.Exists(audioFilePath))
            {
                throw new FileNotFoundException("The file " + audioFilePath + " could not be found.", audioFilePath);
            }

            // ATL parses the file in this constructor, on the caller's thread, before anything is
            // awaited.
            var track = new ATL.Track(audioFilePath);

            // Duration is converted from milliseconds, e.g. DurationMs 215000 becomes 00:03:35.
            // FilePath is taken from the argument, not from ATL.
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
