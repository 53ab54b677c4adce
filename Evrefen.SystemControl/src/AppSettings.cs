/*
 * Holds the program's install settings as an XML-serializable object whose read-only properties
 * are derived at run time. Company links switch between German and English variants by the current
 * thread's UI culture, and the logo and splash images are loaded on each access from files beside
 * the program. Deserialize and Serialize round-trip the object through the shared generic XML
 * serializer.
 */
namespace Evrefen.SystemControl
{
    using System;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;
    using Application = System.Windows.Forms.Application;
    using System.Xml.Serialization;

    using Evrefen.Common;
    using Evrefen.Controls.Forms.Themes;

    /// <summary>
    /// Install settings of the program, read from StartupPath\AppSettings.xml (see Frame.AppSettings).
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(AppSettings))]
    public class AppSettings : AppSettingsBase
    {
        /// <summary>
        /// Only the two-letter language code is compared, so regional cultures such as de-AT or
        /// de-CH also count as German; every other language gets the English links.
        /// </summary>
        private bool IsGerman
        {
            get { return Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "de"; }
        }

        /// <summary>
        /// The colour scheme a first start uses; null keeps the user's default.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public ColorScheme? StartupColorScheme { get; set; }

        [XmlIgnore]
        public string CompanyWebUrl
        {
            get { return IsGerman ? CompanyWebUrlGerman : CompanyWebUrlEnglish; }
        }

        [XmlIgnore]
        public string CompanySupportUrl
        {
            get { return IsGerman ? CompanySupportUrlGerman : CompanySupportUrlEnglish; }
        }

        [XmlIgnore]
        public string CompanyShopUrl
        {
            get { return IsGerman ? CompanyShopUrlGerman : CompanyShopUrlEnglish; }
        }

        [XmlIgnore]
        public override Bitmap CompanyLogoBitmap
        {
            get { return LoadBitmap(CompanyLogo); }
        }

        /// <summary>
        /// The splash image named in the settings file (beside the program); null shows no splash.
        /// </summary>
        [XmlIgnore]
        public override Bitmap SplashImage
        {
            get { return LoadBitmap(SplashImageFile); }
        }

        /// <summary>
        /// Names are resolved against the program's start folder. A null or empty name or a missing
        /// file gives null instead of throwing, and each call creates a new Bitmap.
        /// </summary>
        private static Bitmap LoadBitmap(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return null;
            }
            string path = Path.Combine(Application.StartupPath, fileName);
            return File.Exists(path) ? new Bitmap(path) : null;
        }

        public static AppSettings Deserialize(string fileName)
        {
            return XMLSerializer<AppSettings>.Deserialize(fileName);
        }

        public void Serialize(string fileName)
        {
            XMLSerializer<AppSettings>.Serialize(this, fileName);
        }
    }
}
