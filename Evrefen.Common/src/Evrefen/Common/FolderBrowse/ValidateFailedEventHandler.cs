/*
 * Handler signature that delivers ValidateFailedEventArgs when validation fails.
 */
namespace Evrefen.Common.FolderBrowse
{
    public delegate void ValidateFailedEventHandler(object sender, ValidateFailedEventArgs args);
}
