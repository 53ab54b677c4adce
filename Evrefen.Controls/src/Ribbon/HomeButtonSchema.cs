/*
 * Two home-button color schemes stored in a byte: Blue is 0 and Orange is 1.
 */
namespace Evrefen.Controls.Ribbon
{
    public enum HomeButtonSchema : byte
    {
        Blue,
        Orange
    }
}
