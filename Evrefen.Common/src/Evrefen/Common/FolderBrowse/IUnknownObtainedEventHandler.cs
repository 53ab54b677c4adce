/*
 * Handler signature that delivers IUnknownObtainedEventArgs to subscribers.
 */
namespace Evrefen.Common.FolderBrowse
{
    public delegate void IUnknownObtainedEventHandler(object sender, IUnknownObtainedEventArgs args);
}
