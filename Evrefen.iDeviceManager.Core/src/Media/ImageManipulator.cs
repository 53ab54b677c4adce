namespace Evrefen.iDeviceManager.Media
{
    /// <summary>
    /// Registered by the container (IoC.Registry) for the image work of the pages; no caller in this code base
    /// asks it for anything, so it has no members yet.
    /// </summary>
    public sealed class ImageManipulator
    {
    }
}
