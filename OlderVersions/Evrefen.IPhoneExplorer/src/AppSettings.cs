/*
 * Supplies the application's logo and splash image. Each is loaded from a file beside the
 * executable when one is configured and present, and otherwise from an embedded resource. Every
 * read of either property builds a new Bitmap. Both properties are left out of XML serialization,
 * and StartupColorScheme is the one setting this class adds.
 */
using System;
using Evrefen.Common;
using System.Xml.Serialization;
using System.Reflection;
using System.Drawing;
using Evrefen.Controls;
using System.Drawing.Printing;
using Evrefen.Controls.Forms.Themes;
using System.Windows.Forms;
using System.IO;

namespace Evrefen.IPhoneExplorer
{
	[Serializable, XmlInclude(typeof(AppSettings)), SoapInclude(typeof(AppSettings))]
	public class AppSettings : AppSettingsBase
	{
        [XmlIgnore]
        public override Bitmap CompanyLogoBitmap
        {
            get
            {
                // With no logo name, the embedded resource is used. A named logo file that does
                // not exist returns null rather than falling back to the resource.
                if (null == CompanyLogo)
                {
                    Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream("Evrefen.SystemControl.Resources.evrefen_logo_small.gif");
                    if (null != s)
                        return new Bitmap(s);
                    else
                        return null;
                }
                else if (File.Exists(string.Format(@"{0}\{1}", Application.StartupPath, CompanyLogo)))
                    return new Bitmap(string.Format(@"{0}\{1}", Application.StartupPath, CompanyLogo));
                else
                    return null;
            }
        }

        [XmlIgnore]
        public override Bitmap SplashImage
        {
            get
            {
                string splashImageFullName = string.Format(@"{0}\{1}", Application.StartupPath, SplashImageFile);
                // Unlike the logo, a blank or missing splash file always falls back to the
                // embedded splash image.
                return SplashImageFile.IsNullOrTrimmedEmpty() == false && File.Exists(splashImageFullName) 
                    ? new Bitmap(splashImageFullName) 
                    : new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("Evrefen.SystemControl.Resources.splash_sysctl3.gif"));
            }
        }

        public ColorScheme? StartupColorScheme { get; set; }
    }
}
