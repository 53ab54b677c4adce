/*
 * Supplies licenses to the .NET component licensing system. At run time a license is granted only
 * if the entry assembly embeds a resource set whose "license" entry decrypts to the entry
 * assembly's own name. At design time a design-time license is returned without any check.
 * IsKeyValid takes the decryption key and IV from text hidden in an image resource of this
 * assembly, read through Secret.Read, and passes them to Decrypt for that comparison.
 */
using System;
using System.IO;
using System.Text;
using System.Resources;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Collections;

namespace Evrefen.Common.GetLicense
{
    public class EvrefenLicenseProvider : LicenseProvider
    {
        private string _licensekey;
        /// <summary>
        /// Static, so a single cached license is shared by every provider instance and every
        /// licensed type in the process.
        /// </summary>
        private static License _license = null;

        public override License GetLicense(LicenseContext context, Type type, Object instance, bool allowExceptions)
        {
            string objectname = context.GetSavedLicenseKey(type, null);
            if (context.UsageMode == LicenseUsageMode.Runtime)
            {
                // Validation runs only while nothing is cached; once a run-time license exists,
                // later calls return it without checking again.
                if (_license == null || !(_license is EvrefenLicense))
                {
                    if (IsKeyValid())
                    {
                        context.SetSavedLicenseKey(type, _licensekey);
                        _license = new EvrefenLicense(ref _licensekey);
                    }
                    else
                    {
                        throw new LicenseException(type, instance, "Your license is not valid.");
                    }
                }
            }
            else // design time
            {
                // Design mode skips validation and replaces the cached license, so design-time use
                // always succeeds.
                _licensekey = "Designtime license";
                _license = new EvrefenLicense(ref _licensekey);
            }
            return _license;
        }

        private bool IsKeyValid()
        {
            string[] resourceNames = null;
            IResourceReader reader = null;
            IDictionaryEnumerator enumerator = null;
            Assembly assembly = null;
            Stream stream = null;
            string key = null;
            bool retCode = false;


            byte[] resourcekey = null;
            byte[] resourceiv = null;

            resourceNames = Assembly.GetEntryAssembly().GetManifestResourceNames();
            foreach (string s in resourceNames)
            {
                // Takes the first entry-assembly resource whose name contains this text, ignoring
                // case; if none matches, reader stays null and the method returns false.
                if (s.IndexOf("evrefen.components.resources", StringComparison.InvariantCultureIgnoreCase) != -1)
                {
                    reader = new ResourceReader(Assembly.GetEntryAssembly().GetManifestResourceStream(s));
                    break;
                }
            }
            if (reader != null)
            {
                assembly = Assembly.GetExecutingAssembly();
                stream = assembly.GetManifestResourceStream("Evrefen.Common.evrefen_logo.gif");

                if (stream != null)
                {
                    // The key and IV are Base64 segments inside the text read from the image, each
                    // located by the marker string just before it.
                    key = new Secret().Read(stream);
                    resourcekey = Convert.FromBase64String(key.Substring(key.LastIndexOf("sW4uYEk") + 7, key.IndexOf("Sw4UVI") - 7));
                    resourceiv = Convert.FromBase64String(key.Substring(key.LastIndexOf("Sw4UVI") + 6));

                    enumerator = reader.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        if (string.Equals(enumerator.Key.ToString(), "license"))
                        {
                            // decrypt licensekey 
                            if ( Assembly.GetEntryAssembly().GetName().Name.CompareTo(Decrypt(resourcekey, resourceiv, enumerator.Value)) != 0 )
                            {
                                break;
                            }
                            else
                            {
                                retCode = true; // success
                                break;
                            }
                        }
                    }
                }
                reader.Close();
            }
            return retCode;
        }

        /// <summary>
        /// Base64-decodes the stored value, decrypts it with Rijndael using the given key and IV,
        /// and decodes the bytes as ASCII with NUL characters removed. A NotSupportedException is
        /// traced and null is returned, which IsKeyValid treats as a mismatch.
        /// </summary>
        private string Decrypt(byte[] key, byte[] iv, object cryptedlicense)
        {

            ASCIIEncoding enc = new ASCIIEncoding();
            RijndaelManaged rijndaelManaged = new RijndaelManaged();
            byte[] encryptedBytes = null;
            byte[] decryptedBytes = null;
            string decryptedSource = null;
            try
            {
                encryptedBytes = Convert.FromBase64String(cryptedlicense.ToString());
                ICryptoTransform cryptoTransform = rijndaelManaged.CreateDecryptor(key, iv);
                MemoryStream memoryStream = new MemoryStream(encryptedBytes);
                CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoTransform, CryptoStreamMode.Read);
                // Decrypted data with padding removed is no longer than the ciphertext, so this
                // buffer is large enough; its unused tail stays zero and is stripped below.
                decryptedBytes = new byte[encryptedBytes.Length];
                cryptoStream.Read(decryptedBytes, 0, decryptedBytes.Length);
                decryptedSource = enc.GetString(decryptedBytes);
                decryptedSource = decryptedSource.Replace("\0", "");
            }
            catch (NotSupportedException ex)
            {
                System.Diagnostics.Trace.WriteLine(ex, TraceLevel.Info.ToString());
            }
            return decryptedSource;
        }
    }
}
