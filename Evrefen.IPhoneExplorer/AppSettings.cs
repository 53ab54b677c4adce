/*
 * Supplies the app's logo and splash images plus a nullable startup color scheme on top of the
 * shared settings base. Each image property builds a new Bitmap on every read, preferring a
 * configured file in the startup folder. Both image properties are kept out of XML serialization.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;

using Evrefen.Common;
using Evrefen.Controls.Forms.Themes;
using Evrefen.Util;
using Application = System.Windows.Forms.Application;

namespace Evrefen.IPhoneExplorer
{
    [Serializable]
    [XmlInclude(typeof(AppSettings))]
    [SoapInclude(typeof(AppSettings))]
    public class AppSettings : AppSettingsBase
    {
        [XmlIgnore]
        public override Bitmap CompanyLogoBitmap
        {
            get
            {
                // With no logo configured, the embedded GIF is used, or null if that resource is
                // not in this assembly.
                if (CompanyLogo == null)
                {
                    var embededStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Evrefen.SystemControl.Resources.evrefen_logo_small.gif");
                    return embededStream != null ? new Bitmap(embededStream) : null;
                }
                // A configured logo that is missing on disk yields null rather than the embedded
                // image, unlike SplashImage.
                if (File.Exists(String.Format(@"{0}\{1}", Application.StartupPath, CompanyLogo)))
                    return new Bitmap(String.Format(@"{0}\{1}", Application.StartupPath, CompanyLogo));
                return null;
            }
        }

        [XmlIgnore]
        public override Bitmap SplashImage
        {
            get
            {
                var fileLoc = String.Format(@"{0}\{1}", Application.StartupPath, SplashImageFile);
                // A blank or missing splash file falls back to the embedded splash image.
                if (!SplashImageFile.IsNullOrTrimmedEmpty() && File.Exists(fileLoc))
                    return new Bitmap(fileLoc);

                return new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("Evrefen.SystemControl.Resources.splash_sysctl3.gif"));
            }
        }

        /// <summary>
        /// Nullable so that no saved scheme can be told apart from any ColorScheme value.
        /// </summary>
        public ColorScheme? StartupColorScheme { get; set; }
    }
}
