/*
 * Decides whether the calling application runs licensed, in demo mode or must stop. Reading
 * LicenseStatus does all the work: ValidateLicenseKey tests the stored "registercode" option
 * against the rules from CalculateAlg. A Licensed result is then compared by ValidateKeyCopy with
 * an encrypted copy in the current user's registry. Any other result goes to ValidateDemoMode,
 * which works out the remaining demo days from a stored start time and the "days" option, then
 * saves the options. Settings, Options, the rule source and the key dictionary are created on
 * first use and shared between these calls, and Dispose resets them.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using Evrefen.Common;
using Evrefen.Common.GetLicense;
using Evrefen.Lima.Attributs;
using Evrefen.Lima.Crypto;
using Evrefen.Lima.Data;
using Trace = Evrefen.Common.Trace;

#endregion

namespace Evrefen.Lima
{
    /// <summary>
    /// Makes LicenseManager.Validate in the constructor use EvrefenLicenseProvider.
    /// </summary>
    [LicenseProvider(typeof (EvrefenLicenseProvider))]
    public class LicenseChecker
    {
        /// <summary>
        /// REG_PATH is the registry root for the copy. Under it, REG_DATE holds a QWord of ticks
        /// and REG_KEY holds the encrypted key string.
        /// </summary>
        private const string REG_PATH = @"Software\Evrefen";
        private const string REG_DATE = "d";
        private const string REG_KEY = "k";
        private readonly EvrefenLicense _license;
        private LicenseStatus _licenseStatus;
        /// <summary>
        /// Maps each 0-based position in the key without dashes to that character's byte value.
        /// </summary>
        private Dictionary<byte, byte> _lickeys;
        private Settings _settings;
        private OptionCollection _options;
        private CalculateAlg _calulatealg;
        private string _calledappversion;
        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="calledAppName">Name der Anwendung</param>
        /// <param name="calledAppVersion">Version der Anwendung</param>
        public LicenseChecker(string calledAppName, string calledAppVersion)
        {
            // LicenseManager.Validate throws LicenseException when the provider grants no license,
            // so construction fails then.
            _license = (EvrefenLicense) LicenseManager.Validate(GetType(), this);
            // The status starts as DemoOut until a validation sets it.
            _licenseStatus = LicenseStatus.DemoOut;
            CalledAppName = calledAppName;
            CalledAppVersion = calledAppVersion;
        }

        /// <summary>
        /// A null version leaves _calledappversion null, because the setter ignores null.
        /// </summary>
        public LicenseChecker(string calledAppName) : this(calledAppName, null)
        {
        }

        // Destruktor
        ~LicenseChecker()
        {
            Dispose();
        }

        /// <summary>
        ///     Dispose
        /// </summary>
        public void Dispose()
        {
            // The getters rebuild these on next access. Options is then read again from the
            // settings, so SaveOption changes that were not saved with SaveOptions are lost.
            LicKeys = null;
            Options = null;
            Settings = null;
            CalulateAlg = null;
            GC.Collect();
        }

        /// <summary>
        ///     Settings validieren
        /// </summary>
        private void ValidateLicenseKey()
        {
            try
            {
                // Every exception in this method ends in DemoOut through the catch below.
                Trace.WriteLine(null, TraceLevel.Info, "ValidateLicenseKey ->");
                //Read Key
                var key = Options["registercode"];
                // Logs only whether a key exists, never the key itself.
                Trace.WriteLine(null, TraceLevel.Verbose, $"Key: {(key == null ? "none" : "***")}");

                //Read entry assembly Bytes
                LicKeys.Clear();

                // 29 characters is five groups of five plus four dashes. A key of any other
                // length, or none, skips all checks and leaves _licenseStatus as earlier calls set
                // it.
                if (key != null && key.Length == 29)
                {
                    var algorytm = ValidateKeyString(ref key);

                    // A key that fails the format checks in ValidateKeyString never reaches the
                    // rule checks.
                    if (algorytm == LicenseStatus.DemoOut)
                    {
                        LicenseStatus = LicenseStatus.DemoOut;
                        return;
                    }

                    // After the dashes are removed, 25 characters fill positions 0 to 24.
                    for (byte s = 0; s < key.Replace("-", string.Empty).Length; s++)
                    {
                        // For letters and digits, UTF-7 yields one ASCII byte, so for example 'A'
                        // is stored as 65. Larger sums are cut to a byte by the cast.
                        LicKeys.Add(s, (byte) ByteFromUnicode(key.Replace("-", string.Empty).Substring(s, 1)));
                    }

                    //Validate Key with algorythm
                    foreach (var code in UniCodeKeys)
                    {
                        // Every rule must hold. The first rule that fails leaves DemoOut and stops
                        // the loop. With no rules, the status stays as it was.
                        var valid = true;
                        switch (code.Operator)
                        {
                            case ']':
                            {
                                // The fields are 1-based key positions. A field of 0 makes
                                // Convert.ToByte throw, and a position above 25 finds no
                                // dictionary entry; both end in DemoOut. For example, rule
                                // 3]7;12]5 compares key[2]+key[6] with key[11]+key[4], and 'A'+'C'
                                // = 132 equals 'B'+'B' = 132.
                                var f1 = LicKeys[Convert.ToByte(code.Field1 - 1)] + LicKeys[Convert.ToByte(code.Field2 - 1)];
                                var f2 = LicKeys[Convert.ToByte(code.Field3 - 1)] + LicKeys[Convert.ToByte(code.Field4 - 1)];
                                if (f1 == f2)
                                {
                                    _licenseStatus = LicenseStatus.Licensed;
                                }
                                else
                                {
                                    _licenseStatus = LicenseStatus.DemoOut;
                                    valid = false;
                                }
                            }
                                break;
                            case '~':
                            {
                                // Absolute differences, so the order inside each pair does not
                                // matter.
                                var f1 = Math.Abs(LicKeys[Convert.ToByte(code.Field1 - 1)] - LicKeys[Convert.ToByte(code.Field2 - 1)]);
                                var f2 = Math.Abs(LicKeys[Convert.ToByte(code.Field3 - 1)] - LicKeys[Convert.ToByte(code.Field4 - 1)]);
                                if (f1 == f2)
                                {
                                    _licenseStatus = LicenseStatus.Licensed;
                                }
                                else
                                {
                                    _licenseStatus = LicenseStatus.DemoOut;
                                    valid = false;
                                }
                            }
                                break;
                            case '^':
                            {
                                // The largest product of two bytes is 65025, which fits in an int.
                                var f1 = LicKeys[Convert.ToByte(code.Field1 - 1)] * LicKeys[Convert.ToByte(code.Field2 - 1)];
                                var f2 = LicKeys[Convert.ToByte(code.Field3 - 1)] * LicKeys[Convert.ToByte(code.Field4 - 1)];
                                if (f1 == f2)
                                {
                                    _licenseStatus = LicenseStatus.Licensed;
                                }
                                else
                                {
                                    _licenseStatus = LicenseStatus.DemoOut;
                                    valid = false;
                                }
                            }
                                break;
                            case '[':
                            {
                                // Integer division truncates: 70/65 and 66/60 both give 1 and
                                // pass. A zero divisor throws DivideByZeroException, which ends in
                                // DemoOut.
                                var f1 = LicKeys[Convert.ToByte(code.Field1 - 1)] / LicKeys[Convert.ToByte(code.Field2 - 1)];
                                var f2 = LicKeys[Convert.ToByte(code.Field3 - 1)] / LicKeys[Convert.ToByte(code.Field4 - 1)];
                                if (f1 == f2)
                                {
                                    _licenseStatus = LicenseStatus.Licensed;
                                }
                                else
                                {
                                    _licenseStatus = LicenseStatus.DemoOut;
                                    valid = false;
                                }
                            }
                                break;
                        }

                        if (!valid)
                        {
                            break;
                        }
                    }
                }

                Trace.WriteLine(null, TraceLevel.Info, "ValidateKey <-");
            }
            catch (Exception ex)
            {
                // The private setter only assigns the field, so this does not start a new
                // validation.
                LicenseStatus = LicenseStatus.DemoOut;
                Trace.WriteLine(null, TraceLevel.Error, ex, "ValidateKey");
            }
        }

        /// <summary>
        ///     Valid Key string
        /// </summary>
        /// <param name="Key"></param>
        /// <returns>out of key</returns>
        private static LicenseStatus ValidateKeyString(ref string Key)
        {
            // Passes a key only if no dash group is one character five times and the key is pure
            // ASCII.
            string[] keypart = null;
            try
            {
                //Is key a valid key
                keypart = Key.Split('-');

                foreach (var s in keypart)
                {
                    var buchstabe = s;
                    // An empty group, for example from a double dash, throws here and gives
                    // DemoOut.
                    var c = buchstabe.ToCharArray()[0];

                    // The pattern is just the group's first character. A metacharacter such as '.'
                    // matches every character, and one such as '(' throws and gives DemoOut.
                    var rx = new Regex(c.ToString(), RegexOptions.CultureInvariant);

                    // Exactly five matches means a group like "77777".
                    if (rx.Matches(buchstabe, 0).Count == 5)
                    {
                        return LicenseStatus.DemoOut;
                    }
                }
                var enc = new ASCIIEncoding();

                //convert the string to a byte[] using Encoding.GetBytes()
                var buffer = enc.GetBytes(Key);

                //use the Encoding object's GetString() to translate the bytes back to a string
                var result = enc.GetString(buffer);

                // ASCIIEncoding replaces every non-ASCII character with '?', so such characters,
                // or a literal '?', fail the key.
                if (result.IndexOf('?') != -1)
                {
                    return LicenseStatus.DemoOut;
                }
            }
            catch
            {
                return LicenseStatus.DemoOut;
            }
            finally
            {
                // The finally block also runs after the returns inside try.
                if (keypart != null)
                {
                    Array.Clear(keypart, 0, keypart.Length);
                }
                GC.Collect();
            }
            // Licensed here only means that the string passed these format checks.
            return LicenseStatus.Licensed;
        }

        /// <summary>
        ///     Get the byte from unicode
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        private static int ByteFromUnicode(object Value)
        {
            // Returns the sum of the UTF-7 bytes of the value's string form.
            var utf7 = new UTF7Encoding();
            var bytes = utf7.GetBytes(Value.ToString());
            return bytes.Sum(b => b);
        }

        /// <summary>
        ///     Save all settings
        /// </summary>
        private void SaveOptions()
        {
            try
            {
                // Writes the whole collection. A failure is logged and not passed on.
                Settings.SaveSettings(Options);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex, "SaveOptions");
            }
        }

        /// <summary>
        ///     Save one setting in collection
        /// </summary>
        /// <param name="name">name of option</param>
        /// <param name="value">value of option</param>
        internal void SaveOption(string name, object value)
        {
            try
            {
                // A null value is stored as an empty string. The change stays in memory until
                // SaveOptions writes it.
                var op = new Option
                {
                    Name = name,
                    Value = value != null ? value.ToString() : string.Empty
                };

                Options.Add(op);
            }
            catch
            {
                // Any exception is logged and swallowed.
                Trace.WriteLine(null, TraceLevel.Error, "Die Einstellungen konnten nicht gespeichert werden.");
            }
        }

        /// <summary>
        ///     Create a copy of key
        /// </summary>
        /// <param name="licenseKey">the actual lic key</param>
        internal static void CreateCopy(string licenseKey)
        {
            try
            {
                // Opens the subkey, or creates it if missing, then stores the encrypted key and
                // the current time. The time is overwritten on every call, and any failure is
                // rethrown as FileNotFoundException with a localized message.
                using (var reguser = Registry.CurrentUser)
                {
                    var currentuser = reguser.OpenSubKey(GetRegPath(),
                        RegistryKeyPermissionCheck.ReadWriteSubTree);
                    if (currentuser == null)
                        currentuser = reguser.CreateSubKey(GetRegPath(),
                            RegistryKeyPermissionCheck.ReadWriteSubTree);

                    // A null encryption result is stored as an empty string.
                    var cryptkey = CryptoUserData.EncryptTripleDES(licenseKey) ?? string.Empty;

                    currentuser.SetValue(REG_KEY, cryptkey, RegistryValueKind.String);
                    // Local time ticks; ValidateDemoMode reads them back as the demo start.
                    currentuser.SetValue(REG_DATE, DateTime.Now.Ticks,RegistryValueKind.QWord);
                }
            }
            catch
            {
                throw new FileNotFoundException(strings.T10029);
            }
        }

        /// <summary>
        ///     Checks the exists of the copy
        /// </summary>
        private static bool ExistsCopy()
        {
            // True only when the subkey exists and has a REG_DATE value.
            var erg = false;
            using (var reguser = Registry.CurrentUser)
            {
                using (var caruser = reguser.OpenSubKey(GetRegPath(), RegistryKeyPermissionCheck.ReadSubTree))
                {
                    if (caruser != null)
                        erg = caruser.GetValue(REG_DATE) != null;
                }
            }

            return erg;
        }

        /// <summary>
        /// Gives each entry assembly its own subkey under REG_PATH.
        /// </summary>
        private static string GetRegPath()
        {
            var ea = new EntryAssembly();

            // ReSharper disable once UseStringInterpolation
            return string.Format(@"{0}\{1}", REG_PATH, ea.GetName());
        }

        /// <summary>
        ///     When application is updated
        ///     get the license key from copy to write it to settings
        /// </summary>
        private static string Migrate()
        {
            // Looks in the system directory for the file named by GetDummyFile. It decrypts the
            // first line and returns the part after '=' when the part before it is exactly "Key".
            // In every other case it returns an empty string.
            var entryAssembly = new EntryAssembly();
            var filename = entryAssembly.GetDummyFile();
            try
            {
                //Existiert eine Kopie mit dem gültigen Key
                if (File.Exists(System.IO.Path.Combine(Environment.SystemDirectory, filename)))
                {
                    using (var sr = File.OpenText(System.IO.Path.Combine(Environment.SystemDirectory, filename)))
                    {
                        string line;
                        while ((line = sr.ReadLine()) != null)
                        {
                            var temp = CryptoUserData.DecryptTripleDES(line).Split('=');
                            if (temp.Length > 1 && string.Equals(temp[0], "Key", StringComparison.Ordinal))
                            {
                                return temp[1];
                            }
                            // Only the first line is looked at.
                            break;
                        }
                    }
                }
            }
            catch (IOException ex)
            {
                // Only IOException is caught here; other exceptions, such as from decryption,
                // reach the caller.
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            return string.Empty;
        }

        #region Public

        /// <summary>
        ///     Event wird geworfen wenn der Status der Lizenz Demo ist
        /// </summary>
        public event EventHandler ShowLicenseDialog;

        /// <summary>
        ///     Event auslösen
        /// </summary>
        /// <param name="e">Argumente</param>
        protected virtual void OnShowLicenseDialog(EventArgs e)
        {
            // Checks subscribers first, because raising an event with no handlers would throw.
            if (ShowLicenseDialog != null)
            {
                ShowLicenseDialog(this, e);
            }
        }

        private Settings Settings
        {
            // Settings are tied to CalledAppName.
            get { return _settings ?? (_settings = new Settings(CalledAppName)); }
            set { _settings = value; }
        }

        internal OptionCollection Options
        {
            // Read once and cached. SaveOption edits this cached collection, and SaveOptions
            // writes it.
            get { return _options ?? (_options = Settings.ReadSettings()); }
            set { _options = value; }
        }

        private CalculateAlg CalulateAlg
        {
            get { return _calulatealg ?? (_calulatealg = new CalculateAlg()); }
            set { _calulatealg = value; }
        }
        private IEnumerable<UniCodeKey> UniCodeKeys
        {
            get
            {
                // Each access parses the rule string again with the same cached CalculateAlg. Its
                // list keeps earlier entries, so later accesses return the earlier rules plus a
                // new copy.
                return CalulateAlg.GetAlgorytm();
            }
        }

        private Dictionary<byte, byte> LicKeys
        {
            get
            {
                return _lickeys ?? (_lickeys = new Dictionary<byte, byte>());
            }
            set { _lickeys = value; }
        }

        internal string CalledAppName { get; set; }

        internal string CalledAppVersion
        {
            get { return _calledappversion; }
            set
            {
                if (value != null)
                {
                    // Keeps the first three characters, so "2.1.5" becomes "2.1". A string shorter
                    // than three characters throws ArgumentOutOfRangeException.
                    _calledappversion = value.Substring(0, 3);
                }
            }
        }

        /// <summary>
        /// Set by ValidateDemoMode. It stays 0 until a demo check has run.
        /// </summary>
        public int RemainingPeriod { get; set; }

        public int MaxExpirePeriod
        {
            // Same value as DemoDays.
            get { return GetAssemblyAttributs.GetDemoDaysAttribut(); }
        }

        /// <summary>
        ///     Demo days of the entry assembly ([AssemblyDemoDays])
        /// </summary>
        public int DemoDays
        {
            get { return GetAssemblyAttributs.GetDemoDaysAttribut(); }
        }

        internal int TimeOut
        {
            get
            {
                // 60000 is used when the option is missing or not an integer. TryParse sets the
                // value to 0 on failure, so the default is restored.
                var timeout = 60000;
                var value = Options["timeout"];

                if (value != null)
                {
                    if (!int.TryParse(value.ToString(), out timeout))
                    {
                        timeout = 60000;
                    }
                }
                return timeout;
            }
        }

        public LicenseStatus LicenseStatus
        {
            // Each read validates again, touches the registry and may save options, so callers
            // should keep the result instead of reading it repeatedly.
            get
            {
                ValidateLicenseKey();

                if (_licenseStatus == LicenseStatus.Licensed)
                {
                    // A copy mismatch sets DemoOut but does not run the demo check, so
                    // RemainingPeriod keeps its earlier value.
                    ValidateKeyCopy();
                }
                else
                {
                    ValidateDemoMode();
                }
                return _licenseStatus;
            }

            private set { _licenseStatus = value; }
        }

        /// <summary>
        /// Returns the stored option as it is; Validate(string) stores it in upper case.
        /// </summary>
        public string LicenseKey => Options["registercode"];

        #endregion

        #region Valiadte Demo

        /// <summary>
        ///     Validiert den Demozeitraum
        /// </summary>
        private void ValidateDemoMode()
        {
            // Any exception is swallowed, and the finally block always saves the options.
            try
            {
                Trace.WriteLine(null, TraceLevel.Info, "ValidateDemoMode ->");

                //Lizenz Infos aus der Registry lesen
                if (!ExistsCopy())
                {
                    // The first run stores an empty key and the current time, which starts the
                    // demo.
                    CreateCopy(string.Empty);
                }

                //Lizenz Informationen aus der Registry lesen
                var demoStart = DateTime.Now;
                using (var db = Registry.CurrentUser)
                {
                    using (var ds = db.OpenSubKey(GetRegPath(), RegistryKeyPermissionCheck.ReadSubTree))
                    {
                        if (ds != null)
                        {
                            var v = ds.GetValue(REG_DATE);
                            // GetValueKind throws when REG_DATE is absent, which ends the method
                            // through the empty catch.
                            if (ds.GetValueKind(REG_DATE) == RegistryValueKind.QWord)
                            {
                                // new DateTime() is tick zero, so adding the stored ticks rebuilds
                                // the saved local time.
                                var t = new DateTime().Add(TimeSpan.FromTicks((long)v));
                                demoStart = t;
                            }
                        }
                    }
                }

                var demoTime = DateTime.Today;
                
                // Today is midnight, so part-days are dropped. With a start 10 days ago at 09:00,
                // the difference is 9 days 15 hours, Days is 9, and a 30-day demo leaves 21.
                var days = demoTime.Subtract(demoStart);

                // Days is negative only when the stored start lies at least a whole day in the
                // future.
                if (days.Days > GetAssemblyAttributs.GetDemoDaysAttribut() || days.Days < 0)
                {
                    _licenseStatus = LicenseStatus.DemoOut;
                    RemainingPeriod = 0;
                    SaveOption("days",RemainingPeriod);
                }
                else
                {
                    _licenseStatus = LicenseStatus.DemoOn;
                    RemainingPeriod = GetAssemblyAttributs.GetDemoDaysAttribut() - days.Days;
                    // The "days" option is written only when it is missing or when the new
                    // remaining count is not larger than the stored one. This way the stored count
                    // does not go up.
                    if(String.IsNullOrEmpty(Options["days"]))
                    {
						SaveOption("days", RemainingPeriod);
                    }
                    else
                    {
                        // A non-numeric value throws FormatException, which ends the method
                        // through the outer catch.
                        var registryDays = Convert.ToInt32(Options["days"]);
                        if (RemainingPeriod <= registryDays)
                        {
                            SaveOption("days", RemainingPeriod);
                        }
                        else
                        {
                            if (registryDays >= RemainingPeriod && RemainingPeriod == GetAssemblyAttributs.GetDemoDaysAttribut())
                            {
                                SaveOption("days", RemainingPeriod);
                            }
                        }
                    }                   
                }

                if (Options != null)
                {
                    //Lizenz online validiert
                    if ((Options["webvalidate"] == null) || (string.Equals(Options["webvalidate"],"false", StringComparison.InvariantCultureIgnoreCase)))
                    {
                        if (_licenseStatus == LicenseStatus.Licensed && RemainingPeriod > 0)
                        {
                            _licenseStatus = LicenseStatus.DemoOn; //Online lizenzierung unterbunden
                        }
                        else
                        {
                            // With web validation missing or "false", zero days left ends the
                            // demo. With 30 demo days, a difference of exactly 30 days gives
                            // RemainingPeriod 0 and DemoOut.
                            if (RemainingPeriod <= 0)
                            {
                                _licenseStatus = LicenseStatus.DemoOut;
                            }
                        }
                    }
                    //Lizenz einfache Überprüfung
                    if (Options["days"] != null)
                    {
                        try
                        {
                            if (RemainingPeriod > Convert.ToInt32(Options["days"]))
                            {
                                if (Convert.ToInt32(Options["days"]) > 0)
                                {
                                    RemainingPeriod = Convert.ToInt32(Options["days"]) - 1; //eins weniger
                                    if (RemainingPeriod < 0)
                                    {
                                        RemainingPeriod = 0;
                                        _licenseStatus = LicenseStatus.DemoOut;
                                    }
                                    else
                                    {
                                        _licenseStatus = LicenseStatus.DemoOn;
                                    }
                                    SaveOption("days",RemainingPeriod);
                                }
                                else
                                {
                                    RemainingPeriod = 0;
                                    SaveOption("days",RemainingPeriod);
                                    _licenseStatus = LicenseStatus.DemoOut;
                                }
                            }
                        }
                        catch
                        {
                            // A stored value that is not numeric ends the demo.
                            _licenseStatus = LicenseStatus.DemoOut;
                        }
                    }
                }
                else
                {
                    // Reached only when reading the settings gave null. The status then depends
                    // only on the computed days.
                    if (RemainingPeriod > 0 && RemainingPeriod <= GetAssemblyAttributs.GetDemoDaysAttribut())
                    {
                        _licenseStatus = LicenseStatus.DemoOn;
                    }
                    else
                    {
                        _licenseStatus = LicenseStatus.DemoOut;
                    }
                }

                Trace.WriteLine(null, TraceLevel.Info, "ValidateDemoMode <-");
            }
            catch
            {
            }
            finally
            {
                //Settings in datei speichern
                SaveOptions();
            }
        }

        #endregion

        #region Validate Key

        /// <summary>
        ///     Vergleicht den Schlüssel der Kopie mit dem Schlüssel in Options
        /// </summary>
        private void ValidateKeyCopy()
        {
            // With an alternate license path, no registry comparison is made and Licensed is kept.
            try
            {
                //Open or create Registry Copy
                if (Settings.UseAlternateLicensePath)
                {
                    return;
                }

                using (var reguser = Registry.CurrentUser)
                {
                    var currentuser = reguser.OpenSubKey(GetRegPath(),
                        RegistryKeyPermissionCheck.ReadSubTree);

                    if (currentuser == null)
                    {
                        // If the subkey is missing, a copy with an empty key is written and opened
                        // again.
                        CreateCopy(string.Empty);
                        currentuser = reguser.OpenSubKey(GetRegPath(),
                            RegistryKeyPermissionCheck.ReadSubTree);
                    }

                    var cryptKey = currentuser.GetValue(REG_KEY,null);

                    // A missing value or one that is not a string counts as having no valid copy.
                    if(cryptKey == null || currentuser.GetValueKind(REG_KEY) != RegistryValueKind.String)
                    {
                        _licenseStatus = LicenseStatus.DemoOut;
                    }
                    else
                    {
                        var key = CryptoUserData.DecryptTripleDES((string) cryptKey);
                        //Key from copy is valid
                        if (key != null)
                        {
                            //Key from copy isnt same as in settings
                            _licenseStatus = string.Equals(key, Options["registercode"], StringComparison.Ordinal)
                                ? LicenseStatus.Licensed
                                : LicenseStatus.DemoOut;
                        }
                        else
                        {
                            // When decryption gives null, the options are saved before the status
                            // drops to DemoOut.
                            SaveOptions();
                            _licenseStatus = LicenseStatus.DemoOut;
                        }
                    }


                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex, "ValidateKeyCopy");
                // Goes through the private setter, which only sets the field.
                LicenseStatus = LicenseStatus.DemoOut;
            }
        }

        #endregion

        #region Public validate

        /// <summary>
        ///     Validiert den Lizenzschlüssel des Anwenders
        /// </summary>
        /// <param name="licenseKey">Der Lizenzschlüssel</param>
        /// <returns>True bei Erfolg</returns>
        public bool Validate(string licenseKey)
        {
            // Stores the key in upper case in memory only and runs the rule check; it does not
            // write the registry copy or save the settings. A key with five groups but not 29
            // characters skips the check, so the result reflects the status from earlier calls.
            var result = false;
            try
            {
                if (string.IsNullOrEmpty(licenseKey) || licenseKey.Split('-').Length != 5 )
                {
                    Trace.WriteLine(null, TraceLevel.Warning, "Invalid license key format");
                }
                else
                {
                    Trace.WriteLine(null, TraceLevel.Info, "Validate ->");

                    //Key in den InstCollektor laden
                    SaveOption("registercode", licenseKey.ToUpper());

                    //Wenn Key gültig ist Lizensiert einstellen
                    Trace.WriteLine(null, TraceLevel.Verbose, "Validate lic key");

                    ValidateLicenseKey(); //Key validieren

                    if (_licenseStatus == LicenseStatus.Licensed)
                    {
                        result = true;
                    }
                    Trace.WriteLine(null, TraceLevel.Info, "Validate <-");
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex, "Validate");
            }
            return result;
        }

        /// <summary>
        ///     Validiert die Lizenz beim Programmstart
        /// </summary>
        /// <param name="language">Sprache der Texte (zwei Buchstaben)</param>
        /// <param name="owner">Fenster, dem ein Lizenzdialog gehört</param>
        /// <returns>Status; Quit, wenn der Demozeitraum abgelaufen ist und das Programm enden soll</returns>
        public LicenseStatus Validate(string language, System.Windows.Forms.IWin32Window owner)
        {
            // An unknown culture name throws CultureNotFoundException here.
            strings.Culture = new System.Globalization.CultureInfo(language);
            // Reading the property runs the full key, copy and demo validation.
            var status = LicenseStatus;
            if (status != LicenseStatus.Licensed)
            {
                OnShowLicenseDialog(EventArgs.Empty);
            }
            // DemoOut is returned as Quit so the caller ends the program; DemoOn is returned as it
            // is.
            return status == LicenseStatus.DemoOut ? LicenseStatus.Quit : status;
        }

        /// <summary>
        ///     Zeigt den Lizenzstatus an
        /// </summary>
        /// <param name="language">Sprache der Texte (zwei Buchstaben)</param>
        /// <param name="owner">Besitzer des Dialogs</param>
        /// <returns>aktueller Status</returns>
        public LicenseStatus ShowForm(string language, System.Windows.Forms.IWin32Window owner)
        {
            // Sets the language of the localized texts before any dialog is shown.
            strings.Culture = new System.Globalization.CultureInfo(language);
            var status = LicenseStatus;
            if (status == LicenseStatus.Licensed)
            {
                // Shows a modal confirmation only for a licensed state. All other states go to the
                // ShowLicenseDialog handlers.
                using (var form = new Forms.FormLicenseOK(this))
                {
                    form.ShowDialog(owner);
                }
            }
            else
            {
                OnShowLicenseDialog(EventArgs.Empty);
            }
            return status;
        }

        /// <summary>
        ///     Save all settings from Settingsfile
        /// </summary>
        public void SaveInformation()
        {
            // Writes the cached options to the settings file.
            SaveOptions();
        }

        /// <summary>
        ///     Delete all settings from settingsfile
        /// </summary>
        public void DeleteInformation()
        {
            try
            {
                // The key is stored as an empty string and saved at once.
                SaveOption("registercode", null);
                SaveOptions();
                // Only sets the field; the next read of LicenseStatus validates again.
                LicenseStatus = LicenseStatus.Quit;

                var uninstallfile =
                    new FileInfo(System.IO.Path.Combine(Environment.CurrentDirectory, "Evrefen.Uninstall.exe"));
                if (uninstallfile.Exists)
                {
                    try
                    {
                        // Starts the uninstaller from the current directory with the application
                        // name as argument. Any failure is ignored.
                        Processing.ProgramStart(uninstallfile.FullName, CalledAppName);
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }

        #endregion
    }
}
