/*
 * Byte-sized flag in which False is 0 and True is 1.
 */
namespace Evrefen.Common.ControlPanel
{
    enum Boolean : byte
    {
        False,
        True
    }
}
