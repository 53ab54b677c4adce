namespace Evrefen.iDeviceManager.Data
{
    /// <summary>
    /// Orientation constants.
    /// </summary>
    public enum Orientation
    {
        /// <summary>
        /// Zero means no orientation was recorded, so a default instance is Unspecified rather than
        /// Normal.
        /// </summary>
        Unspecified = 0,

        /// <summary>
        /// The original is already in one of the other orientations for display purposes.
        /// </summary>
        Normal = 1,

        /// <summary>
        /// The original is flipped about the vertical axis.
        /// </summary>
        FlipHorizontal = 2,

        /// <summary>
        /// The original needs to be rotated 180 degrees.
        /// </summary>
        Rotate180 = 3,

        /// <summary>
        /// The original is flipped about the horizontal axis.
        /// </summary>
        FlipVertical = 4,

        /// <summary>
        /// It's vertical and flipped about the vertical axis.
        /// </summary>
        Transpose = 5,

        /// <summary>
        /// It's rotated 270 degrees.
        /// </summary>
        Rotate270 = 6,

        /// <summary>
        /// It's vertical and flipped about the horizontal axis.
        /// </summary>
        Transverse = 7,

        /// <summary>
        /// It's rotated 90 degrees.
        /// </summary>
        Rotate90 = 8,

        // The same values named after where the first row of the image lies (the view models and
        // Evrefen.iDeviceManager.Core DevicePhotoProvider use these names).
        Top = Normal,
        TopMirrored = FlipHorizontal,
        Bottom = Rotate180,
        BottomMirrored = FlipVertical,
        LeftMirrored = Transpose,
        Right = Rotate270,
        RightMirrored = Transverse,
        Left = Rotate90,

        /// <summary>
        /// Row 1 on top, column 1 on the left: upright, the default for a photo not yet read.
        /// </summary>
        ImageROW1LEFTCOL1TOP = Normal
    }
}
