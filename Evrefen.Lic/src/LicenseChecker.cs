/*
 * Checks a 29-character license key against the rules from CalculateAlg and against an encrypted
 * copy kept in the registry. The key lives in the registercode option, which Options loads lazily
 * through Settings. Reading LicenseStatus runs the whole check each time. When the key check
 * fails, that read also clears the key from the file and the registry and may start
 * Evrefen.Uninstall.exe. Validate stores a new key and persists it only when it passes the rule
 * check. Settings, Options, CalculateAlg and LicKeys are created on first use, and Dispose drops
 * them so that they are rebuilt on the next access.
 */
using Microsoft.Win32;
using Evrefen.Lic.Crypto;
using Evrefen.Lic.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

namespace Evrefen.Lic
{
    public sealed class LicenseChecker : IProgramLicense, IDisposable
    {
        /// <summary>
        /// The registry copy lives under HKEY_CURRENT_USER in this path plus the entry assembly's
        /// name; see GetRegPath.
        /// </summary>
        private const string REG_PATH = @"Software\Evrefen";
        private const string REG_KEY = "k";
        private LicenseStatus _licenseStatus;
        private Settings _settings;
        private OptionCollection _options;
        private CalculateAlg _calculateAlg;
        /// <summary>
        /// Maps each position 0 to 24 of the dash-free key to the value of its character, and is
        /// refilled by every ValidateLicenseKey call.
        /// </summary>
        private Dictionary<byte, byte> _licKeys;

        public LicenseChecker(string calledAppName)
        {
            // The status starts as invalid until a check passes.
            _licenseStatus = LicenseStatus.InValid;
            CalledAppName = calledAppName;
        }

        ~LicenseChecker()
        {
            Dispose();
        }

        private Settings Settings
        {
            get => _settings ?? (_settings = new Settings(CalledAppName));
            set => _settings = value;
        }

        private OptionCollection Options
        {
            // The first access reads the settings file; after Dispose, the next access reads it
            // again.
            get => _options ?? (_options = Settings.ReadSettings());
            set => _options = value;
        }

        private CalculateAlg CalculateAlg
        {
            get => _calculateAlg ?? (_calculateAlg = new CalculateAlg());
            set => _calculateAlg = value;
        }

        /// <summary>
        /// Calls GetAlgorithm on every access rather than caching a result.
        /// </summary>
        private IEnumerable<UniCodeKey> UniCodeKeys => CalculateAlg.GetAlgorithm();

        private Dictionary<byte, byte> LicKeys
        {
            get => _licKeys ?? (_licKeys = new Dictionary<byte, byte>());
            set => _licKeys = value;
        }

        private string CalledAppName { get; }

        public LicenseStatus LicenseStatus
        {
            get
            {
                // Runs the rule check first. On Valid, the registry copy must also match. Any
                // other status clears the stored key and may launch the uninstaller.
                ValidateLicenseKey();
                switch (_licenseStatus)
                {
                    case LicenseStatus.Valid:
                        ValidateKeyCopy();
                        break;

                    default:
                        DeleteInformation();
                        break;
                }
                return _licenseStatus;
            }
            private set => _licenseStatus = value;
        }
        public string LicenseKey => Options["registercode"];

        /// <summary>
        /// Only drops references. Settings.Dispose is not called here, and the next use of any lazy
        /// property recreates it.
        /// </summary>
        public void Dispose()
        {

            LicKeys = null;

            Options = null;

            Settings = null;

            CalculateAlg = null;

            GC.Collect();
        }

        /// <summary>
        /// Validiert den Lizenzschlüssel.
        /// </summary>
        private void ValidateLicenseKey()
        {
            try
            {
                Trace.TraceInformation("ValidateLicenseKey ->");
                var Key = Options["registercode"];
                Trace.TraceInformation("Key: " + (string.IsNullOrEmpty(Key) ? string.Empty : "***"));

                // Clearing first means positions from an earlier key never remain. A key that is
                // missing or not 29 characters long leaves _licenseStatus as it was.
                LicKeys.Clear();

                // 29 characters is five groups of five plus four dashes, for example
                // ABCDE-FGHIJ-KLMNO-PQRST-UVWXY.
                if (Key != null && Key.Length == 29)
                {
                    if (!ValidateKeyString(ref Key))
                    {
                        LicenseStatus = LicenseStatus.InValid; // Key String InValid
                        return;
                    }
                    for (byte i = 0; i < Key.Replace("-", string.Empty).Length; i++)
                    {
                        // Each of the 25 characters is stored as the sum of its UTF-7 bytes.
                        // Letters and digits encode directly, so 'A' gives 65 and '7' gives 55.
                        LicKeys.Add(i, (byte) ByteFromUnicode(Key.Replace("-", string.Empty).Substring(i, 1)));
                    }

                    // Without any rules, no key can be accepted.
                    if (!UniCodeKeys.Any())
                    {
                        LicenseStatus = LicenseStatus.InValid; // Lizenzdateishlüssel fehlt
                        return;
                    }
                    // Every rule must hold. The first failing rule sets InValid and stops, and
                    // passing all of them leaves Valid. Rule fields are 1-based positions: a field
                    // of 0 or above 25 throws, and the catch below makes the key invalid. Rules
                    // with another operator are ignored.
                    foreach (var uc in UniCodeKeys)
                    {
                        if (uc.Operator.Equals(']'))
                        {
                            // ']' compares sums. Example: rule 1]2;3]4 with a key starting ABBA
                            // gives 65+66 and 66+65, so 131 equals 131 and the rule passes.
                            var x = LicKeys[Convert.ToByte(uc.Field1 - 1)] + LicKeys[Convert.ToByte(uc.Field2 - 1)];
                            var y = LicKeys[Convert.ToByte(uc.Field3 - 1)] + LicKeys[Convert.ToByte(uc.Field4 - 1)];
                            if (x == y)
                            {
                                LicenseStatus = LicenseStatus.Valid;
                            }
                            else
                            {
                                LicenseStatus = LicenseStatus.InValid; // Lizenzdateishlüssel fehlerhaft
                                break;
                            }
                        }
                        else if (uc.Operator.Equals('~'))
                        {
                            // '~' compares absolute differences of the two character pairs.
                            var x = Math.Abs(LicKeys[Convert.ToByte(uc.Field1 - 1)] - LicKeys[Convert.ToByte(uc.Field2 - 1)]);
                            var y = Math.Abs(LicKeys[Convert.ToByte(uc.Field3 - 1)] - LicKeys[Convert.ToByte(uc.Field4 - 1)]);
                            if (x == y)
                            {
                                LicenseStatus = LicenseStatus.Valid;
                            }
                            else
                            {
                                LicenseStatus = LicenseStatus.InValid; // Lizenzdateishlüssel fehlerhaft
                                break;
                            }
                        }
                        else if (uc.Operator.Equals('^'))
                        {
                            // '^' compares products of the two character pairs.
                            var x = LicKeys[Convert.ToByte(uc.Field1 - 1)] * LicKeys[Convert.ToByte(uc.Field2 - 1)];
                            var y = LicKeys[Convert.ToByte(uc.Field3 - 1)] * LicKeys[Convert.ToByte(uc.Field4 - 1)];
                            if (x == y)
                            {
                                LicenseStatus = LicenseStatus.Valid;
                            }
                            else
                            {
                                LicenseStatus = LicenseStatus.InValid; // Lizenzdateishlüssel fehlerhaft
                                break;
                            }
                        }
                        else if (uc.Operator.Equals('['))
                        {
                            // '[' compares integer quotients, so 7/2 and 6/2 both give 3. A
                            // divisor of 0 throws, and the key becomes invalid.
                            var x = LicKeys[Convert.ToByte(uc.Field1 - 1)] / LicKeys[Convert.ToByte(uc.Field2 - 1)];
                            var y = LicKeys[Convert.ToByte(uc.Field3 - 1)] / LicKeys[Convert.ToByte(uc.Field4 - 1)];
                            if (x == y)
                            {
                                LicenseStatus = LicenseStatus.Valid;
                            }
                            else
                            {
                                LicenseStatus = LicenseStatus.InValid; // Lizenzdateishlüssel fehlerhaft
                                break;
                            }
                        }
                    }
                }
                Trace.TraceInformation("ValidateKey <-");
            }
            catch (Exception ex)
            {
                LicenseStatus = LicenseStatus.InValid; // Lizenzdateishlüssel fehlerhaft
                Trace.TraceError(ex.ToString());
            }
        }
        /// <summary>
        /// Prüft, ob der Schlüsselstring verschlüsselt werden kann.
        /// </summary>
        /// <param name="Key"></param>
        /// <returns></returns>
        private static bool ValidateKeyString(ref string Key)
        {
            string[] keys = null;
            try
            {
                keys = Key.Split('-');
                // With the 29-character length already checked, five-character groups imply
                // exactly five groups, because 5k + (k - 1) = 29 only for k = 5.
                for (byte i = 0; i < keys.Length; i++)
                {
                    if (keys[i].Length != 5)
                    {
                        return false;
                    }
                }
                var ae = new ASCIIEncoding();
                var bKey = ae.GetBytes(Key);
                // ASCIIEncoding turns every non-ASCII character into '?', so a key containing such
                // a character, or a literal '?', is rejected.
                if (ae.GetString(bKey).IndexOf('?') != -1)
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
            finally
            {
                if (keys != null)
                {
                    Array.Clear(keys, 0, keys.Length);
                }
                GC.Collect();
            }
            return true;
        }

        private static int ByteFromUnicode(object Value)
        {
            // Sums the bytes of the string's UTF-7 encoding.
            return new UTF7Encoding().GetBytes(Value.ToString()).Sum(b => b);
        }

        private void SaveOptions()
        {
            try
            {
                // SaveSettings writes the file and also the registry copy of registercode.
                Settings.SaveSettings(Options);
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.ToString());
            }
        }


        /// <summary>
        /// Speichert den übergebenen Wert in die Kollection von Einstellungen.
        /// </summary>
        /// <param name="name">Der Name, unter dem der Wert gespeichert werden soll.</param>
        /// <param name="value">Der Wert, der gespeichert werden soll.</param>
        private void SaveOption(string name, object value)
        {
            try
            {
                var opt = new Option
                {
                    Name = name,
                    Value = value != null ? value.ToString() : string.Empty
                };
                // Only changes the in-memory collection, replacing any option with the same name;
                // SaveOptions persists it.
                Options.Add(opt);
            }
            catch
            {
                Trace.TraceInformation("Die Einstellungen konnten nicht gespeichert werden.");
            }
        }

        internal static void CreateCopy(string licenseKey)
        {
            try
            {
                using (var registryKey = Registry.CurrentUser)
                {
                    // Opens the per-application subkey for writing, or creates it when it does not
                    // exist.
                    var key = registryKey.OpenSubKey(GetRegPath(), RegistryKeyPermissionCheck.ReadWriteSubTree)
                              ?? registryKey.CreateSubKey(GetRegPath(), RegistryKeyPermissionCheck.ReadWriteSubTree);

                    // The key is stored encrypted. A null result from encryption is stored as an
                    // empty string.
                    var encryptedKey = CryptoUserData.EncryptTripleDES(licenseKey) ?? string.Empty;
                    key.SetValue(REG_KEY, encryptedKey, RegistryValueKind.String);
                }
            }
            catch
            {
                // Every failure is reported as FileNotFoundException; SaveKeyCopy catches it.
                throw new FileNotFoundException();
            }
        }

        private void ValidateKeyCopy()
        {
            try
            {
                // With an alternate license folder there is no registry copy, so a Valid result
                // from the rule check stands.
                if (Settings.UseAlternateLicensePath)
                {
                    return;
                }

                using (var registryKey = Registry.CurrentUser)
                {
                    var key = registryKey.OpenSubKey(GetRegPath(), RegistryKeyPermissionCheck.ReadSubTree);
                    if (key == null)
                    {
                        // A missing subkey is created with an encrypted empty key. An empty key
                        // never equals a real registercode, so the status becomes invalid.
                        CreateCopy(string.Empty);
                        key = registryKey.OpenSubKey(GetRegPath(), RegistryKeyPermissionCheck.ReadSubTree);
                    }

                    var value = key.GetValue(REG_KEY);
                    if (value != null && key.GetValueKind(REG_KEY) == RegistryValueKind.String)
                    {
                        var val = CryptoUserData.DecryptTripleDES((string)value);
                        if (val != null)
                        {
                            // The comparison is ordinal and case-sensitive. Validate stores keys
                            // in upper case, so the file and the copy hold the same text.
                            _licenseStatus = string.Equals(val, Options["registercode"], StringComparison.Ordinal) ? LicenseStatus.Valid : LicenseStatus.InValid;
                        }
                        else
                        {
                            // A copy that cannot be decrypted is rewritten from the current
                            // options through SaveSettings, and the status is still invalid for
                            // this check.
                            SaveOptions();
                            _licenseStatus = LicenseStatus.InValid;
                        }
                    }
                    else
                    {
                        _licenseStatus = LicenseStatus.InValid;
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.ToString());
                LicenseStatus = LicenseStatus.InValid;
            }
        }

        private void DeleteKeyCopy()
        {
            try
            {
                if (Settings.UseAlternateLicensePath)
                {
                    return;
                }

                using (var registryKey = Registry.CurrentUser)
                {
                    // Removes the whole per-application subtree; false suppresses the error when
                    // it does not exist.
                    registryKey.DeleteSubKeyTree(GetRegPath(), false
                    );
                    _licenseStatus = LicenseStatus.InValid;
                }
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.ToString());
                LicenseStatus = LicenseStatus.InValid;
            }
        }

        /// <summary>
        /// Validiert den Lizenzschlüssel.
        /// </summary>
        /// <param name="licenseKey">Der zu prüfende Lizenzschlüssel.</param>
        /// <returns>
        /// 	<c>true</c>, wenn der Lizenzschlüssel gültig ist, andernfalls <c>false</c>.
        /// </returns>
        public bool Validate(string licenseKey)
        {
            var versionState = false;
            try
            {
                // Only the count of five dash-separated groups is checked here; ValidateLicenseKey
                // checks lengths and characters.
                if(string.IsNullOrEmpty(licenseKey) || licenseKey.Split('-').Length !=5)
                { 
                    Trace.TraceWarning("Invalid license key format");
                    return false;
                }
                Trace.TraceInformation("Validate ->");
                licenseKey = licenseKey.Trim();

                // The key is upper-cased before the check, so the rule values come from upper-case
                // characters.
                SaveOption("registercode", licenseKey.ToUpper());
                Trace.TraceInformation("Validate lic key");
                ValidateLicenseKey();
                // Reads the field, not the property, so no registry comparison or deletion runs
                // here. A rejected key stays only in memory until something calls SaveOptions.
                if (_licenseStatus == LicenseStatus.Valid)
                {
                    // Persisting writes both the file and the registry copy.
                    SaveOptions();
                    versionState = true;
                }
                Trace.TraceInformation("Validate <-");
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.ToString());
            }
            return versionState;
        }

        public void SaveInformation()
        {
            SaveOptions();
        }


        /// <summary>
        /// Diese Methode entfernt die Autentifizierungsschlüssel für die Lizenz.
        /// </summary>
        public void DeleteInformation()
        {
            try
            {
                // Stores an empty registercode, because SaveOption turns null into an empty
                // string.
                SaveOption("registercode", null);
                // SaveOptions also rewrites the registry copy, so DeleteKeyCopy must run after it
                // or the copy would come back.
                SaveOptions();
                // Entferne den Schlüsselstring (Kopie)
                DeleteKeyCopy();
                LicenseStatus = LicenseStatus.InValid;
                // The uninstaller is looked up in the current working directory, not the program
                // folder, and receives the application name as its argument.
                var file = new FileInfo(Path.Combine(Environment.CurrentDirectory, "Evrefen.Uninstall.exe"));
                if (file.Exists)
                {
                    try
                    {
                        ProgramStart(new ProcessStartInfo(file.FullName, CalledAppName));
                    }
                    catch
                    {
                    }
                }
            }
            catch { }
        }

        private static void ProgramStart(ProcessStartInfo startInfo)
        {
            Process proc;
            if (startInfo == null)
                throw new ArgumentNullException(nameof(startInfo), @"The argument 'startInfo' can not be null.");
            try
            {
                Trace.TraceInformation("ProgramStart ->");
                proc = Process.Start(startInfo);
                Trace.TraceInformation("ProcessID: " + proc?.Id, nameof(ProgramStart));
            }
            catch (PlatformNotSupportedException ex)
            {
                Trace.TraceError(ex.ToString());
            }
            catch (Win32Exception ex)
            {
                Trace.TraceError(ex.ToString());
            }
            catch (InvalidOperationException ex)
            {
                // For an InvalidOperationException, the start is retried. On Windows versions with
                // major number 6 or higher, the retry uses the runas verb. An exception from that
                // retry is not caught here and reaches the caller.
                Trace.TraceError(ex.ToString());
                var os = Environment.OSVersion.Version;
                if (os.Major >= 6)
                {
                    startInfo.Verb = "runas";
                }
                proc = Process.Start(startInfo);

                try
                {
                    Trace.TraceInformation("ProcessID: " + proc?.Id, nameof(ProgramStart));
                }
                catch (Exception ex1)
                {
                    Trace.TraceError(ex1.ToString());
                }
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.ToString());
            }
            Trace.TraceInformation("ProgramStart <-");
        }

        private static string GetRegPath()
        {
            var entryAssembly = new EntryAssembly();
            // Gives each host program its own subkey, named after the entry assembly, below
            // Software\Evrefen.
            return REG_PATH + "\\" + entryAssembly.GetName();
        }
    }
}
