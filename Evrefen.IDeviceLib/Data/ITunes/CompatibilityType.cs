/*
 * Int-backed compatibility results: 0 is Unknown, 1 is Compatible, and 2 to 5 name failure kinds.
 */
namespace Evrefen.IDeviceLib.Data.ITunes
{
    public enum CompatibilityType : int
    {
        Unknown = 0,

        Compatible = 1,

        NotWritable = 2,

        SourceDoesntMatchOutput = 3,

        UnsupportedNewDeviceOrFirmware = 4,

        NotReadable = 5,
    }
}
