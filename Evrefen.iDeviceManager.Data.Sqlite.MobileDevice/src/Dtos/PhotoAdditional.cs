namespace Evrefen.iDeviceManager.Data.Sqlite.MobileDevice.Dtos
{
    /// <summary>
    /// The additional attributes of a photo (ZADDITIONALASSETATTRIBUTES): its original file size.
    /// </summary>
    public sealed class PhotoAdditional
    {
        public int Id { get; set; }

        public long Length { get; set; }

        public override string ToString() => $"{Id}; {Length}";
    }
}
