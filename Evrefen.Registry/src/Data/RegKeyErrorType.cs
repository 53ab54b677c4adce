namespace Evrefen.Registry.Data
{
    /// <summary>
    /// Why a registry entry was found faulty. The names are also the resource keys of the texts
    /// the error lists show.
    /// </summary>
    public enum RegKeyErrorType
    {
        Undefined,
        FileNotFound,
        UnusedKey,
        CrossReferenceNotFound,
        DirectoryNotFound,
        TooFewElements,
        NoneUninstallString,
        KeyNotFound,
        IsInTempDirectory,
        FileIsEmpty
    }
}
