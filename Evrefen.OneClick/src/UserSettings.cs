namespace Evrefen.OneClick
{
    using System;
    using System.Xml.Serialization;

    using Evrefen.Common;
    using Evrefen.Controls.Forms.Themes;

    /// <summary>
    /// The user's settings (UserSettings.xml in the data folder): the colour scheme.
    /// </summary>
    [Serializable]
    public class UserSettings : XMLSerializerAbstract<UserSettings>
    {
        [XmlIgnore]
        public const string FILENAME = "UserSettings.xml";

        public UserSettings()
        {
            this.ColorScheme = ThemeManager.ColorScheme;
        }

        [XmlElement("ColorScheme")]
        public ColorScheme ColorScheme { get; set; }
    }
}
