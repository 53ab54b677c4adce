/*
 * Keeps one password per application name in a shared XML file under the common application data
 * folder, stored as Base64 text of a TripleDES ciphertext. The constructor reads the file straight
 * away and fills Password. Callers then change Password and call Serialize, which either
 * overwrites the matching pwd element or adds a new app entry. PasswordCrypted links the two
 * directions: reading it encrypts Password, and setting it decrypts into Password.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using Evrefen.Common;

namespace Evrefen.SystemControl
{
    [Serializable]
    public class AppProtection
    {
        #region Properties
        /// <summary>
        /// Ends in a backslash, so CompleteFilePath can append the file name without a separator.
        /// </summary>
        string Path
        {
            get
            {
                return String.Format(@"{0}\Evrefen\", Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)); ;
            }
        }

        string CompleteFilePath
        {
            get
            {
                return String.Format("{0}protection.config", Path);
            }
        }


        public string ApplicationName
        {
            get;
            private set;
        }

        public string Password
        {
            get;
            set;
        }

        /// <summary>
        /// Each read encrypts the current Password anew. Because the key and IV never change, the
        /// same password always gives the same Base64 string.
        /// </summary>
        string PasswordCrypted
        {
            get
            {
                return EncryptTripleDES(Password);
            }
            set
            {
                Password = DecryptTripleDES(value);
            }
        }
        #endregion

        #region Fields
        private byte[] tdesKey = Convert.FromBase64String("KEYPLACEHOLDERKEYPLACEHOLDERKEY0");
        private byte[] tdesIV = Convert.FromBase64String("IVPLACEHOLD=");

        /// <summary>
        /// One cipher instance is shared by both conversion methods, and each of them sets Key and
        /// IV on it before transforming.
        /// </summary>
        TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
        #endregion

        #region Constructor
        /// <summary>
        /// Any exception from Deserialize, such as a malformed file or a wrong first tag, is
        /// dropped here, so construction still succeeds and Password stays null.
        /// </summary>
        public AppProtection(string applicationName)
        {
            if (applicationName == null) throw new ArgumentNullException("applicationName");
            this.ApplicationName = applicationName;

            try
            {
                Deserialize();
            }
            catch
            {
            }
        }
        #endregion

        #region Public
        public void Serialize()
        {
            XmlDocument xmlDocument = new XmlDocument();
            // With no resolver, Load does not fetch external resources that the file refers to.
            xmlDocument.XmlResolver = null;
            if (File.Exists(CompleteFilePath))
            {
                xmlDocument.Load(CompleteFilePath);
                XmlNode pwdNode = null;
                // The name attribute is compared exactly and case-sensitively here. An app with
                // that name but no pwd child does not end the search.
                foreach (XmlNode appNode in xmlDocument.SelectNodes("//apps/app"))
                {
                    XmlAttribute nameAttribute = appNode.Attributes["name"];
                    if (nameAttribute != null && nameAttribute.Value == ApplicationName)
                    {
                        pwdNode = appNode.SelectSingleNode("pwd");
                        if (pwdNode != null)
                            break;
                    }
                }
                if (pwdNode != null)
                {
                    pwdNode.InnerXml = PasswordCrypted;
                }
                else
                {
                    // When there is no usable entry, a new app element is added to the loaded
                    // document, so other applications' entries are kept.
                    CreateXmlDocument(xmlDocument);
                }
            }
            else
            {
                CreateXmlDocument(xmlDocument);
            }
            // Creates the folder on the first save. Errors from Load and Save are not caught here
            // and reach the caller.
            Directory.CreateDirectory(Path);
            xmlDocument.Save(CompleteFilePath);
        }
        #endregion
        #region Private
        /// <summary>
        /// Reads the file node by node. The first app element whose name matches ApplicationName,
        /// ignoring case, sets a flag, and the first pwd element read after that supplies the
        /// ciphertext; the loop then stops. A missing file leaves Password untouched.
        /// </summary>
        private void Deserialize()
        {
            if (File.Exists(CompleteFilePath))
            {
                XmlTextReader xmlReader = new XmlTextReader(File.OpenRead(CompleteFilePath));
                xmlReader.WhitespaceHandling = WhitespaceHandling.None;
                xmlReader.DtdProcessing = DtdProcessing.Prohibit;
                xmlReader.XmlResolver = null;
                try
                {
                    bool isValidApplicationFound = false;
                    while (xmlReader.Read())
                    {
                        // Every node read on the first line of the file must be named apps (in any
                        // case), or a FormatException is thrown.
                        if (xmlReader.LineNumber == 1)
                        {
                            if (!xmlReader.Name.Equals("apps", StringComparison.InvariantCultureIgnoreCase))
                                throw new FormatException("The xml file has an invalid start tag.");
                        }
                        if (xmlReader.Name.Equals("app"))
                        {
                            string applicationName = xmlReader.GetAttribute("name");
                            if (applicationName != null && applicationName.Equals(ApplicationName, StringComparison.InvariantCultureIgnoreCase))
                            {
                                isValidApplicationFound = true;
                            }
                        }
                        if (isValidApplicationFound && xmlReader.Name.Equals("pwd"))
                        {
                            PasswordCrypted = xmlReader.ReadInnerXml();
                            break;
                        }
                    }
                }
                catch (Exception e)
                {
                    Evrefen.Common.Trace.WriteLine(null, TraceLevel.Error, e);
                    // Rethrown after logging, so the constructor's catch receives it.
                    throw e;
                }
                finally
                {
                    if (xmlReader != null)
                        xmlReader.Close();
                }
            }
        }

        /// <summary>
        /// Uses the existing root or creates an apps root when the document is empty. It then adds
        /// an app element with the name attribute and a pwd child holding the ciphertext.
        /// </summary>
        private void CreateXmlDocument(XmlDocument document)
        {
            XmlElement appsRootElement = document.DocumentElement;
            if (appsRootElement == null)
            {
                XmlElement documentRootElement = appsRootElement = document.CreateElement("apps");
                document.AppendChild(documentRootElement);
            }
            XmlElement appElement = document.CreateElement("app");
            XmlAttribute nameAttribute = document.CreateAttribute("name");
            nameAttribute.Value = ApplicationName;
            appElement.Attributes.Append(nameAttribute);
            // Prepending puts the newest entry first, so the forward scan in Deserialize reaches
            // it before any older entry with the same name.
            document.DocumentElement.PrependChild(appElement);
            XmlElement pwdElement = document.CreateElement("pwd");
            XmlText pwdText = document.CreateTextNode(PasswordCrypted);
            appElement.AppendChild(pwdElement);
            pwdElement.AppendChild(pwdText);
        }

        /// <summary>
        /// Encrypts the UTF-8 bytes in one TransformFinalBlock call and returns Base64. Any
        /// failure, including a null text, is logged at Info level and yields null.
        /// </summary>
        private string EncryptTripleDES(string text)
        {
            string encryptedValue = null;
            UTF8Encoding utf8Encoding = null;
            try
            {
                utf8Encoding = new UTF8Encoding();
                byte[] sourceData = utf8Encoding.GetBytes(text);
                tdes.Key = tdesKey;
                tdes.IV = tdesIV;
                encryptedValue = System.Convert.ToBase64String(
                    tdes.CreateEncryptor().TransformFinalBlock(sourceData, 0,
                        sourceData.Length));
            }
            catch (Exception e)
            {
                Evrefen.Common.Trace.WriteLine(null, TraceLevel.Info, e);
            }
            finally
            {
                if (utf8Encoding != null)
                    utf8Encoding = null;

            }
            return encryptedValue;
        }

        private string DecryptTripleDES(string text)
        {
            string decryptedValue = null;
            UTF8Encoding utf8Encoding = null;
            try
            {
                utf8Encoding = new UTF8Encoding();
                byte[] baseValue = System.Convert.FromBase64String(text);
                tdes.Key = tdesKey;
                tdes.IV = tdesIV;
                decryptedValue = utf8Encoding.GetString(
                    tdes.CreateDecryptor().TransformFinalBlock(baseValue, 0,
                        baseValue.Length));
            }
            catch (Exception e)
            {
                Evrefen.Common.Trace.WriteLine(null, TraceLevel.Info, e);
                // A value that is not valid Base64 or does not decrypt is returned unchanged, so a
                // pwd element holding plain text is taken as the password itself.
                decryptedValue = text;
            }
            finally
            {
                if (utf8Encoding != null)
                    utf8Encoding = null;
            }
            return decryptedValue;
        }
        #endregion
    }
}
