/*
 * Detects whether a given Microsoft Office program is installed and gathers its folder, version
 * and file metadata. ReadProductData walks the office versions listed in an embedded XML resource.
 * For each version, GetProductData finds the install folder through several sources: registry
 * values named in that XML, special lookups for Visio and Project, per-version fallback nodes, and
 * finally the Windows Installer UserData entries. When the program file exists there, its version
 * details fill the read-only properties, and FindInstallGUID looks up the matching uninstall GUID.
 * All results live in instance fields, so each ReadProductData call overwrites the previous one.
 */
using System;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.XPath;
using System.ComponentModel;
using System.IO;
using System.Diagnostics;
using System.Reflection;

using Microsoft.Win32;

using Evrefen.Common;
using Evrefen.Common.GetLicense;
using Evrefen.Common.Logging;
using Evrefen.Common.RegistryLib;


namespace Evrefen.OfficeReader {
   [LicenseProvider(typeof(EvrefenLicenseProvider))]
   public class OfficeReader : CorrectPath, IDisposable {
      #region Private Felder
      private string _versionlong;
      private string _versionshort;
      private string _appname;
      private string _fullappname;
      private string _servicepack;
      private bool _installed;
      private string _installpath;
      private string _filename;
      private string _fullapppath;
      private string _copyright;
      private string _trademarks;
      private string _language;
      private string _description;
      private string _installkey;
      private string _displayversion;
      /// <summary>
      /// Holds the embedded XML resource. It is read into _doc on first use and then closed.
      /// </summary>
      private System.IO.Stream _resStream;
      /// <summary>
      /// Cache of the parsed resource. Once loaded, every XPath query runs against it without
      /// touching the stream again.
      /// </summary>
      private System.Xml.XmlDocument _doc;
      /// <summary>
      /// Set by ReadProductData and read by GetProductData and its helpers, which take the product
      /// from here rather than from a parameter.
      /// </summary>
      private OfficeProducts _currentproduct;

      private EvrefenLicense _license;
      private Log _logger;
      #endregion

      /// <summary>
      /// Definiert die einzelnen Office Produkte
      /// </summary>
      public enum OfficeProducts {
         /// <summary>
         /// The enum names serve as search text. Lowercased, they must equal the program name
         /// attribute in the XML, and they are matched against registry display names.
         /// </summary>
         Access,
         Binder,
         Excel,
         Frontpage,
         Infopath,
         Project,
         Powerpoint,
         Publisher,
         Office,
         OneNote,
         Outlook,
         Visio,
         Word
      }

      #region Properties

      public string Installpath {
         // The path passes through BereinigePfad on every read, so it can differ from the raw
         // value that was concatenated into FullAppPath.
         get { return BereinigePfad(_installpath); }
      }

      public string FileName {
         get { return _filename; }
      }

      public string FullAppPath {
         get { return _fullapppath; }
      }

      public string Versionlong {
         get { return _versionlong; }
      }

      public string Versionshort {
         get { return _versionshort; }
      }

      public string AppName {
         get { return _appname; }
      }

      public string FullAppName {
         get { return _fullappname; }
      }

      public string NameWithVersionShort {
         // Combines the product name read from the file with the major.minor string, for example a
         // name followed by "11.0".
         get { return _appname + " " + _versionshort; }
      }

      public string NameWithVersionLong {
         get { return _appname + " " + _versionlong; }
      }

      public string Servicepack {
         get { return _servicepack; }
      }

      public string Copyright {
         get { return _copyright; }
      }

      public string Trademarks {
         get { return _trademarks; }
      }

      public string Language {
         get { return _language; }
      }

      public string Description {
         get { return _description; }
      }

      public bool Installiert {
         // Becomes true only after GetProductData found the program file on disk. ClearProperties
         // resets it.
         get { return _installed; }
      }

      public string InstallKey {
         // Empty after ClearProperties. It is null when the program was found but FindInstallGUID
         // matched no registry entry.
         get { return _installkey; }
      }

      public string DisplayVersion {
         get { return _displayversion; }
      }

      #endregion

      #region Private Properties
      private RegistryFunctions _oreg = null;
      private FileFunctions _ofilefunc = null;
      /// <summary>
      /// Created lazily on first access. Assigning null disposes the current instance, which is how
      /// Dispose releases it.
      /// </summary>
      private RegistryFunctions oReg {
         get {
            if (_oreg == null) {
               _oreg = new RegistryFunctions();
            }
            return _oreg;
         }
         set {
            if (value == null && _oreg != null) {
               oReg.Dispose();
            }
            _oreg = value;
         }
      }
      private FileFunctions oFileFunc {
         get {
            if (_ofilefunc == null) {
               _ofilefunc = new FileFunctions();
            }
            return _ofilefunc;
         }
         set {
            if (value == null && _ofilefunc != null) {
               _ofilefunc.Dispose();
            }
            _ofilefunc = value;
         }
      }
      #endregion;

      /// <summary>
      /// Standard Konstruktor
      /// </summary>
      public OfficeReader() {
         Assembly CGR = null;

         // The license is checked before anything else, so construction fails with a
         // LicenseException when no license is granted.
         _license = (EvrefenLicense)LicenseManager.Validate(GetType(), this);
         _logger = LogManager.GetLogger(typeof(OfficeReader));

         CGR = Assembly.GetExecutingAssembly();
         // GetManifestResourceStream returns null when no resource has this name. ReadNodes and
         // ReadSingleNode then return null, and ReadProductData reports nothing installed.
         _resStream = CGR.GetManifestResourceStream("Evrefen.OfficeReader.officeressources.xml");

      }

      #region Destructors

      /// <summary>
      /// Dispose
      /// </summary>
      ~OfficeReader() {
         // The finalizer runs the same cleanup as an explicit Dispose. The license is nulled after
         // release, so a second pass skips it.
         Dispose();
      }

      /// <summary>
      /// Standard Dispose Methode
      /// </summary>
      public new void Dispose() {
         if (_license != null) {
            _license.Dispose();
            _license = null;
         }
         // Going through the setters disposes the helper objects only when they were ever created.
         oReg = null;
         oFileFunc = null;
         base.Dispose();
      }
      #endregion
      #region Public Functions

      /// <summary>
      /// Ließt die Registry nach Informationen zu dem gesuchen Versionstyp aus.
      /// </summary>
      /// <param name="Product">Versionsbezeichung</param>
      /// <returns>true wenn das Produkt installiert ist</returns>
      public bool ReadProductData(OfficeProducts Product) {
         XmlNode myTmpNode = null;
         int index = 1;
         XmlNodeList myNodes = null;

         try {
             _logger.Info("Suche " + Product);
            // Resets the results first, so a failed search never reports data from an earlier
            // product. _filename, _fullappname and _displayversion are not reset here and keep
            // their earlier values.
            ClearProperties();

            _currentproduct = Product;

            // Each office element stands for one Office version. They are tried in document order,
            // and the first version whose program file exists wins.
            myNodes = ReadNodes("//offices/office");
            if (myNodes != null) {
               foreach (XmlNode node in myNodes) {
                   // The first attribute of each office element is taken as its version string, so
                   // the XML must list version first.
                   _logger.Debug("Version " + node.Attributes[0].Value);
                  // For example, version "11.0" and Word give
                  // //offices/office[@version='11.0']/programs/program[@name='word']. No match
                  // yields a null node, which GetProductData only logs.
                  myTmpNode = ReadSingleNode("//offices/office[@version='" + node.Attributes[0].Value + "']/programs/program[@name='" + Enum.GetName(typeof(OfficeProducts), _currentproduct).ToLower() + "']");
                  if (GetProductData(myTmpNode, node.Attributes[0].Value)) {
                     break;
                  }
                  index++;
               }
            }

         }
         catch (Exception ex) {
             // Any exception ends the search. The method still returns whatever _installed held at
             // that point.
             _logger.Error("OfficeReader", ex);
         }
         _logger.Info("fertig");
         return _installed;
      }

      /// <summary>
      /// Sucht eine Uninstall GUID für eine OfficeProdukt heraus.
      /// </summary>
      public string FindInstallGUID(OfficeProducts product) {
         // Passing null means only the product name is matched, not a version.
         return FindInstallGUID(product, null);
      }

      /// <summary>
      /// Sucht eine Uninstall GUID für eine OfficeProdukt heraus.
      /// </summary>
      public string FindInstallGUID(OfficeProducts product, string productVersion) {
         object tValue = null;
         string guid = null;
         RegistryFunctions myReg = null;
         RegKeyList CompleteSubKeys = null;
         RegKeyList SubKeys = null;
         RegKeyList Tmp = null;
         string retBereitstellerName = null;
         string retVersionName = null;
         string productsPath = null;
         string tProtokollierteInstallationenSpeicherPfad = null;


         // The search runs in up to three stages. First come the Windows Installer UserData
         // products, matched on product and optional version. Next come the Uninstall keys,
         // matched on "microsoft", the product and the version. Last, the Uninstall keys are
         // matched only on "microsoft office". Each stage runs only while no GUID has been found.
         try {
             _logger.Info("FindInstallGUID ->");
            myReg = new RegistryFunctions();
            // Lists the children of UserData, which holds one subkey per user account.
            SubKeys = myReg.GetRegistrySubKeyNamesList(
               Registry.LocalMachine,
               "Software\\Microsoft\\Windows\\CurrentVersion\\Installer\\UserData", false, false);

            foreach (RegKey key in SubKeys) {
               // The returned list can contain the queried key itself. It is skipped so that only
               // its children are searched.
               if (key.SubKey != "Software\\Microsoft\\Windows\\CurrentVersion\\Installer\\UserData") {

                  // Both branches join the path with exactly one backslash, whether or not SubKey
                  // already ends with one.
                  if (key.SubKey != null && key.SubKey.EndsWith("\\")) {
                     productsPath = key.SubKey + "Products";
                  }
                  else {
                     productsPath = key.SubKey + "\\Products";
                  }


                  Tmp = myReg.GetRegistrySubKeyNamesList(key.MainKey,productsPath, false, false);

                  foreach (RegKey myTmp in Tmp) {
                     if (myTmp.SubKey != productsPath) {
                        if (myTmp.SubKey != null && myTmp.SubKey.EndsWith("\\")) {
                           tProtokollierteInstallationenSpeicherPfad = myTmp.SubKey + "InstallProperties";
                        }
                        else {
                           tProtokollierteInstallationenSpeicherPfad = myTmp.SubKey + "\\InstallProperties";
                        }

                        // DisplayName is read from the InstallProperties key of each installed
                        // product code.
                        tValue = myReg.GetRegistryValue(myTmp.MainKey, tProtokollierteInstallationenSpeicherPfad, "DisplayName");
                        if (tValue != null) {
                           if (string.IsNullOrEmpty(productVersion)) {
                              // The enum name is used as a case-insensitive regex pattern, so
                              // "Excel" matches any display name containing that word.
                              if ((Regex.IsMatch(tValue.ToString(), Enum.GetName(typeof(OfficeProducts), product), RegexOptions.IgnoreCase))) {
                                 tValue = myReg.GetRegistryValue(myTmp.MainKey, tProtokollierteInstallationenSpeicherPfad, "UninstallString");
                                 if (tValue != null && tValue.ToString().LastIndexOf('{') > -1) {
                                    // For example, an UninstallString ending in "/I{X}" yields
                                    // "{X}": everything from the last opening brace onward.
                                    guid = tValue.ToString().Substring(tValue.ToString().LastIndexOf('{'));
                                    break;
                                 }
                              }
                           }
                           else {
                              // The version is also applied as a regex, for example "2003", and
                              // must appear alongside the product name.
                              if ((Regex.IsMatch(tValue.ToString(), Enum.GetName(typeof(OfficeProducts), product), RegexOptions.IgnoreCase)) &&
                                 (Regex.IsMatch(tValue.ToString(), productVersion, RegexOptions.IgnoreCase))) {
                                 tValue = myReg.GetRegistryValue(myTmp.MainKey, tProtokollierteInstallationenSpeicherPfad, "UninstallString");
                                 if (tValue != null && tValue.ToString().LastIndexOf('{') > -1) {
                                    guid = tValue.ToString().Substring(tValue.ToString().LastIndexOf('{'));
                                    break;
                                 }
                              }
                           }
                        }
                     }
                  }
                  // Each Products list is disposed once its loop is done, before the next user key
                  // is examined.
                  if (Tmp != null) Tmp.Dispose();
                  // The inner break only leaves the Products loop. This check ends the loop over
                  // user keys as well.
                  if (!string.IsNullOrEmpty(guid)) {
                     break;
                  }
               }
            }

            if (SubKeys != null) SubKeys.Dispose();

            if (guid == null) {
               // Runs only when UserData gave nothing. CompleteSubKeys is filled here and reused
               // by the third stage.
               CompleteSubKeys = myReg.GetRegistrySubKeyNamesList(
                  Registry.LocalMachine,
                  "Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall", false, false);

               _logger.Debug("Registrywerte gelesen");

               foreach (RegKey key in CompleteSubKeys) {
                  _logger.Debug("Prüfe: " + key.SubKey);
                  // Registry value names are case-insensitive on Windows, so "Displayname" finds
                  // DisplayName.
                  tValue = myReg.GetRegistryValue(key.MainKey, key.SubKey, "Displayname");
                  if (tValue != null) {
                     retBereitstellerName = tValue.ToString().ToLower();

                     // The version is searched verbatim in the lowercased name. An empty string
                     // always matches, because IndexOf("") returns 0.
                     if (productVersion != null) {
                        if (retBereitstellerName.IndexOf("microsoft") != -1 &&
                            (retBereitstellerName.IndexOf(Enum.GetName(typeof(OfficeProducts), product).ToLower()) != -1) &&
                            (retBereitstellerName.IndexOf(productVersion) != -1)) {
                           _logger.Debug("InstallGUID für " + Enum.GetName(typeof(OfficeProducts), product) + " gefunden");
                           // A matching key without an opening brace is skipped and the search
                           // goes on with the next key.
                           if (key.SubKey.LastIndexOf('{') != -1) {
                              guid = key.SubKey.Substring(key.SubKey.LastIndexOf('{'));
                              break;
                           }
                        }
                     }
                     else {
                        if (retBereitstellerName.IndexOf("microsoft") != -1 &&
                            (retBereitstellerName.IndexOf(Enum.GetName(typeof(OfficeProducts), product).ToLower()) != -1)) {
                           _logger.Debug("InstallGUID für " + product + " gefunden");
                           if (key.SubKey.LastIndexOf('{') != -1) {
                              guid = key.SubKey.Substring(key.SubKey.LastIndexOf('{'));
                              break;
                           }
                        }
                     }
                  }
               }
            }


            // This stage can only run after the second stage, so CompleteSubKeys is already filled
            // here.
            if (guid == null) {
               _logger.Debug(product + " GUID nicht gefunden");

               foreach (RegKey key in CompleteSubKeys) {
                  tValue = myReg.GetRegistryValue(key.MainKey, key.SubKey, "Displayname");
                  if (tValue != null) {
                     retBereitstellerName = tValue.ToString().ToLower();

                     if (productVersion != null) {
                        if (retBereitstellerName.IndexOf("microsoft office") != -1 &&
                            (retBereitstellerName.IndexOf(productVersion) != -1)) {
                           _logger.Debug("Office GUID für " + Enum.GetName(typeof(OfficeProducts), product) + " gefunden");
                           if (key.SubKey.LastIndexOf('{') != -1) {
                              guid = key.SubKey.Substring(key.SubKey.LastIndexOf('{'));
                              break;
                           }
                           else {
                              // Unlike the second stage, the first Office match ends the search
                              // even when the key has no brace, leaving guid null.
                              break;
                           }
                        }
                     }
                     else {
                        if (retBereitstellerName.IndexOf("microsoft office") != -1) {
                           _logger.Debug("Office GUID für " + Enum.GetName(typeof(OfficeProducts), product) + " gefunden");
                           if (key.SubKey.LastIndexOf('{') != -1) {
                              guid = key.SubKey.Substring(key.SubKey.LastIndexOf('{'));
                              break;
                           }
                           else {
                              break;
                           }
                        }
                     }
                  }
               }
            }

         }
         catch (Exception ex) {
             // Errors are logged, not rethrown. The method returns whatever guid held when the
             // exception occurred.
             _logger.Error("FindInstallGUID", ex);
         }
         finally {
            tValue = null;
            // The Uninstall list and the registry helper are released on every path, including
            // after an exception.
            if (CompleteSubKeys != null) CompleteSubKeys.Dispose();
            CompleteSubKeys = null;
            if (myReg != null) myReg.Dispose();
            myReg = null;

         }
         _logger.Debug("GUID ist : " + guid);
         _logger.Info("FindInstallGUID <-");
         return guid;
      }

      #endregion

      #region Private Functions

      /// <summary>
      /// aufgrund vom OfficeProdukt versuchen Pfad unter anderem Registry-Schlüssel zu finden
      /// </summary>
      private void ReadAlternateRegistryPath(OfficeProducts product) {
         // Searches every product code in UserData for a DisplayName containing the product name
         // and stores its InstallLocation. When the entry also has a DisplayVersion, an "Office"
         // folder named after its major version is appended. It has no catch, so registry errors
         // propagate to GetProductData's handler.
         RegKeyList col = null;
         RegKeyList col2 = null;
         string tProtokollierteInstallationenSpeicherPfad = null;
         string tInstallerProductsSpeicherPfad = null;
         object ovalue = null;
         object osubvalue = null;
         object ofinalvalue = null;

         try {
             _logger.Info("ReadAlternateRegistryPath ->");
            col = oReg.GetRegistrySubKeyNamesList(Registry.LocalMachine, "Software\\Microsoft\\Windows\\CurrentVersion\\Installer\\UserData", false, false);
            foreach (RegKey key in col) {
               if (key.SubKey != "Software\\Microsoft\\Windows\\CurrentVersion\\Installer\\UserData") {
                  if (key.SubKey != null && key.SubKey.EndsWith("\\")) {
                     tInstallerProductsSpeicherPfad = key.SubKey + "Products";
                  }
                  else {
                     tInstallerProductsSpeicherPfad = key.SubKey + "\\Products";
                  }
                  col2 = oReg.GetRegistrySubKeyNamesList(key.MainKey, tInstallerProductsSpeicherPfad, false, false);
                  foreach (RegKey key2 in col2) {
                     if (key2.SubKey != tInstallerProductsSpeicherPfad) {
                        if (key2.SubKey != null && key2.SubKey.EndsWith("\\")) {
                           tProtokollierteInstallationenSpeicherPfad = key2.SubKey + "InstallProperties";
                        }
                        else {
                           tProtokollierteInstallationenSpeicherPfad = key2.SubKey + "\\InstallProperties";
                        }
                        ovalue = oReg.GetRegistryValue(key2.MainKey, tProtokollierteInstallationenSpeicherPfad, "DisplayName");
                        if (ovalue != null) {
                           _logger.Debug(ovalue);
                           // The product name is applied as a case-insensitive regex against the
                           // display name.
                           if (Regex.IsMatch(ovalue.ToString(), Enum.GetName(typeof(OfficeProducts), product), RegexOptions.IgnoreCase)) {
                              osubvalue = oReg.GetRegistryValue(key2.MainKey, tProtokollierteInstallationenSpeicherPfad, "InstallLocation");
                              if (osubvalue != null) {
                                 // The location is stored even if DisplayVersion is missing. In
                                 // that case the path stays without the version folder.
                                 _installpath = osubvalue.ToString();
                                 ofinalvalue = oReg.GetRegistryValue(key2.MainKey, tProtokollierteInstallationenSpeicherPfad, "DisplayVersion");

                                 if (ofinalvalue != null) {
                                    // A DisplayVersion of one character or less is only logged and
                                    // the bare InstallLocation is kept.
                                    if (ofinalvalue.ToString().Length > 1) {
                                       _installpath = BereinigePfad(_installpath);
                                       // For example, DisplayVersion "11.0.1234.0" splits to "11",
                                       // giving the folder name "Office11".
                                       _installpath = _installpath + string.Format("Office{0}", ofinalvalue.ToString().Split('.')[0]);
                                       _installpath = BereinigePfad(_installpath);
                                    }
                                    else {
                                       _logger.Debug(string.Format("InstallVersion = {0}", ofinalvalue));
                                    }
                                 } else {
                                    _logger.Debug("DisplayVersion nicht gefunden");
                                 }
                              } else {
                                 _logger.Debug("InstallLocation nicht gefunden");
                              }
                              // The first product whose display name matches ends this Products
                              // list, whether or not a location was found.
                              break;
                           }
                        }
                     }
                  }
                  // The loop over user keys stops only once a non-empty path was found. Otherwise
                  // the next user's products are searched.
                  if (!string.IsNullOrEmpty(_installpath)) {
                     break;
                  }
               }
            }

            if (string.IsNullOrEmpty(_installpath)) {
               _logger.Info(string.Format("{0} nicht gefunden", product));
            }
            else {
               _logger.Info(string.Format("Installpath: {0}", _installpath));
            }

         }
         finally {
            if (col != null) {
               // Only the last Products list is still referenced here. Earlier lists were replaced
               // in the loop without clearing.
               col.Clear();
            }
            col = null;
            if (col2 != null) {
               col2.Clear();
            }
            col2 = null;

             _logger.Info("ReadAlternateRegistryPath <-");
         }
      }

      /// <summary>
      /// Keeps the current path if visio.exe is already there. Otherwise it takes InstallLocation
      /// from the Uninstall entry found via FindInstallGUID and, if needed, appends a
      /// version-specific subfolder. All exceptions are swallowed, and the result is left in
      /// _installpath.
      /// </summary>
      private void GetVisioPath(string version) {
         object tmpval = null;
         string guid = null;

         try {
            _logger.Info("GetVisioPath ->");
            if (System.IO.File.Exists(_installpath + "\\visio.exe")) {
               return;
            }

            // A product-only search: no version is passed, so any Visio entry found first is used.
            guid = FindInstallGUID(OfficeProducts.Visio);
             _logger.Debug("Guid: " + guid);
            tmpval = oReg.GetRegistryValue(Registry.LocalMachine, @"Software\Microsoft\Windows\CurrentVersion\Uninstall\" + guid, "InstallLocation");
            // A missing or empty InstallLocation ends the search and keeps the previous path.
            if (tmpval != null && tmpval.ToString() != String.Empty) {
               _installpath = tmpval.ToString();
            }
            else {
               return;
            }

            _installpath = BereinigePfad(_installpath);
             _logger.Debug("Pfad: " + _installpath);
            if (System.IO.File.Exists(_installpath + @"\visio.exe")) {
                _logger.Debug("gefunden 1");
               return;
            }

            // 10.0 maps to Visio10, 11.0 to Visio11 and 12.0 to Office12. Any other version leaves
            // the path unchanged before the final check.
            if (version == "10.0") {
               _installpath = _installpath + @"Visio10\";
            }
            else if (version == "11.0") {
               _installpath = _installpath + @"Visio11\";
            }
            else if (version == "12.0") {
               _installpath = _installpath + @"Office12\";
            }

            _installpath = BereinigePfad(_installpath);
             _logger.Debug("Pfad: " + _installpath);
            if (System.IO.File.Exists(_installpath + @"visio.exe")) {
                _logger.Debug("gefunden 2");
               return;
            }
         }
         catch {
         }
         // Reached after a swallowed exception or when no check found the file. The early returns
         // skip this log line.
         _logger.Info("GetVisioPath <-");
      }

      /// <summary>
      /// Works like GetVisioPath but without the initial check of the current path, and it looks
      /// for winproj.exe. For 10.0, 11.0 and 12.0 it appends a lowercase office folder of that
      /// number.
      /// </summary>
      private void GetProjectPath(string version) {
         string guid = null;
         object tmpval = null;
         try {
             _logger.Debug("GetProjectPath ->");
            guid = FindInstallGUID(OfficeReader.OfficeProducts.Project);
            tmpval = oReg.GetRegistryValue(Registry.LocalMachine, @"Software\Microsoft\Windows\CurrentVersion\Uninstall\" + guid, "InstallLocation");
            if (tmpval != null && tmpval.ToString() != String.Empty) {
               _installpath = tmpval.ToString();
            }
            else {
               return;
            }


            _installpath = BereinigePfad(_installpath);
             _logger.Debug("Path: " + _installpath);
            // The file name is appended without a separator, so this check assumes the path
            // already ends with one.
            if (System.IO.File.Exists(_installpath + @"winproj.exe")) {
                _logger.Debug("gefunden 1");
               return;
            }

            if (version == "10.0") {
               _installpath = _installpath + @"office10\";
            }
            else if (version == "11.0") {
               _installpath = _installpath + @"office11\";
            }
            else if (version == "12.0") {
               _installpath = _installpath + @"office12\";
            }

            _installpath = BereinigePfad(_installpath);
             _logger.Debug("Path: " + _installpath);
            if (System.IO.File.Exists(_installpath + @"winproj.exe")) {
                _logger.Debug("gefunden 2");
               return;
            }
         }
         catch {
         }
         _logger.Debug("GetProjectPath <-");
      }


      /// <summary>
      /// Loads the embedded XML on the first call and runs the XPath against the cached document.
      /// It returns null if the stream is missing or parsing fails, with XML errors logged only as
      /// warnings.
      /// </summary>
      private XmlNodeList ReadNodes(string XPath) {
         XmlNodeList nodes = null;
         try {
             _logger.Info("ReadNodes ->");
            if (_resStream != null) {
               if (_doc == null) {
                  _doc = new System.Xml.XmlDocument();
                  _doc.Load(_resStream);
               }
               nodes = _doc.SelectNodes(XPath);
            }
         }
         catch (XmlException xmlex) {
             _logger.Warn("ReadNodes", xmlex);
         }
         catch (Exception ex) {
             _logger.Error("ReadNodes", ex);
         }
         finally {
            // The stream is closed after every call. Later calls depend on _doc having been loaded
            // by the first one.
            if (_resStream != null) _resStream.Close();
         }
         _logger.Info("ReadNodes <-");

         return nodes;
      }

      /// <summary>
      /// Same loading and caching as ReadNodes, but it returns only the first matching node, or
      /// null when nothing matches.
      /// </summary>
      private XmlNode ReadSingleNode(string XPath) {
         XmlNode ret = null;

         try {
             _logger.Info("ReadSingleNode ->");
            if (_resStream != null) {
               if (_doc == null) {
                  _doc = new System.Xml.XmlDocument();
                  _doc.Load(_resStream);
               }
               ret = _doc.SelectSingleNode(XPath);
                _logger.Info("XPath gefunden");
            }
         }
         catch (XmlException xmlex) {
             _logger.Warn("ReadSingleNode", xmlex);
         }
         catch (Exception ex) {
             _logger.Error("ReadSingleNode", ex);
         }
         finally {
            if (_resStream != null) _resStream.Close();
         }
         _logger.Info("ReadSingleNode <-");

         return ret;
      }

      /// <summary>
      /// Fills all result fields for one version's program node and reports whether the program
      /// file exists. The install folder comes from the program node's registry value, from the
      /// Visio or Project helpers, from the per-version office node or from the UserData entries,
      /// tried in that order until one gives a path.
      /// </summary>
      private bool GetProductData(XmlNode oNode, string version) {
         object tmpval = null;
         XmlNode pr = null;

         try {
            if (oNode != null) {
               //Visio und Project unterliegen teilweise einer anderen Struktur
               if (_currentproduct == OfficeReader.OfficeProducts.Visio) {
                  // The node's name attribute is checked again before taking the special route. A
                  // node with any other name gets no path from this branch.
                  if (oNode.Attributes["name"].Value.Equals("visio")) {
                     GetVisioPath(version);
                  }
               }
               else if (_currentproduct == OfficeReader.OfficeProducts.Project) {
                  if (oNode.Attributes["name"].Value.Equals("project")) {
                     GetProjectPath(version);
                  }
               }
               else {
                  // The program node names an HKLM subkey and a value whose data is the install
                  // folder.
                  tmpval = oReg.GetRegistryValue(Registry.LocalMachine, oNode.Attributes["registrysubkey"].Value, oNode.Attributes["registryvalue"].Value); 
                  if (tmpval != null) {
                     _installpath = BereinigePfad(tmpval.ToString());
                  }
               }
               //'sonderbehandlung von Visio und Project
               //' bereits oben geschehen

               //' allgemeiner Pfadsuchalgo
               if (string.IsNullOrEmpty(_installpath)) {
                  // When the product-specific lookups found nothing, the general path for the
                  // whole Office version is tried next.
                  _logger.Debug("Suche allgemeine Path");
                  //' finde über alternativen Schlüssel
                  switch (version) {
                     // Only versions 8.0 to 12.0 have a fallback node. Other versions leave pr
                     // null and go straight to the UserData search.
                     case "8.0":
                        pr = ReadSingleNode("//offices/office8/program");
                        break;
                     case "9.0":
                        pr = ReadSingleNode("//offices/office9/program");
                        break;
                     case "10.0":
                        pr = ReadSingleNode("//offices/office10/program");
                        break;
                     case "11.0":
                        pr = ReadSingleNode("//offices/office11/program");
                        break;
                     case "12.0":
                        pr = ReadSingleNode("//offices/office12/program");
                        break;
                  }

                  if (pr != null) {
                     tmpval = oReg.GetRegistryValue(Registry.LocalMachine, pr.Attributes["registrysubkey"].Value, pr.Attributes["registryvalue"].Value); 
                     if (tmpval != null) {
                        _installpath = BereinigePfad(tmpval.ToString());
                     }
                  }

                  // The UserData search is the last resort. It may still leave the path empty.
                  if (string.IsNullOrEmpty(_installpath)) {
                     //'Alternativer Registry - wie bincarch u.a.
                     ReadAlternateRegistryPath(_currentproduct);
                  }
               }

               // ClearProperties sets the path to an empty string, not null, so this branch runs
               // even when no folder was found. The File.Exists check below decides.
               if (_installpath != null) {
                  _filename = oNode.Attributes["file"].Value;
                  // The file name is appended directly, so the folder must already end with a
                  // separator.
                  _fullapppath = _installpath + _filename;
                   _logger.Debug("Der Programmpfad: " + _fullapppath);

                  if (System.IO.File.Exists(_fullapppath)) {
                     _versionlong = new FileInfoSpecial(_fullapppath).ReadProductVersion;
                     // The major and minor parts are joined with a dot, so a file version starting
                     // 11.0 gives "11.0". That string drives the name mapping below.
                     _versionshort = new FileInfoSpecial(_fullapppath).ReadProductMajorInfo + "." + new FileInfoSpecial(_fullapppath).ReadProductMinorInfo;
                     _appname = new FileInfoSpecial(_fullapppath).ReadProductName;

                     _copyright = new FileInfoSpecial(_fullapppath).ReadLegalCopyright;
                     _trademarks = new FileInfoSpecial(_fullapppath).ReadLegalTrademarks;
                     _language = new FileInfoSpecial(_fullapppath).ReadFileLanguage;
                     _description = oFileFunc.ReadFileDescription(_fullapppath);
                     _servicepack = "noch nicht implementiert";
                     _installed = true;
                      _logger.Debug("Installationspfad: " + _installed);

                      _logger.Debug("Gefunden wurde: " + _currentproduct + _versionlong);

                     if (_versionshort != null) {
                        // The short version selects the release name: 8.0 is 97, 9.0 is 2000, 10.0
                        // is XP, 11.0 is 2003 and 12.0 is 2007.
                        if (_versionshort.Equals("8.0")) {
                           _fullappname = "Microsoft " + _currentproduct + " 97";
                           _displayversion = "97";
                        }
                        else if (_versionshort.Equals("9.0")) {
                           _fullappname = "Microsoft " + _currentproduct + " 2000";
                           _displayversion = "2000";
                        }
                        else if (_versionshort.Equals("10.0")) {
                           _fullappname = "Microsoft " + _currentproduct + " XP";
                           _displayversion = "XP";
                        }
                        else if (_versionshort.Equals("11.0")) {
                           // The suite entry itself is named without repeating the product, for
                           // example "Microsoft Office 2003" rather than "Microsoft Office Office
                           // 2003".
                           if (_currentproduct == OfficeReader.OfficeProducts.Office) {
                              _fullappname = "Microsoft Office 2003";
                           }
                           else {
                              _fullappname = "Microsoft Office " + _currentproduct + " 2003";
                           }
                           _displayversion = "2003";
                        }
                        else if (_versionshort.Equals("12.0")) {
                           if (_currentproduct == OfficeReader.OfficeProducts.Office) {
                              _fullappname = "Microsoft Office 2007";
                           }
                           else {
                              _fullappname = String.Format("Microsoft Office {0} 2007", _currentproduct);
                           }
                           _displayversion = "2007";
                        }
                        else {
                           // Unknown versions use the XML version string. _displayversion is not
                           // set here and keeps its earlier value.
                           _fullappname = "Microsoft Office " + _currentproduct + " " + version;
                        }
                     }

                     // The release name narrows the GUID search. For example, Word with 11.0
                     // searches for display names containing "word" and "2003".
                     _installkey = FindInstallGUID(_currentproduct, _displayversion);

                  }
                  else {
                      _logger.Debug("GetProductData: Datei: " + _fullapppath + " nicht gefunden");
                     // Clearing makes _installed false, so ReadProductData moves on to the next
                     // Office version.
                     ClearProperties();
                  }
               }
            }
            else {
                _logger.Debug("GetProductData: Node = null");
            }
         }
         catch (XmlException xmlex) {
             _logger.Warn("GetProductData", xmlex);
         }
         catch (Exception ex) {
             _logger.Error("GetProductData", ex);
         }
         // Returns the shared flag rather than a local result, so an exception after the file
         // check still reports true.
         return _installed;
      }

      /// <summary>
      /// Resets the results to empty strings, not null. _filename, _fullappname, _displayversion
      /// and _currentproduct are left as they were.
      /// </summary>
      private void ClearProperties() {
         _appname = string.Empty;
         _copyright = string.Empty;
         _description = string.Empty;
         _fullapppath = string.Empty;
         _installed = false;
         _installpath = string.Empty;
         _language = string.Empty;
         _servicepack = string.Empty;
         _trademarks = string.Empty;
         _versionlong = string.Empty;
         _versionshort = string.Empty;
         _installkey = string.Empty;
      }

      #endregion
   }
}
