/*
 * Handler signature for a change of folder selection, carrying FolderSelChangedEventArgs.
 */
namespace Evrefen.Common.FolderBrowse
{
    public delegate void FolderSelChangedEventHandler(object sender, FolderSelChangedEventArgs e);
}
