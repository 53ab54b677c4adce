/*
 * Writes the tag fields of an AudioTrack into an existing audio file through ATL's Track, which
 * reads the file and saves the assigned fields back. Bitrate, duration, sample rate, codec and VBR
 * values are not copied from the given track.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Evrefen.Media;
using ATLTrack = ATL.Track;
namespace Evrefen.MediaToolkit
{
    /// <summary>
    /// Provides mechanisms for writing ID3 tags to a media file.
    /// </summary>
    public sealed class Id3Writer : IId3Writer
    {
        async Task<bool> IId3Writer.WriteAsync(string audioFilePath, AudioTrack track)
        {
            // The file check runs before the null check, so a missing file with a null track
            // throws FileNotFoundException.
            if(File.Exists(audioFilePath) == false)
                throw new FileNotFoundException($"The file {audioFilePath} could not be found.", audioFilePath);
            if(track == null)
                throw new ArgumentNullException(nameof(track));
            // The file's current tags are loaded first, and only the fields listed below are
            // replaced.
            var atlTrack = new ATLTrack(audioFilePath)
            {
                Artist = track.Artist,
                Album = track.Album,
                Genre = track.Genre,
                AlbumArtist = track.AlbumArtist,
                AdditionalFields = track.AdditionalFields,
                Comment = track.Comment,
                Composer = track.Composer,
                Conductor = track.Conductor,
                Copyright = track.Copyright,
                Date = track.Date,
                Description = track.Description,
                DiscNumber = track.DiscNumber,
                DiscTotal = track.DiscTotal,
                OriginalAlbum = track.OriginalAlbum,
                OriginalArtist = track.OriginalArtist,
                Popularity = track.Popularity,
                Publisher = track.Publisher,
                PublishingDate = track.PublishingDate,
                Title = track.Title,
                TrackNumber = track.TrackNumber,
                TrackTotal = track.TrackTotal,
                Year = track.Year,
            };
            // Save runs synchronously on the caller's thread, and its boolean result is returned
            // as an already completed task.
            return await Task.FromResult(atlTrack.Save());
        }
    }
}
