using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Security.Cryptography;
using System.Text;
using System.Diagnostics;
using System.Windows.Forms;

using Evrefen.Common;

namespace Evrefen.Lima.Crypto
{
    internal class GetEntryAssemblyInfo
    {
        #region AlgorytmFromAssembly

        internal string AlgorytmFromAssembly()
        {
            string result = null;
            
            try
            {
                Assembly thisExe = Assembly.GetEntryAssembly();
                foreach (string file in thisExe.GetManifestResourceNames())
                {
                    if (file.IndexOf("evrefen_logo_small.gif") == -1)
                        continue;

                    using (Stream resourcesFileStream = thisExe.GetManifestResourceStream(file))
                    {
                        if (resourcesFileStream == null)
                            break;
                        result = Secret.Read(resourcesFileStream);
                        resourcesFileStream.Close();
                        break;
                    }
                }

                if (result != null)
                {
                    String encStr;
                    using (Stream resourcesFileStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Evrefen.Lima.Resources.evrefen_logo.gif"))
                    {
                        if (resourcesFileStream != null)
                        {
                            encStr = Secret.Read(resourcesFileStream);
                            Byte[] key = Convert.FromBase64String(encStr.Substring(encStr.LastIndexOf("sW4uYEk") + 7, encStr.IndexOf("Sw4UVI") - 7));
                            Byte[] iv = Convert.FromBase64String(encStr.Substring(encStr.LastIndexOf("Sw4UVI") + 6));

                            result = Decrypt(key, iv, result);
                            resourcesFileStream.Close();
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Evrefen.Common.Trace.WriteLine((IWin32Window)null, TraceLevel.Error, exc, "AlgorytmFromAssembly");
            }
            return (result);
        }
        #endregion

        #region GetDataFromAssembly

        internal string GetDummyFileName()
        {
            try
            {
                String[] resourcesFiles = System.Reflection.Assembly.GetEntryAssembly().GetManifestResourceNames();
                IResourceReader reader = null;
                foreach (string item in resourcesFiles)
                {
                    if (item.IndexOf("evrefen.components.resources") == -1)
                        continue;
                    reader = new ResourceReader(System.Reflection.Assembly.GetEntryAssembly().GetManifestResourceStream(item));
                    break;
                }

                if (reader != null)
                {
                    IDictionaryEnumerator ider = reader.GetEnumerator();
                    while (ider.MoveNext())
                    {
                        if (ider.Key.Equals("dummyfile"))
                        {
                            reader.Close();
                            return (ider.Value.ToString());
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Evrefen.Common.Trace.WriteLine((IWin32Window)null, TraceLevel.Error, exc, "GetDummyFileName");
            }

            return (null);
        }


        #endregion

        #region Helpers
        private static string Decrypt(Byte[] key, Byte[] iv, Object cryptedlicense)
        {
            string result = null;
            ASCIIEncoding encoding = new ASCIIEncoding();
            try
            {
                RijndaelManaged encalg = new RijndaelManaged();
                Byte[] toDencrypt = Convert.FromBase64String(cryptedlicense.ToString());

                ICryptoTransform ict = encalg.CreateDecryptor(key, iv);
                CryptoStream cryptoStream = new CryptoStream(new MemoryStream(toDencrypt), ict, CryptoStreamMode.Read);

                Byte[] fromEncrypt = new byte[toDencrypt.Length];
                cryptoStream.Read(fromEncrypt, 0, fromEncrypt.Length);

                result = encoding.GetString(fromEncrypt);
                result = result.Replace("\0",string.Empty);
            }
            catch (Exception exc)
            {
                Evrefen.Common.Trace.WriteLine((IWin32Window)null, TraceLevel.Error, exc, "Decrypt");
            }
            return (result);
        }


        #endregion
    }
}
