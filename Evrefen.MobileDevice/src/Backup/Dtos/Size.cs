/*
 * A numeric size with its unit text; either is null when not parsed.
 */
namespace Evrefen.MobileDevice.Backup.Dtos
{
    internal sealed class Size
    {
        internal decimal? Value { get; set; }

        internal string Unit { get; set; }
    }
}
