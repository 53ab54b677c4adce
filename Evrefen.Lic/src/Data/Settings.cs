/*
 * Stores per-application options in an XML file named LimaDoor. Its <licenses> root holds one
 * child per application name with spaces removed, and below that one element per option whose
 * value attribute is encrypted through CryptoUserData. The folder comes from licensespath.xml
 * beside this assembly when that file names an existing directory; otherwise it is the application
 * data folder under Evrefen and the application name. ReadSettings and SaveSettings each make sure
 * the file exists and then load it. Saving also writes a copy of the registercode option through
 * LicenseChecker.CreateCopy. A static lock serializes file creation and saving across all
 * instances.
 */
using Evrefen.Lic.Crypto;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Xml;

namespace Evrefen.Lic.Data
{
    internal sealed class Settings
    {
        #region Fields

        private const string AlternateLicenseFilePath = "licensespath.xml";
        private EvrefenLicense _license;
        private string _licenseFilePath;
        /// <summary>
        /// Static, so every Settings instance shares one lock; Monitor is reentrant, so
        /// CreateLicenseFileIfNotExists can take it again inside SaveSettings on the same thread.
        /// </summary>
        private static readonly object _saveLockObject = new object();

        #endregion

        #region Properties


        /// <summary>
        /// Recomputed on every access. Each read checks licensespath.xml again and may create the
        /// default folder. If an exception is thrown it is only traced, and the last value of
        /// _licenseFilePath is returned, which may be null.
        /// </summary>
        private string ConfigUserDataPath
        {
            get
            {
                try
                {

                    _licenseFilePath = IsAlternateLicensePath();
                    if (string.IsNullOrEmpty(_licenseFilePath))
                    {
                        _licenseFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                        _licenseFilePath = Path.Combine(_licenseFilePath, "Evrefen", AppName);
                        if (!Directory.Exists(_licenseFilePath))
                        {
                            Directory.CreateDirectory(_licenseFilePath);
                        }
                    }

                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex);
                }
                return _licenseFilePath;
            }
        }

        /// <summary>
        /// Every use goes through ConfigUserDataPath, so each access repeats the alternate-path
        /// check.
        /// </summary>
        private string ConfigFilePath => Path.Combine(ConfigUserDataPath, "LimaDoor");
        private string AppName { get; }
        /// <summary>
        /// Set to true by IsAlternateLicensePath once an alternate folder is found and never reset
        /// to false. LicenseChecker skips its registry copy checks while it is true.
        /// </summary>
        internal bool UseAlternateLicensePath { get; private set; }
        #endregion

        #region Constructor/Destructor

        internal Settings(string appName)
        {
            // Asks the component licensing framework for a license for this type. The result is
            // cast to EvrefenLicense and released again by Dispose.
            _license = (EvrefenLicense)LicenseManager.Validate(GetType(), this);
            AppName = appName;
        }

        ~Settings()
        {
            Dispose();
        }

        #endregion

        #region Methods

        internal void Dispose()
        {
            // The null check makes repeated calls, including the one from the finalizer, harmless.
            if (_license != null)
            {
                _license.Dispose();
                _license = null;
            }
        }

        internal OptionCollection ReadSettings()
        {

            var doc = new XmlDocument();
            var settings = new OptionCollection();
            try
            {
                Trace.WriteLine("ReadSettings ->");
                // Creates the folder and a skeleton file when needed. The Load call below then
                // replaces anything that call put into doc.
                CreateLicenseFileIfNotExists(doc);

                doc.Load(ConfigFilePath);
                Trace.TraceInformation("Loaded file LimaDoor");
                var node = doc.SelectSingleNode("//licenses/" + AppName.Replace(" ", string.Empty));
                if (node == null)
                {
                    node = doc.SelectSingleNode("//licenses");
                    // The application node is added only to the in-memory document here;
                    // ReadSettings never saves it.
                    node = WriteNode(doc, node, AppName.Replace(" ", string.Empty));
                }

                if (node != null)
                {
                    settings = new OptionCollection();
                    // Text and comment nodes have no attribute collection and are skipped. Each
                    // element with attributes becomes an Option named after the element, with its
                    // value attribute decrypted. An element lacking a value attribute throws, and
                    // the general catch below then returns what was collected so far.
                    foreach (XmlNode n in node)
                    {
                        if (n?.Attributes != null)
                        {
                            if (n.Attributes.Count > 0)
                            {
                                var opt = new Option
                                {
                                    Name = n.Name,
                                    Value = CryptoUserData.DecryptTripleDES(n.Attributes["value"].Value)
                                };
                                settings.Add(opt);
                            }
                            if (n.HasChildNodes)
                            {
                                // Nested elements are flattened into the same collection. Because
                                // Add replaces by name, a later element with the same name
                                // overrides an earlier one.
                                GetSubNodes(settings, n);
                            }
                        }
                    }
                }
            }
            catch (XmlException e)
            {
                Trace.TraceError(e.ToString());
                // An unparsable file is deleted, and the recursive call recreates and reads a
                // fresh one. This call still returns the collection it built before the error.
                File.Delete(ConfigFilePath);
                ReadSettings();
            }
            catch (Exception e)
            {
                Trace.TraceError(e.ToString());
            }
            Trace.TraceInformation("ReadSettings <-");
            return settings;
        }

        private static void GetSubNodes(OptionCollection options, XmlNode oNodes)
        {
            try
            {

                // Walks children depth-first with the same rules as ReadSettings. Only
                // XmlException is handled here; other exceptions reach ReadSettings' general
                // catch.
                foreach (XmlNode n in oNodes)
                {
                    if (n?.Attributes != null)
                    {
                        if (n.Attributes.Count > 0)
                        {
                            var opt = new Option
                            {
                                Name = n.Name,
                                Value = CryptoUserData.DecryptTripleDES(n.Attributes["value"].Value)
                            };
                            options.Add(opt);
                        }
                        if (n.HasChildNodes)
                        {
                            GetSubNodes(options, n);
                        }
                    }
                }

            }
            catch (XmlException e)
            {
                Trace.TraceError(e.ToString());

            }
        }

        internal void SaveSettings(OptionCollection options)
        {
            var doc = new XmlDocument();
            try
            {
                lock (_saveLockObject)
                {
                    Trace.TraceInformation("SaveSettings ->");
                    // Clearing attributes such as read-only lets doc.Save overwrite the file.
                    if (File.Exists(ConfigFilePath))
                    {
                        try
                        {
                            File.SetAttributes(ConfigFilePath,
                                FileAttributes.Normal);
                        }
                        catch (ArgumentException e)
                        {
                            Trace.TraceError(e.ToString());
                        }
                    }
                    CreateLicenseFileIfNotExists(doc);
                    doc.Load(ConfigFilePath);
                    Trace.TraceInformation("Die Datei LimaDoor wurde gefunden und geladen");
                    var node = doc.SelectSingleNode("//licenses/" + AppName.Replace(" ", string.Empty));
                    if (node == null)
                    {
                        // WriteNode returns an existing root <licenses> element if there is one
                        // and creates it otherwise.
                        node = WriteNode(doc, doc, "licenses");
                        node = WriteNode(doc, node, AppName.Replace(" ", string.Empty));
                    }

                    // Each option finds or creates its element and overwrites its value attribute.
                    // Elements whose names are no longer in the collection stay in the file. A
                    // name that is not a valid XML element name throws, and the file is then not
                    // saved.
                    foreach (Option s in options)
                    {
                        var elem = WriteNode(doc, node, s.Name);
                        WriteAttribute(doc, elem, "value", CryptoUserData.EncryptTripleDES(s.Value));
                    }
                    // The registry copy is written before the file. SaveKeyCopy swallows its own
                    // failures, so a registry error does not stop doc.Save.
                    SaveKeyCopy(options["registercode"]);
                    doc.Save(ConfigFilePath);
                }
            }
            catch (XmlException e)
            {
                Trace.TraceError(e.ToString());
            }
            catch (Exception e)
            {
                Trace.TraceError(e.ToString());
            }
            Trace.TraceInformation("SaveSettings <-");
        }

        /// <summary>
        /// Finds a direct child of parent with the given name or appends a new one. Without
        /// objectID, the loop runs to the end, so the last same-named child wins. With objectID,
        /// the first same-named child whose id attribute equals objectID is used.
        /// </summary>
        private static XmlNode WriteNode(XmlDocument doc, XmlNode parent, string name, string value = null, string objectID = null)
        {
            XmlNode oRet = null;
            if (parent.HasChildNodes)
            {
                // Wenn der Knoten vorhanden ist.
                for (var i = 0; i < parent.ChildNodes.Count; i++)
                {
                    if (parent.ChildNodes[i].Name == name)
                    {
                        oRet = parent.ChildNodes[i];
                        // Wird nach einer ID gesucht!
                        if (objectID != null && oRet != null && oRet.Attributes != null)
                        {
                            // A same-named child that has no id attribute makes this lookup throw.
                            if (oRet.Attributes["id"].Value == objectID)
                            {
                                break;
                            }
                            oRet = null;
                        }
                    }
                }
            }
            if (oRet == null)
            {
                // Value is written only into newly created elements; an existing match is returned
                // unchanged.
                oRet = doc.CreateElement(name);
                if (value != null)
                {
                    oRet.InnerText = value;
                }
                parent.AppendChild(oRet);
            }
            return oRet;
        }
        private static void WriteAttribute(XmlDocument doc, XmlNode node, string name, string value)
        {
            // Nodes without an attribute collection, such as the document node, are left
            // untouched.
            if (node?.Attributes == null)
            {
                return;
            }
            // Creates the attribute on first write and overwrites its value afterwards.
            if (node.Attributes[name] == null)
            {
                var newAttribute = doc.CreateAttribute(name);
                newAttribute.Value = value;
                node.Attributes.SetNamedItem(newAttribute);
            }
            else
            {
                node.Attributes[name].Value = value;
            }
        }

        private void CreateLicenseFileIfNotExists(XmlDocument doc)
        {
            try
            {
                Trace.TraceInformation("CreateBasisConfigFile ->");
                // Takes the shared lock so that two instances cannot both create the file at the
                // same moment.
                lock (_saveLockObject)
                {
                    if (!Directory.Exists(ConfigUserDataPath))
                    {
                        Directory.CreateDirectory(ConfigUserDataPath);
                        Trace.TraceInformation("Created folder " + ConfigUserDataPath);
                    }
                    if (!File.Exists(ConfigFilePath))
                    {
                        // Builds <licenses><AppName/></licenses> in the caller's document and
                        // saves it as the new file.
                        var node = WriteNode(doc, doc, "licenses");
                        WriteNode(doc, node, AppName.Replace(" ", string.Empty));
                        doc.Save(ConfigFilePath);
                    }
                }
            }
            catch (Exception e)
            {
                Trace.TraceError(e.ToString());
            }
            Trace.TraceInformation("CreateBasisConfigFile <-");
        }

        private static void SaveKeyCopy(string licenseKey)
        {
            try
            {
                // CreateCopy turns any registry failure into a FileNotFoundException, which is
                // only traced here.
                LicenseChecker.CreateCopy(licenseKey);
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.ToString());
            }
        }

        // Prüft, ob der Pfad für die Lizenzdatei geändert werden muß
        private string IsAlternateLicensePath()
        {
            try
            {
                // The directory of this library's own assembly is searched, not the host
                // program's.
                var path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                if (path != null && !path.EndsWith("\\"))
                {
                    path += "\\";
                }
                if (File.Exists(path + AlternateLicenseFilePath))
                {
                    var xml = new XmlDocument();
                    xml.Load(path + AlternateLicenseFilePath);
                    // Expects <config><licensespath>folder</licensespath></config>. The inner text
                    // gets a trailing backslash and is used only if that directory exists.
                    var node = xml.SelectSingleNode("//config/licensespath");
                    if (node == null)
                    {
                        return null;
                    }

                    var file = node.InnerText;
                    if (!file.EndsWith("\\"))
                    {
                        file += "\\";
                    }
                    if (Directory.Exists(file))
                    {
                        UseAlternateLicensePath = true;
                        return file;
                    }
                    return null;
                }
                return null;
            }
            catch { }
            // Any parse or I/O error also yields null, so the default folder is used.
            return null;
        }
        #endregion
    }
}
