/*
 * Read-only recording contract exposing duration, title, file path details and a creation-date
 * method.
 */
namespace Evrefen.IDeviceLib.Data
{
    public interface IRecording
    {
        double Duration { get; }
        string Title { get; }
        string FilePath { get; }
        FilePathInfo FilePathInfo { get; }

        System.DateTime GetCreateDate();
    }
}
