namespace Evrefen.OneClick.Properties
{
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Images of the wizard (Resources.resx).
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            // Created on first access. The base name must match the embedded Resources.resx name,
            // or lookups find nothing.
            get { return resourceMan ?? (resourceMan = new ResourceManager("Evrefen.OneClick.Properties.Resources", typeof(Resources).Assembly)); }
        }

        /// <summary>
        /// While this is null, lookups use the current UI culture.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        internal static Bitmap wizard_48
        {
            get { return (Bitmap)ResourceManager.GetObject("wizard_48", Culture); }
        }
    }
}
