using System.Drawing;

namespace Evrefen.Common.ControlPanel
{
    /// <summary>
    /// One Control Panel applet of a .cpl library: its name, description and icon.
    /// </summary>
    public class Applet
    {
        internal Applet(int index, string name, string description, Icon icon)
        {
            Index = index;
            Name = name;
            Description = description;
            if (icon != null)
            {
                LargeImage = icon.ToBitmap();
                SmallImage = new Bitmap(LargeImage, 16, 16);
            }
        }

        public int Index { get; private set; }

        public string Name { get; private set; }

        public string Description { get; private set; }

        public Image SmallImage { get; private set; }

        public Image LargeImage { get; private set; }
    }
}
