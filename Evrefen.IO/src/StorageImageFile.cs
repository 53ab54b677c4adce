/*
 * Loads a JPG or PNG StorageFile into an in-memory System.Drawing image, either at full size or
 * scaled so its longer side equals a given size. Each public factory rejects a null or missing
 * file, filters on the lowercased DisplayType, then builds a new instance over the same folder and
 * name and fills Image, Height and Width through a private Create method. Both Create methods open
 * the file once, read its image properties from that stream, decode, optionally rotate, copy into
 * a new Bitmap and dispose the decoded original.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading.Tasks;

namespace Evrefen.IO
{
    public sealed class StorageImageFile : StorageFile
    {
        /// <summary>
        /// Image stays null for instances made only through the constructor; SaveAsync allows for
        /// that.
        /// </summary>
        public Image Image { get; private set; }
        /// <summary>
        /// Height and Width stay 0 for an empty file, even though Image is then a 1x1 bitmap.
        /// </summary>
        public uint Height { get; private set; }
        public uint Width { get; private set; }


        public StorageImageFile(StorageFolder storageFolder, string fileName) 
            : base(storageFolder, fileName)
        { }

        public static async Task<StorageImageFile> GetImageAsync(
            StorageFile file,
            bool rotateToNormal = false)
        {
            if (file == null)
                throw new System.ArgumentNullException(nameof(file));
            else if (!await file.ExistsAsync())
                throw new System.IO.FileNotFoundException($"The file { file.Name } could not be found.");
            // Matching is case-insensitive, so ".JPG" passes, while ".jpeg" or any other value
            // throws FileFormatException.
            switch(file.DisplayType.ToLowerInvariant())
            {
                case ".jpg":
                case ".png":
                    var newFile = new StorageImageFile(file.StorageFolder, file.Name);
                    await newFile.CreateImageAsync(file, rotateToNormal);
                    return newFile;
                default:
                    throw new System.IO.FileFormatException($"Only JPG and PNG file are supported. The given file { file.Name } does not fit.");
            }
        }

        public static async Task<StorageImageFile> GetScaledImageAsThumbnailAsync(
            StorageFile file,
            uint size,
            bool rotateToNormal = false)
        {
            if (file == null)
                throw new System.ArgumentNullException(nameof(file));
            else if (!await file.ExistsAsync())
                throw new System.IO.FileNotFoundException($"The file { file.Name } could not be found.");
            switch (file.DisplayType.ToLowerInvariant())
            {
                case ".jpg":
                case ".png":
                    var newFile = new StorageImageFile(file.StorageFolder, file.Name);
                    await newFile.CreateThumbnailImageAsync(file, size, rotateToNormal);
                    return newFile;
                default:
                    throw new System.IO.FileFormatException($"Only JPG and PNG file are supported. The given file { file.Name } does not fit.");
            }
        }

        public static async Task<StorageImageFile> GetScaledImageAsThumbnailAsync(
            string filePath,
            uint size,
            bool rotateToNormal = false)
        {
            if (filePath == null)
                throw new System.ArgumentNullException(nameof(filePath));
            // The file is resolved first, then the StorageFile overload repeats the existence and
            // type checks.
            return await GetScaledImageAsThumbnailAsync( await GetFileFromPathAsync(filePath), size, rotateToNormal);
        }
        public Task SaveAsync(string filePath)
        {
            // Save runs synchronously. With Image null nothing is written, and a completed task is
            // still returned.
            Image?.Save(filePath);
            return Task.CompletedTask;
        }

        private async Task CreateImageAsync(StorageFile file, bool rotateToNormal)
        {
            using (var stream = await file.OpenReadAsync())
            {
                // An empty file yields a 1x1 placeholder bitmap instead of a decoding failure.
                if (stream.Length == 0)
                {
                    Image = new Bitmap(1, 1);
                    return;
                }
                var properties = await file.GetImagePropertiesAsync(stream);
                Image originalImage = Image.FromStream(stream);
                if (rotateToNormal)
                    originalImage = RotateToNormal(originalImage, properties.Orientation);
                // Dimensions are read after rotation, so a 90 or 270 degree turn swaps them
                // compared with the stored pixels.
                Height = (uint)originalImage.Height;
                Width = (uint)originalImage.Width;
                // Copying into a new Bitmap frees the image from the stream it was decoded from.
                // GDI+ needs that stream for the decoded image's lifetime, so the copy is what
                // allows the original to be disposed and the stream closed.
                Image = new Bitmap(originalImage);
                originalImage.Dispose();
            }
        }

        private async Task CreateThumbnailImageAsync(StorageFile file, uint maxSize, bool rotateToNormal)
        {
            using (var stream = await file.OpenReadAsync())
            {
                if (stream.Length == 0)
                {
                    Image = new Bitmap(1, 1);
                    return;
                }
                var properties = await file.GetImagePropertiesAsync(stream);
                Image originalImage = Image.FromStream(stream);
                if (rotateToNormal)
                    originalImage = RotateToNormal(originalImage, properties.Orientation);
                // For a 4000x3000 image with maxSize 200, Height = 200 * 0.75 = 150 and Width =
                // 200. For 3000x4000 the values swap. A square image takes the else branch, giving
                // 200x200. Fractions are truncated by the cast.
                if (originalImage.Height > originalImage.Width)
                {
                    Height = maxSize;
                    Width = (uint)(maxSize * ((double)originalImage.Width / originalImage.Height));
                }
                else
                {
                    Height = (uint)(maxSize * ((double)originalImage.Height / originalImage.Width));
                    Width = maxSize;
                }
                // Below 100 the GDI+ thumbnail call is used, which may return an embedded
                // thumbnail. Larger sizes resample through the Bitmap constructor.
                if (maxSize < 100)
                    Image = originalImage.GetThumbnailImage((int)Width, (int)Height, null, System.IntPtr.Zero);
                else
                    Image = new Bitmap(originalImage, (int)Width, (int)Height);
                originalImage.Dispose();
            }
        }

        /// <summary>
        /// RotateFlip changes the image in place and the same instance is returned. Only the three
        /// pure rotations are handled; any other orientation leaves the image unchanged.
        /// </summary>
        private Image RotateToNormal(Image image, Orientation orientation)
        {
            switch (orientation)
            {
                case Orientation.Rotate180:
                    image.RotateFlip(RotateFlipType.Rotate180FlipNone);
                    break;
                case Orientation.Rotate270:
                    image.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    break;
                case Orientation.Rotate90:
                    image.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    break;
                default:
                    break;
            }
            return image;
        }
    }
}
