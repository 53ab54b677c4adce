/*
 * Supplies the program's settings images as bitmaps, loaded from files beside the executable each
 * time a property is read, and reads the settings from XML. The splash image falls back to one
 * embedded in the assembly.
 */
namespace Evrefen.OfficeCleanUP
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    using Evrefen.Common;

    /// <summary>
    /// Install settings of the program, read from StartupPath\AppSettings.xml (see Frame.AppSettings).
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(AppSettings))]
    public class AppSettings : AppSettingsBase
    {
        /// <summary>
        /// XmlIgnore keeps this computed bitmap out of the serialized settings.
        /// </summary>
        [XmlIgnore]
        public override Bitmap CompanyLogoBitmap
        {
            get { return LoadBitmap(CompanyLogo); }
        }

        /// <summary>
        /// The splash image named in the settings file (beside the program), else the embedded splash.gif.
        /// </summary>
        [XmlIgnore]
        public override Bitmap SplashImage
        {
            get
            {
                Bitmap bitmap = LoadBitmap(SplashImageFile);
                if (bitmap != null)
                {
                    return bitmap;
                }

                // The resource name must match the embedded file's namespace-qualified path; a
                // wrong name gives a null stream, so null is returned instead of throwing.
                Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Evrefen.OfficeCleanUP.Resources.splash.gif");
                return stream == null ? null : new Bitmap(stream);
            }
        }

        private static Bitmap LoadBitmap(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return null;
            }
            // Relative names resolve against the executable's folder; an absolute fileName makes
            // Path.Combine return it unchanged.
            string path = Path.Combine(System.Windows.Forms.Application.StartupPath, fileName);
            // A missing file yields null rather than an exception, which lets SplashImage fall
            // back to the embedded image.
            return File.Exists(path) ? new Bitmap(path) : null;
        }

        public static AppSettings Deserialize(string fileName)
        {
            return XMLSerializer<AppSettings>.Deserialize(fileName);
        }
    }
}
