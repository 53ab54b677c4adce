/*
 * Holds one country's reference data (ISO codes, names per language, continent, dialing prefix and
 * license plate text) and offers static lookups over the list returned by Countries.GetAll. Each
 * lookup loads that list into the static _countries on first use, takes the first match in list
 * order, and makes sure a RegionInfo is attached before returning it. The RegionInfo property also
 * resolves itself lazily through GetCultureByISOa3. Setting the bare dialing prefix, as XML
 * deserialization does through the InternationalPhonePrefix element, also fills the "00" and "+"
 * forms that the string dial-prefix lookup compares against. GetByCountryName relies on Exists,
 * which compares the query with every public property value through a shared reflection cache.
 */
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace System.Globalization
{
    /// <summary>
    /// The XmlElement attributes map hyphenated element names onto Name_PTBR, Name_UEUS, Name_ZHTW
    /// and the bare dialing prefix, while XmlIgnore keeps the derived prefixes and RegionInfo out
    /// of the XML.
    /// </summary>
    [Serializable]
    public class CountryInfo
    {
        #region Fields

        /// <summary>
        /// Public property list used by Exists; volatile together with the lock below gives
        /// double-checked initialization, so the list is built at most once and shared by every
        /// instance.
        /// </summary>
        private static volatile PropertyInfo[] _propertyCache;
        private static readonly object _propertyCacheLock = new object();
        /// <summary>
        /// Country list loaded lazily and shared by the static lookup methods.
        /// </summary>
        private static CountryInfo[] _countries;

        /// <summary>
        /// The three prefix fields are written together, and only by the
        /// InternationalPhonePrefixWithoutLeadingZeros setter.
        /// </summary>
        private string _intPhonePrefixWithLeadingZeros;
        private string _intPhonePrefixWithoutLeadingZeros;
        private string _intPhonePrefixPlusFormat;
        /// <summary>
        /// Cached region, filled by the RegionInfo getter or assigned by the lookup methods.
        /// </summary>
        private RegionInfo _regionInfo;

        #endregion Fields

        #region Properties

        /// <summary/>
        public ushort CountryNr { get; set; }

        /// <summary/>
        public string ISOa2 { get; set; }

        /// <summary/>
        public string ISOa3 { get; set; }

        /// <summary/>
        public string Name_DE { get; set; }

        /// <summary/>
        public string Name_EN { get; set; }

        /// <summary/>
        public string Name_FR { get; set; }

        /// <summary/>
        public string Name_IT { get; set; }

        /// <summary/>
        public string Name_ES { get; set; }

        /// <summary/>
        public string Name_CS { get; set; }

        /// <summary/>
        public string Name_NL { get; set; }

        /// <summary/>
        public string Name_FI { get; set; }

        /// <summary/>
        public string Name_SV { get; set; }

        /// <summary/>
        public string Name_TR { get; set; }

        /// <summary/>
        public string Name_RU { get; set; }

        /// <summary/>
        public string Name_CA { get; set; }

        /// <summary/>
        public string Name_PL { get; set; }

        /// <summary/>
        public string Name_RO { get; set; }

        /// <summary/>
        public string Name_ZH { get; set; }

        /// <summary/>
        public string Name_PT { get; set; }

        /// <summary/>
        public string Name_HU { get; set; }

        /// <summary/>
        public string Name_AR { get; set; }

        /// <summary/>
        public string Name_BG { get; set; }

        /// <summary/>
        public string Name_DA { get; set; }

        /// <summary/>
        public string Name_EL { get; set; }

        /// <summary/>
        public string Name_ET { get; set; }

        /// <summary/>
        public string Name_HI { get; set; }

        /// <summary/>
        public string Name_HR { get; set; }

        /// <summary/>
        public string Name_HE { get; set; }

        /// <summary/>
        public string Name_ID { get; set; }

        /// <summary/>
        public string Name_JA { get; set; }

        /// <summary/>
        public string Name_KO { get; set; }

        /// <summary/>
        public string Name_LT { get; set; }

        /// <summary/>
        public string Name_LV { get; set; }

        /// <summary/>
        public string Name_NB { get; set; }

        /// <summary/>
        public string Name_SK { get; set; }

        /// <summary/>
        public string Name_SL { get; set; }

        /// <summary/>
        public string Name_SR { get; set; }

        /// <summary/>
        public string Name_TH { get; set; }

        /// <summary/>
        public string Name_UK { get; set; }

        /// <summary/>
        [XmlElement(ElementName = "Name_PT-BR")]
        public string Name_PTBR { get; set; }

        /// <summary/>
        [XmlElement(ElementName = "Name_UE-US")]
        public string Name_UEUS { get; set; }

        /// <summary/>
        [XmlElement(ElementName = "Name_ZH-TW")]
        public string Name_ZHTW { get; set; }

        /// <summary/>
        public string ContinentNr { get; set; }

        /// <summary/>
        public string Continent { get; set; }

        /// <summary/>
        [XmlElement(ElementName = "InternationalPhonePrefix")]
        public string InternationalPhonePrefixWithoutLeadingZeros
        {
            get { return _intPhonePrefixWithoutLeadingZeros; }
            set
            {
                // An empty string is stored as null, so "no prefix" looks the same in every form;
                // a whitespace-only value is kept as given while both derived forms become null.
                _intPhonePrefixWithoutLeadingZeros = value == string.Empty ? null : value;

                if (string.IsNullOrWhiteSpace(value))
                {
                    _intPhonePrefixWithLeadingZeros = null;
                    _intPhonePrefixPlusFormat = null;
                    return;
                }

                // Example: a value of "41" yields "0041" here and "+41" on the next line.
                _intPhonePrefixWithLeadingZeros = string.Format("00{0}", value);
                _intPhonePrefixPlusFormat = string.Format("+{0}", value);
            }
        }

        /// <summary/>
        [XmlIgnore]
        public string InternationalPhonePrefix
        {
            get { return _intPhonePrefixWithLeadingZeros; }
        }

        /// <summary/>
        [XmlIgnore]
        public string InternationalPhonePrefixPlusFormated
        {
            get { return _intPhonePrefixPlusFormat; }
        }

        /// <summary/>
        [XmlIgnore]
        public RegionInfo RegionInfo
        {
            // Resolves the region on first read through GetCultureByISOa3; a null result is not
            // cached, so the lookup runs again on the next read.
            get { return _regionInfo ?? (_regionInfo = GetCultureByISOa3(this)); }
            private set { _regionInfo = value; }
        }

        /// <summary/>
        public string LicensePlates { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Compares the culture's ThreeLetterISOLanguageName with ISOa3, ignoring case; a null
        /// culture or no match returns null.
        /// </summary>
        public static CountryInfo GetByISOa3(CultureInfo cultureInfo)
        {
            if (cultureInfo == null)
                return null;
            
            if (_countries == null)
                _countries = Countries.GetAll();
            
            var intCode = (from code in _countries
                where string.Equals(
                    code.ISOa3,
                    cultureInfo.ThreeLetterISOLanguageName,
                    StringComparison.InvariantCultureIgnoreCase)
                select code).FirstOrDefault();

            // Reading RegionInfo here already tries GetCultureByISOa3; only when that finds
            // nothing is the region built from the culture's LCID.
            if (intCode != null && intCode.RegionInfo == null)
                intCode.RegionInfo = new RegionInfo(cultureInfo.LCID);

            return intCode;
        }

        /// <summary>
        /// Formats the number with the invariant culture and compares it exactly with the stored
        /// bare prefix, so 41 finds the first country whose bare prefix is exactly "41"; no match
        /// gives null.
        /// </summary>
        public static CountryInfo GetByDailPrefix(ushort dailPrefix)
        {
            if (_countries == null)
                _countries = Countries.GetAll();

            var intCode = (from code in _countries
                where dailPrefix.ToString(CultureInfo.InvariantCulture) == code._intPhonePrefixWithoutLeadingZeros
                select code).FirstOrDefault();

            if (intCode != null && intCode.RegionInfo == null)
                intCode.RegionInfo = GetCultureByISOa3(intCode);

            return intCode;
        }

        public static CountryInfo GetByDailPrefix(string dailPrefix)
        {
            // Example: "0041" and "+41" both reach the country stored as "41", the first through
            // its "00" form and the second through its "+" form. Blank input returns null before
            // the list is loaded.
            if (string.IsNullOrWhiteSpace(dailPrefix))
                return null;

            if (_countries == null)
                _countries = Countries.GetAll();

            // Countries with no prefix are skipped. A bare prefix must match exactly, while the
            // "00" and "+" forms are matched with EndsWith. The first such country in list order
            // is returned.
            var intCode = (from code in _countries
                           where
                           !string.IsNullOrWhiteSpace(code.InternationalPhonePrefix) && (
                           string.Equals(dailPrefix, code.InternationalPhonePrefixWithoutLeadingZeros, StringComparison.InvariantCultureIgnoreCase) ||
                           dailPrefix.EndsWith(code.InternationalPhonePrefix, StringComparison.InvariantCultureIgnoreCase) ||
                           dailPrefix.EndsWith(code.InternationalPhonePrefixPlusFormated, StringComparison.InvariantCultureIgnoreCase))
                           select code).FirstOrDefault();

            if (intCode != null && intCode.RegionInfo == null)
                intCode.RegionInfo = GetCultureByISOa3(intCode);

            return intCode;
        }

        public static CountryInfo GetByLocalizationCode(string localizationCode)
        {
            if (string.IsNullOrWhiteSpace(localizationCode))
                return null;

            if (_countries == null)
                _countries = Countries.GetAll();

            CountryInfo intCode = null;

            // Only two- and three-letter codes are looked up, which also keeps IsEqualsByISOa2 and
            // IsEqualsByISOa3 from throwing on a wrong length; any other length returns null.
            // Example: "de" is compared with ISOa2, "deu" with ISOa3.
            if (localizationCode.Length == 2) // 2-Letter-ISO-Name
                intCode = (from code in _countries
                           where code.IsEqualsByISOa2(localizationCode)
                           select code).FirstOrDefault();

            if (intCode == null && localizationCode.Length == 3) // 3-Letter-ISO-Name
                intCode = (from code in _countries
                           where code.IsEqualsByISOa3(localizationCode)
                           select code).FirstOrDefault();

            if (intCode != null && intCode.RegionInfo == null)
                intCode.RegionInfo = GetCultureByISOa3(intCode);

            return intCode;
        }

        /// <summary>
        /// Uses Exists, so the name can match any public property value of a country, not only the
        /// Name_ fields; a string equal to a country's ISOa2 code also finds it.
        /// </summary>
        public static CountryInfo GetByCountryName(string countryName)
        {
            if (string.IsNullOrWhiteSpace(countryName))
                return null;

            if (_countries == null)
                _countries = Countries.GetAll();

            var intCode = (from code in _countries
                           where code.Exists(countryName)
                           select code).FirstOrDefault();

            if (intCode != null && intCode.RegionInfo == null)
                intCode.RegionInfo = GetCultureByISOa3(intCode);

            return intCode;
        }

        /// <summary> Returns the country specific culture, if possible. </summary>
        private static RegionInfo GetCultureByISOa3(CountryInfo countryInfo)
        {
            try
            {
                // Looks for a culture whose name ends in "-" plus ISOa2, so ISOa2 "CH" matches a
                // name such as "de-CH"; this EndsWith is case-sensitive and culture-sensitive. The
                // culture only has to exist: the RegionInfo is built from ISOa2 itself.
                var culture = (from cult in CultureInfo.GetCultures(CultureTypes.AllCultures)
                               where cult.ToString().EndsWith(string.Format("-{0}", countryInfo.ISOa2))
                               select cult).FirstOrDefault();

                if (culture != null)
                    return new RegionInfo(countryInfo.ISOa2);
            }
            catch (Exception ex)
            {
                // Any failure, such as RegionInfo rejecting the code, is traced at Verbose level
                // and becomes a null result.
                Evrefen.Common.Trace.WriteLine(null, Diagnostics.TraceLevel.Verbose, ex);
            }

            return null;
        }

        /// <summary>
        /// Returns Countries.GetAll() on every call rather than the cached _countries array.
        /// </summary>
        public static CountryInfo[] GetAll()
        { return Countries.GetAll(); }

        /// <summary/>
        public string GetName(CultureInfo cultureInfo)
        {
            if (cultureInfo == null)
                return null;

            // The language name is lower-cased and mapped to the matching Name_ property; unknown
            // languages fall back to Name_EN. Example: a de-AT culture gives "de" and so Name_DE.
            switch (cultureInfo.TwoLetterISOLanguageName.ToLower())
            {
                case "ar":
                    return Name_AR;
                case "bg":
                    return Name_BG;
                case "ca":
                    return Name_CA;
                case "cs":
                    return Name_CS;
                case "da":
                    return Name_DA;
                case "de":
                    return Name_DE;
                case "el":
                    return Name_EL;
                case "en":
                    return Name_EN;
                case "es":
                    return Name_ES;
                case "et":
                    return Name_ET;
                case "fi":
                    return Name_FI;
                case "fr":
                    return Name_FR;
                case "he":
                    return Name_HE;
                case "hi":
                    return Name_HI;
                case "hr":
                    return Name_HR;
                case "hu":
                    return Name_HU;
                case "id":
                    return Name_ID;
                case "it":
                    return Name_IT;
                case "ja":
                    return Name_JA;
                case "ko":
                    return Name_KO;
                case "lt":
                    return Name_LT;
                case "lv":
                    return Name_LV;
                case "nb":
                    return Name_NB;
                case "nl":
                    return Name_NL;
                case "pl":
                    return Name_PL;
                case "pt":
                    return Name_PT;
                case "pt-bt":
                case "bt":
                    return Name_PTBR;
                case "ro":
                    return Name_RO;
                case "ru":
                    return Name_RU;
                case "sk":
                    return Name_SK;
                case "sl":
                    return Name_SL;
                case "sr":
                    return Name_SR;
                case "sv":
                    return Name_SV;
                case "th":
                    return Name_TH;
                case "tr":
                    return Name_TR;
                case "ue-us":
                case "UE":
                    return Name_UEUS;
                case "uk":
                    return Name_UK;
                case "zh":
                case "zh-cn":
                    return Name_ZH;
                case "zh-tw":
                    return Name_ZHTW;
                default:
                    return Name_EN;
            }
        }

        public static void Init() { Countries.Init(); }

        /// <summary/>
        public bool Exists(string countryName)
        {
            // The first caller fills the shared cache with the public properties of this
            // instance's runtime type; later callers skip the lock.
            if (_propertyCache == null)
                lock (_propertyCacheLock)
                    if (_propertyCache == null)
                        _propertyCache = GetType().GetProperties();

            foreach (var objProperty in _propertyCache)
                if (objProperty != null)
                {
                    // Reading each property runs its getter, so RegionInfo is resolved here as a
                    // side effect and its ToString text takes part in the match.
                    var objValue = objProperty.GetValue(this);

                    // Null values are skipped; the others compare by ToString ignoring case, so a
                    // CountryNr of 5 matches the string "5".
                    if (objValue != null)
                        if (string.Equals(objValue.ToString(), countryName, StringComparison.InvariantCultureIgnoreCase))
                            return true;
                }

            return false;
        }

        /// <summary/>
        public bool IsEqualsByISOa2(string countryCode)
        {
            // A null code is allowed and matches only a null ISOa2; a non-null code of any length
            // other than two throws ArgumentOutOfRangeException.
            if (countryCode != null && countryCode.Length != 2)
                throw new ArgumentOutOfRangeException("countryCode");

            return string.Equals(ISOa2, countryCode, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary/>
        public bool IsEqualsByISOa3(string countryCode)
        {
            // Same rule as IsEqualsByISOa2, with a required length of three.
            if (countryCode != null && countryCode.Length != 3)
                throw new ArgumentOutOfRangeException("countryCode");

            return string.Equals(ISOa3, countryCode, StringComparison.InvariantCultureIgnoreCase);
        }

        #endregion Methods
    }
}
