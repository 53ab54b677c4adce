/*
 * Writes an AudioTrack's tag values into an existing audio file through ATL. It loads the file's
 * current track, overwrites the editable tag fields with the supplied values and saves, and ATL's
 * save result becomes the task's bool. The work is synchronous; the Task only wraps the finished
 * result.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using ATL;
using Evrefen.Media;

namespace Evrefen.MediaToolkit
{
    public class Id3Writer : IId3Writer
    {
        async Task<bool> IId3Writer.WriteAsync(string audioFilePath, AudioTrack track)
        {
            // The file is checked before the track, so a missing file together with a null track
            // reports FileNotFoundException.
            if (!File.Exists(audioFilePath))
            {
                throw new FileNotFoundException("The file " + audioFilePath + " could not be found.", audioFilePath);
            }

            if (track == null)
            {
                throw new ArgumentNullException(nameof(track));
            }

            // Only tag fields are assigned. Bitrate, Duration, SampleRate, CodecFamily, IsVBR and
            // FilePath from the AudioTrack are not copied. Null values in the track are assigned
            // as they are.
            var atlTrack = new ATL.Track(audioFilePath)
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
                Year = track.Year
            };

            return await Task.FromResult(atlTrack.Save());
        }
    }
}
