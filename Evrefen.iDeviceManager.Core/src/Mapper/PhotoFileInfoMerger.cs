using Evrefen.iDeviceManager.Data;

namespace Evrefen.iDeviceManager.Mapper
{
    /// <summary>
    /// Merges what the device's photo database knows of a photo (size, place, length, orientation, dates, trash)
    /// into the photo as the application keeps it; the file's own name, path, format and thumbnail stay.
    /// </summary>
    public sealed class PhotoFileInfoMerger
    {
        public void Merge(PhotoFileInfo source, PhotoFileInfo destination)
        {
            destination.Width = source.Width;
            destination.Height = source.Height;
            destination.Duration = source.Duration;
            destination.Latitude = source.Latitude;
            destination.Longitude = source.Longitude;
            destination.Orientation = source.Orientation;
            destination.MarkedAsDeleted = source.MarkedAsDeleted;
            destination.CreateDate = source.CreateDate;
            destination.ModifiedDate = source.ModifiedDate;
            if (source.Length > 0)
            {
                destination.Length = source.Length;
            }

            foreach (var album in source.InAlbums)
            {
                if (!destination.InAlbums.Contains(album))
                {
                    destination.InAlbums.Add(album);
                }
            }
        }
    }
}
