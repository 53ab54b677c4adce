using System;
using System.Drawing;

namespace Evrefen.Controls
{
    public delegate void VerlaufEventHandler(object sender, VerlaufEventArgs e);

    /// <summary>
    /// Carries the complete gradient state of a VerlaufPanel after one of its values changed.
    /// </summary>
    public class VerlaufEventArgs : EventArgs
    {
        public VerlaufEventArgs(bool vertical, Color leftColor, Color rightColor, float rotationRate)
        {
            Vertical = vertical;
            LeftColor = leftColor;
            RightColor = rightColor;
            RotationRate = rotationRate;
        }

        public bool Vertical { get; }
        public Color LeftColor { get; }
        public Color RightColor { get; }
        public float RotationRate { get; }
    }
}
