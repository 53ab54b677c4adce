/*
 * Lets the XML serializer read and write the settings, inheriting everything from AppSettingsBase
 * except the company logo and splash bitmaps, which are kept out of XML and are null here.
 */
namespace Evrefen.SCObserver
{
    using System;
    using System.Drawing;
    using System.Xml.Serialization;

    using Common;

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
                return null;
            }
        }

        [XmlIgnore]
        public override Bitmap SplashImage
        {
            get
            {
                return null;
            }
        }
    }
}
