namespace Evrefen.iDeviceManager.Models
{
    /// <summary>
    /// Where the first row of a shown image lies (the photos view model turns Data.Orientation into this).
    /// </summary>
    public enum Orientation
    {
        Undefined = 0,
        Top,
        TopMirrored,
        Bottom,
        BottomMirrored,
        LeftMirrored,
        Right,
        RightMirrored,
        Left
    }
}
