namespace Evrefen.OneClick
{
    using System;
    using System.Drawing;
    using System.Globalization;
    using System.Xml.Serialization;

    using Evrefen.Common;

    /// <summary>
    /// Program settings (AppSettings.xml next to the program). The wizard shows no logo or splash.
    /// </summary>
    [Serializable]
    public class AppSettings : AppSettingsBase
    {
        [XmlIgnore]
        public override Bitmap CompanyLogoBitmap
        {
            get { return null; }
        }

        [XmlIgnore]
        public override Bitmap SplashImage
        {
            get { return null; }
        }

        /// <summary>The shop page in the user's language (German or English).</summary>
        [XmlIgnore]
        public string CompanyShopUrl
        {
            get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "de" ? this.CompanyShopUrlGerman : this.CompanyShopUrlEnglish; }
        }
    }
}
