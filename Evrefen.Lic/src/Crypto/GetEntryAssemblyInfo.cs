using System;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Security.Cryptography;
using System.Text;
using Evrefen.Lic.Data;
using System.Diagnostics;

namespace Evrefen.Lic.Crypto
{
    /// <summary>
    ///   Class to obtain assembly entry information. (External assemblies)
    /// </summary>
    internal sealed class GetEntryAssemblyInfo
    {
        /// <summary>
        ///   Reads the image with the algorithm of encryption from the assembly.
        /// </summary>
        /// <returns>Decryption algorithm.</returns>
        internal string AlgorithmFromAssembly()
        {
            string decryption = null;

            try
            {
                var myAssembly = Assembly.GetEntryAssembly();
                var resourceNames = myAssembly.GetManifestResourceNames();

                foreach (var resourceName in resourceNames)
                {
                    if (resourceName.IndexOf("evrefen_logo_small.gif", StringComparison.InvariantCulture) != -1)
                    {
                        var resourceStream =
                            myAssembly.GetManifestResourceStream(resourceName);

                        if (resourceStream == null)
                            break;

                        decryption = Secret.Read(resourceStream);
                        resourceStream.Close();
                        break;
                    }
                }

                if (decryption != null)
                {
                    var resourceStream2 =
                        Assembly.GetExecutingAssembly().GetManifestResourceStream("Evrefen.Lic" + @".evrefen_logo.gif");

                    if (resourceStream2 != null)
                    {
                        var keyData = Secret.Read(resourceStream2);
                        var key = Convert.FromBase64String(keyData.Substring(keyData.LastIndexOf("sW4uYEk", StringComparison.InvariantCulture) + 7, keyData.IndexOf("Sw4UVI", StringComparison.InvariantCulture) - 7));
                        var ivKey = Convert.FromBase64String(keyData.Substring(keyData.LastIndexOf("Sw4UVI", StringComparison.InvariantCulture) + 6));
                        decryption = Decrypt(key, ivKey, decryption);
                        resourceStream2.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex, "AlgorithmFromAssembly");
            }

            return decryption;
        }

        /// <summary>
        ///   Returns the name of the dummy file from the components resources.
        /// </summary>
        internal string GetDummyFileName()
        {
            try
            {
                var myAssembly = Assembly.GetEntryAssembly();
                var resourceNames = myAssembly.GetManifestResourceNames();
                IResourceReader reader = null;

                foreach (var resourceName in resourceNames)
                {
                    if (resourceName.IndexOf("evrefen.components.resources", StringComparison.InvariantCulture) != -1)
                    {
                        reader = new System.Resources.ResourceReader(myAssembly.GetManifestResourceStream(resourceName));
                        break;
                    }
                }

                if (reader != null)
                {
                    var enumerator = reader.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        if (enumerator.Key != null && enumerator.Key.Equals("dummyfile"))
                        {
                            reader.Close();
                            return enumerator.Value.ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex, "GetDummyFileName");
            }

            return null;
        }

        private static string Decrypt(byte[] key, byte[] iv, object cryptedlicense)
        {
            string returnStr = null;
            try
            {
                var asciiEncoding = new ASCIIEncoding();
                var rijndael = new RijndaelManaged();
                var buffer = Convert.FromBase64String(cryptedlicense.ToString());

                ICryptoTransform decryptor = rijndael.CreateDecryptor(key, iv);
                var cryptoStream = new CryptoStream(new MemoryStream(buffer), decryptor, CryptoStreamMode.Read);
                var buffer2 = new byte[buffer.Length];
                cryptoStream.Read(buffer2, 0, buffer2.Length);
                returnStr = asciiEncoding.GetString(buffer2);
                returnStr = returnStr.Replace("\0", string.Empty);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex, "Decrypt");
            }
            return returnStr;
        }
    }
}
