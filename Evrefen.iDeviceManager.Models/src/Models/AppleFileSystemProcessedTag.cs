namespace Evrefen.iDeviceManager.Models
{
    /// <summary>
    /// How a file uploaded from the photos page is marked as processed in the online storage
    /// (<see cref="FileSavePatternModel.MarkProcessedFilesAs"/>): not at all, with its tag, or with its tag and colour.
    /// </summary>
    public enum AppleFileSystemProcessedTag
    {
        None,
        Tag,
        TagAndColor
    }
}
