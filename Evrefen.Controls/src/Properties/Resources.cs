using System.Drawing;
using System.Globalization;
using System.Resources;

namespace Evrefen.Controls.Properties {
    /// <summary>
    /// Images the controls draw (form caption buttons, ribbon drop-down arrow), from
    /// Properties/Resources.resx.
    /// </summary>
    internal class Resources {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal static ResourceManager ResourceManager {
            get {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("Evrefen.Controls.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static Bitmap Close {
            get { return (Bitmap)ResourceManager.GetObject("Close", resourceCulture); }
        }

        internal static Bitmap CloseHigh {
            get { return (Bitmap)ResourceManager.GetObject("CloseHigh", resourceCulture); }
        }

        internal static Bitmap Close_square {
            get { return (Bitmap)ResourceManager.GetObject("Close_square", resourceCulture); }
        }

        internal static Bitmap Close_square_High {
            get { return (Bitmap)ResourceManager.GetObject("Close_square_High", resourceCulture); }
        }

        internal static Bitmap Maximize_square {
            get { return (Bitmap)ResourceManager.GetObject("Maximize_square", resourceCulture); }
        }

        internal static Bitmap Maximize_square_High {
            get { return (Bitmap)ResourceManager.GetObject("Maximize_square_High", resourceCulture); }
        }

        internal static Bitmap Maximize_square_gray {
            get { return (Bitmap)ResourceManager.GetObject("Maximize_square_gray", resourceCulture); }
        }

        internal static Bitmap Minimize_square {
            get { return (Bitmap)ResourceManager.GetObject("Minimize_square", resourceCulture); }
        }

        internal static Bitmap Minimize_square_High {
            get { return (Bitmap)ResourceManager.GetObject("Minimize_square_High", resourceCulture); }
        }

        internal static Bitmap Minimize_square_gray {
            get { return (Bitmap)ResourceManager.GetObject("Minimize_square_gray", resourceCulture); }
        }

        internal static Bitmap buttonArrow {
            get { return (Bitmap)ResourceManager.GetObject("buttonArrow", resourceCulture); }
        }
    }
}
