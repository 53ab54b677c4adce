/*
 * Lists image orientations with fixed values 1 to 8; an unset value is Unspecified (0).
 */
namespace Evrefen.iDeviceManager
{
    public enum Orientation
    {
        Unspecified = 0,
        Normal = 1,
        FlipHorizontal = 2,
        Rotate180 = 3,
        FlipVertical = 4,
        Transpose = 5,
        Rotate270 = 6,
        Transverse = 7,
        Rotate90 = 8,
    }
}
