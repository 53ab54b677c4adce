using System.IO;
using System.Reflection;
using System.Xml.Serialization;

namespace System.Globalization
{
    /// <summary>
    /// The country table: read once from the embedded Countries.xml.
    /// </summary>
    public static class Countries
    {
        private const string ResourceName = "System.Globalization.Countries.xml";
        private static CountryInfo[] _all;

        /// <summary>
        /// Loads the table now instead of on first use.
        /// </summary>
        public static void Init()
        {
            GetAll();
        }

        public static CountryInfo[] GetAll()
        {
            if (_all == null)
            {
                using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(ResourceName))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(CountryInfo[]), new XmlRootAttribute("Countries"));
                    _all = (CountryInfo[])serializer.Deserialize(stream);
                }
            }
            return _all;
        }
    }
}
