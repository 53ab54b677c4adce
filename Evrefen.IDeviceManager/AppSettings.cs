/*
 * Holds several independent types of the device manager application. AppSettings supplies logo and
 * splash images from files next to the executable, falling back to embedded resources. Lic keeps
 * license state: a key, a machine token generated on first read, and a rolling window of at most
 * five validation check dates. CryptoService wraps a single static TripleDES provider shared by
 * all its methods. Favorite and Favorites form a tree of named device paths, searched
 * case-insensitively by path. PictureGroupComparer orders list groups so the camera DCIM group
 * comes first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using Application = System.Windows.Forms.Application;
using Evrefen.Common;
using Evrefen.Controls.Forms.Themes;
using Evrefen.Controls.ObjectListView;
using Evrefen.IDeviceManager.Resources;

namespace Evrefen.IDeviceManager
{
    /// <summary>
    /// Application settings that resolve image properties at read time; these image properties are
    /// excluded from XML serialization.
    /// </summary>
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
                // A null CompanyLogo uses the embedded gif. Otherwise the name is resolved against
                // the startup folder, and a missing file yields null instead of the embedded logo.
                // Each read creates a new Bitmap that the caller owns.
                if (this.CompanyLogo == null)
                {
                    Stream input = Assembly.GetExecutingAssembly().GetManifestResourceStream(
                        "Evrefen.SystemControl.Resources.evrefen_logo_small.gif");
                    if (input != null)
                        return new Bitmap(input);
                    return null;
                }
                if (File.Exists(string.Format("{0}\\{1}", Application.StartupPath, this.CompanyLogo)))
                    return new Bitmap(string.Format("{0}\\{1}", Application.StartupPath, this.CompanyLogo));
                return null;
            }
        }

        [XmlIgnore]
        public override Bitmap SplashImage
        {
            get
            {
                // The path is built before the emptiness check, but the check short-circuits, so a
                // blank name never reaches File.Exists.
                string named = string.Format("{0}\\{1}", Application.StartupPath, this.SplashImageFile);
                if (!this.SplashImageFile.IsNullOrTrimmedEmpty() && File.Exists(named))
                    return new Bitmap(named);
                return new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream(
                    "Evrefen.IDeviceManager.Resources.splash_IDM2.png"));
            }
        }

        public ColorScheme? StartupColorScheme { get; set; }
    }

    /// <summary>
    /// License record serialized under the element name Lic2. The device-independent machine token
    /// and the check history are persisted with it; Frame is runtime-only.
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "Lic2")]
    public class Lic : XMLSerializerAbstract<Lic>
    {
        private Windows _windowsOS;
        private List<DateTime> _licCheck;
        private byte[] _token;
        private byte[] _additionalToken;
        [NonSerialized] private Frame _frame;
        /// <summary>
        /// Upper bound on the number of stored validation checks; reaching it makes IsLicensed
        /// false.
        /// </summary>
        internal const byte MAX_MISSED_CHECKS = 5;

        /// <summary>
        /// On the first read with no stored token, builds 32 hex digits from a new GUID ("N"
        /// format) followed by AdditionalToken, then caches the result. A deserialized token is
        /// returned unchanged, so the GUID part stays fixed once it has been saved.
        /// </summary>
        [XmlElement(ElementName = "Token")]
        public byte[] PCToken
        {
            get 
            {
                if (_token != null) return _token;
                var tokens = new List<byte>(Encoding.UTF8.GetBytes(Guid.NewGuid().ToString("N")));
                tokens.AddRange(AdditionalToken);
                _token = tokens.ToArray();
                return _token;
            }
            set { _token = value; }
        }

        public byte[] Key { get; set; }
        /// <summary>
        /// Returns a copy, so changes to the returned array do not affect the stored checks; the
        /// setter replaces the whole list.
        /// </summary>
        public DateTime[] ValidationChecks
        {
            get { return _licCheck == null ? new DateTime[0] : _licCheck.ToArray(); }
            set { _licCheck = new List<DateTime>(value); }
        }

        [XmlIgnore]
        [SoapIgnore]
        public DateTime? LastCheck
        {
            // Picks the latest date regardless of insertion order. The result is null only while
            // the list was never created; after ClearCheck, FirstOrDefault on the empty list gives
            // DateTime.MinValue.
            get { return _licCheck == null ? (DateTime?)null : _licCheck.OrderByDescending(lc => lc).FirstOrDefault(); }
        }

        [XmlIgnore]
        [SoapIgnore]
        public TimeSpan TimeSpanSinceLastCheck
        {
            // With no check at all this is TimeSpan.MaxValue, so any "too long since last check"
            // comparison is true.
            get { return !LastCheck.HasValue ? TimeSpan.MaxValue : DateTime.Now.Subtract(LastCheck.Value); }
        }

        [XmlIgnore]
        [SoapIgnore]
        public bool IsMaxChecksReached
        {
            // True only when the count equals exactly MAX_MISSED_CHECKS (5).
            get { return ValidationChecks.Length == MAX_MISSED_CHECKS; }
        }

        [XmlIgnore]
        [SoapIgnore]
        public bool IsLicencedByApp
        {
            // Decodes Key as UTF-8 and compares it ordinally with a fixed identifier.
            get { return string.Equals("AppDomain-com.evrefen.iManager", Encoding.UTF8.GetString(Key)); }
        }

        [XmlIgnore]
        [SoapIgnore]
        public bool IsLicensed
        {
            // Depends only on the number of stored checks; the key is not consulted here.
            get { return !IsMaxChecksReached; }
        }

        public LicVersion Version { get; set; }

        [SoapIgnore]
        [XmlIgnore]
        public Frame Frame
        {
            get { return _frame; }
            set { _frame = value; }
        }

        /// <summary>
        /// The byte value of '|', used to join the parts of AdditionalToken.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        private byte Seperator
        {
            get { return Convert.ToByte('|'); }
        }

        [SoapIgnore]
        [XmlIgnore]
        private byte[] AdditionalToken
        {
            get
            {
                // Cached after the first build. The layout is "|machine|Windows
                // name|major|minor|processors"; for example machine PC1 on Windows version 6.1
                // with 4 processors gives "|PC1|<name>|6|1|4".
                if (_additionalToken != null) return _additionalToken;
                var tokens = new List<byte>{Seperator};
                tokens.AddRange(Encoding.UTF8.GetBytes(Computerinfo.MachineName));
                tokens.Add(Seperator);
                tokens.AddRange(Encoding.UTF8.GetBytes(WindowsOS.WindowsName));
                tokens.Add(Seperator);
                tokens.AddRange(Encoding.UTF8.GetBytes(WindowsOS.WindowsVersionShort.Major.ToString(CultureInfo.InvariantCulture)));
                tokens.Add(Seperator);
                tokens.AddRange(Encoding.UTF8.GetBytes(WindowsOS.WindowsVersionShort.Minor.ToString(CultureInfo.InvariantCulture)));
                tokens.Add(Seperator);
                tokens.AddRange(Encoding.UTF8.GetBytes(Environment.ProcessorCount.ToString(CultureInfo.InvariantCulture)));
                _additionalToken = tokens.ToArray();
                return _additionalToken;
            }
        }

        private Windows WindowsOS
        {
            // Created lazily on first use and reused for every later token part.
            get { return _windowsOS ?? (_windowsOS = new Windows()); }
        }

        public Lic()
        {
            // New instances start as V2; deserialization may overwrite this with the stored
            // version.
            Version = LicVersion.V2;
        }

        /// <summary>
        /// When the window is full and any stored date is at or after checkDate, the call is
        /// ignored. Otherwise, with 5 entries, the entry at index 0 (oldest inserted) is dropped
        /// first. Example: a full window of days 1 to 5 ignores day 3 but accepts day 6 and drops
        /// day 1. While the window is not full, older dates are still added.
        /// </summary>
        public void AddCheck(DateTime checkDate)
        {
            if (IsMaxChecksReached && ValidationChecks.Any(v => v.Subtract(checkDate).TotalDays >= 0))
            {
                return;
            }
            if (_licCheck == null)
                _licCheck = new List<DateTime>();
            if (_licCheck.Count == MAX_MISSED_CHECKS)
                _licCheck.RemoveAt(0);
            _licCheck.Add(checkDate);
        }

        /// <summary>
        /// Empties the list but keeps it allocated, so LastCheck then returns DateTime.MinValue
        /// instead of null.
        /// </summary>
        public void  ClearCheck()
        {
            if (_licCheck == null) return;
            _licCheck.Clear();
        }

        public override string ToString() 
        {
            // V1 records show CallerToken in Base64; other versions show Key decoded as UTF-8.
            return "Version:{0}; key:{1}; last check:{2}".FormatPlaceHolders(Version, Version == LicVersion.V1 ? Convert.ToBase64String(CallerToken) : Encoding.UTF8.GetString(this.Key), this.LastCheck);
        }

        protected internal byte[] CallerToken
        {
            // Empty when there is no Frame or no current data version; otherwise the UTF-8 bytes
            // of the application name followed directly by the user's domain name.
            get {return this.Frame == null || this.Frame.CurrentDataVersion == null ? new byte[0] : Encoding.UTF8.GetBytes(this.Frame.CurrentDataVersion.ApplicationName + Environment.UserDomainName);}
        }
    }

    /// <summary>
    /// Group comparer that places the camera DCIM group before every other group.
    /// </summary>
    public class PictureGroupComparer : OLVGroupComparer
    {
        private readonly SortOrder _order;
        
        public PictureGroupComparer(SortOrder order) : base(order)
        {
            _order = order;
        }

        /// <summary>
        /// In ascending order, null groups go last. Two DCIM groups compare ordinally by Name, DCIM
        /// comes before any other key, and other keys compare by their string form ignoring case.
        /// For example, keys DCIM, b and A sort as DCIM, A, b. Descending negates every result,
        /// including the null and DCIM placement.
        /// </summary>
        public override int Compare(OLVGroup x, OLVGroup y)
        {
            int result;

            // First deal with the simple cases
            if (x == null && y == null)
                result = 0;
            else if (x == null)
                result = 1;
            else if (y == null)
                result = -1;
            else if (Strings.CameraDCIM.Equals(x.Key) && Strings.CameraDCIM.Equals(y.Key))
            {
                result = String.CompareOrdinal(x.Name, y.Name);
            }
            else if (Strings.CameraDCIM.Equals(x.Key) && !Strings.CameraDCIM.Equals(y.Key))
            {
                result = -1;
            }
            else if (!Strings.CameraDCIM.Equals(x.Key) && Strings.CameraDCIM.Equals(y.Key))
            {
                result = 1;
            }
            else if (Equals(x.Key, y.Key))
                result = 0;
            else
            {
                result = String.Compare(x.Key.ToString(), y.Key.ToString(), StringComparison.OrdinalIgnoreCase);
            }
            // Handle descending order
            if (_order == SortOrder.Descending)
                result = 0 - result;

            return result;
        }
    }

    /// <summary>
    /// A single TripleDES provider, with key and IV set once in the static constructor, is shared
    /// by all methods; each call creates its own transform.
    /// </summary>
    internal class CryptoService
    {
        private static readonly TripleDESCryptoServiceProvider _tdes;

        static CryptoService()
        {
            _tdes = new TripleDESCryptoServiceProvider
            {
                Key = Convert.FromBase64String("<TRIPLE_DES_KEY_BASE64>"),
                IV = Convert.FromBase64String("<TRIPLE_DES_IV_BASE64>")
            };
        }

        /// <summary>
        /// Returns the Base64 ciphertext of the raw bytes, or null when encryption throws; the
        /// exception is swallowed.
        /// </summary>
        internal static string Encrypt(byte[] data)
        {
            string result = null;
            try
            {
                var enc = _tdes.CreateEncryptor();
                result = Convert.ToBase64String(enc.TransformFinalBlock(data, 0, data.Length));
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// Blank input, bad Base64 or a decryption error gives an empty array. The plaintext is
        /// decoded and re-encoded as UTF-8, so byte sequences that are not valid UTF-8 come back as
        /// replacement characters.
        /// </summary>
        internal static byte[] Decrypt(string encrypthedText)
        {
            if (String.IsNullOrEmpty(encrypthedText) || encrypthedText.Trim().Length == 0)
                return new byte[0];
            try
            {
                UTF8Encoding utf8 = new UTF8Encoding();
                var decrypted = Convert.FromBase64String(encrypthedText);
                return utf8.GetBytes(utf8.GetString(_tdes.CreateDecryptor().TransformFinalBlock(decrypted, 0, decrypted.Length)));
            }
            catch (Exception)
            {
            }
            return new byte[0];
        }

        /// <summary>
        /// Text counterpart of Encrypt: UTF-8 encodes the text first. Blank input or any failure
        /// gives an empty string instead of null.
        /// </summary>
        internal static string EncryptNative(string text)
        {
            if (String.IsNullOrEmpty(text) || text.Trim().Length == 0)
                return String.Empty;
            try
            {
                var data = Encoding.UTF8.GetBytes(text);
                var enc = _tdes.CreateEncryptor();
                return Convert.ToBase64String(enc.TransformFinalBlock(data, 0, data.Length));
            }
            catch (Exception)
            {
            }
            return String.Empty;
        }

        /// <summary>
        /// Reverses EncryptNative; blank input, bad Base64 or a decryption error gives an empty
        /// string.
        /// </summary>
        internal static string DecryptNative(string encrypthedText)
        {
            if (String.IsNullOrEmpty(encrypthedText) || encrypthedText.Trim().Length == 0)
                return String.Empty;
            try
            {
                var data = Convert.FromBase64String(encrypthedText);
                return Encoding.UTF8.GetString(_tdes.CreateDecryptor().TransformFinalBlock(data, 0, data.Length));
            }
            catch (Exception)
            {
            }
            return String.Empty;
        }
    }

    /// <summary>
    /// A named device path that may hold child favorites, forming a tree; the children serialize as
    /// a Favorites array.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(Favorite))]
    [SoapInclude(typeof(Favorite))]
    public class Favorite : ICloneable
    {
        private Favorites _childrens;

        [XmlElement(ElementName = "Name")]
        public string Name { get; set; }

        [XmlElement(ElementName = "Path")]
        public string AbsolutePath { get; set; }

        [XmlIgnore]
        public bool HasChildrens
        {
            // Reading Childrens creates an empty list on demand, so this never sees null.
            get { return Childrens.Count > 0; }
        }

        [XmlArray(ElementName = "Favorites")]
        public Favorites Childrens
        {
            get { return _childrens ?? (_childrens = new Favorites()); }
            set { _childrens = value; }
        }

        public override string ToString()
        {
            return "Name: {0}; Path:{1}; HasChildrens:{2}".FormatPlaceHolders(this.Name, this.AbsolutePath, this.HasChildrens);
        }

        /// <summary>
        /// Copies only name and path here; children are added through CloneRecursive.
        /// </summary>
        public object Clone()
        {
            var fav = new Favorite()
                {
                    AbsolutePath = this.AbsolutePath,
                    Name = this.Name
                };
            if(this.HasChildrens)
                CloneRecursive(fav,this.Childrens);
            return fav;
        }

        private static void CloneRecursive(Favorite parent, IEnumerable<Favorite> favorites)
        {
            foreach (var child in favorites)
            {
                // Each child is cloned through its own Clone and added via CheckBeforeAdd. A child
                // with a blank path, or with a path already among the new parent's direct
                // children, is left out.
                parent.Childrens.CheckBeforeAdd(child.Clone() as Favorite);
                if (child.HasChildrens)
                    CloneRecursive(child, child.Childrens);
            }
        }
    }

    [Serializable]
    [XmlInclude(typeof(Favorite))]
    [SoapInclude(typeof(Favorite))]
    public class Favorites : List<Favorite>
    {
        /// <summary>
        /// Rejects null, a blank path, or a path already present (case-insensitive). Its default
        /// checks direct entries only, unlike Find, whose default searches the whole tree.
        /// </summary>
        public bool CheckBeforeAdd(Favorite favorite, bool recursive = false)
        {
            if (favorite == null || favorite.AbsolutePath.IsNullOrTrimmedEmpty() || Find(favorite, recursive) != null)
                return false;
            Add(favorite);
            return true;
        }

        /// <summary>
        /// A blank path on the favorite returns null instead of throwing, since FindRecursive
        /// checks for it.
        /// </summary>
        public Favorite Find(Favorite favorite, bool recursive = true)
        {
            if (favorite == null) throw new ArgumentNullException("favorite", "The argument 'favorite' can not be null.");
            return FindRecursive(favorite.AbsolutePath, this, recursive);
        }

        public Favorite Find(string absolutePathOnDevice, bool recursive = true)
        {
            if (absolutePathOnDevice.IsNullOrTrimmedEmpty()) throw new ArgumentException("The argument 'absolutePathOnDevice' can not be null or empty.", "absolutePathOnDevice");
            return FindRecursive(absolutePathOnDevice, this, recursive);
        }

        /// <summary>
        /// Non-recursive removal uses List.Remove, which matches the same instance and removes its
        /// first occurrence only. Recursive removal matches by path and name through the whole
        /// tree.
        /// </summary>
        public bool Remove(Favorite favorite, bool recursive = true)
        {
            if (favorite == null) throw new ArgumentNullException("favorite", "The argument 'favorite' can not be null.");
            return !recursive ? base.Remove(favorite) : RemoveRecursive(favorite, this);
        }

        /// <summary>
        /// Built anew on each call: seven top-level paths plus one group entry with no path holding
        /// fourteen application entries. Add and AddRange bypass CheckBeforeAdd, so the camera path
        /// appears both at top level and inside the group.
        /// </summary>
        public static Favorites SystemFavorites()
        {
            var all = new Favorites
                {
                    new Favorite() { Name = Strings.Ringtones, AbsolutePath = "/Library/Ringtones" },
                    new Favorite() { Name = Strings.iPhoneSounds, AbsolutePath = "/System/Library/Audio/UISounds" },
                    new Favorite() { Name = Strings.CameraDCIM, AbsolutePath = "/User/Media/DCIM" },
                    new Favorite() { Name = Strings.Fonts, AbsolutePath = "/System/Library/Fonts" },
                    new Favorite() { Name = Strings.SummerboardThemes, AbsolutePath = "/var/mobile/Library/Summerboard/Themes" },
                    new Favorite() { Name = Strings.WinterboardThemes, AbsolutePath = "/Library/Themes" },
                    new Favorite() { Name = Strings.SpringboardImagesAndSettings, AbsolutePath = "/System/Library/CoreServices/SpringBoard.app" },
                };
            var clrApp = new Favorite() {Name = Strings.IPhoneApplication};
            all.Add(clrApp);
            clrApp.Childrens.AddRange(new[]
                {
                    new Favorite() { Name = Strings.CalculatorImages, AbsolutePath = "/Applications/Calculator.app" },
                    new Favorite() { Name = Strings.CalendarImages, AbsolutePath = "/Applications/MobileCal.app" },
                    new Favorite() { Name = Strings.CameraImages, AbsolutePath = "/User/Media/DCIM" },
                    new Favorite() { Name = Strings.IPodImages, AbsolutePath = "/Applications/MobileMusicPlayer.app" },
                    new Favorite() { Name = Strings.MailImages, AbsolutePath = "/Applications/MobileMail.app" },
                    new Favorite() { Name = Strings.MapsImages, AbsolutePath = "/Applications/Maps.app" },
                    new Favorite() { Name = Strings.NotesImages, AbsolutePath = "/Applications/MobileNotes.app" },
                    new Favorite() { Name = Strings.PhoneImages, AbsolutePath = "/Applications/MobilePhone.app" },
                    new Favorite() { Name = Strings.SafariImages, AbsolutePath = "/Applications/MobileSafari.app" },
                    new Favorite() { Name = Strings.SettingsImages, AbsolutePath = "/Applications/Preferences.app" },
                    new Favorite() { Name = Strings.SMSImages, AbsolutePath = "/Applications/MobileSMS.app" },
                    new Favorite() { Name = Strings.StocksImages, AbsolutePath = "/Applications/Stocks.app" },
                    new Favorite() { Name = Strings.WheaterImages, AbsolutePath = "/Applications/Weather.app" },
                    new Favorite() { Name = Strings.YouTubeImages, AbsolutePath = "/Applications/YouTube.app" },
                });
            return all;
        }

        /// <summary>
        /// Depth-first search in list order; each entry is checked before its children, so the
        /// first match wins. Searching "/user/media/dcim" in SystemFavorites returns the top-level
        /// DCIM entry, not the one inside the group.
        /// </summary>
        private static Favorite FindRecursive(string absolutePathOnDevice, IEnumerable<Favorite> favorites, bool recursive)
        {
            if(absolutePathOnDevice.IsNullOrTrimmedEmpty())
                return null;
            foreach (var favorite in favorites)
            {
                //is found
                if (string.Equals(favorite.AbsolutePath, absolutePathOnDevice, StringComparison.InvariantCultureIgnoreCase))
                    return favorite;
                if (recursive && favorite.HasChildrens)
                {
                    var found = FindRecursive(absolutePathOnDevice, favorite.Childrens, true);
                    if (found != null)
                        return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Walks backwards so that RemoveAt does not shift indices not yet visited. Every match at
        /// this level is removed, comparing path and name ordinally, but descent into children
        /// stops once anything has been found.
        /// </summary>
        private static bool RemoveRecursive(Favorite favorite, IList<Favorite> favorites)
        {
            if (favorite == null) return false;
            var found = false;
            for (var i = favorites.Count - 1; i >= 0; i--)
            {
                var current = favorites[i];
                if (favorite.AbsolutePath == current.AbsolutePath && favorite.Name == current.Name)
                {
                    favorites.RemoveAt(i);
                    found = true;
                }
                if (!found && current.HasChildrens) found = RemoveRecursive(favorite, current.Childrens);
            }
            return found;
        }
    }
}
