/*
 * Detects whether a Microsoft Office product is installed and exposes the version, name and file
 * details read from its main executable. Callers use the static factory methods. These check the
 * product name against a sorted license list from an embedded resource, raise the static search
 * events, construct an instance and call Load. Load walks the version entries of an embedded XML
 * catalogue, and for each one GetProductData resolves an install folder from the registry, using
 * Wow6432Node retries, per-version fallback entries and a Windows Installer scan, then reads the
 * executable's version resource to fill the properties. FindInstallGUID separately searches the
 * Installer and Uninstall registry keys for a product code, and each instance lazily creates
 * registry helpers that Dispose releases.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using Evrefen.Common;
using Evrefen.Common.GetLicense;
using Evrefen.Common.RegistryLib;
using System.Xml;
using TraceLevel = System.Diagnostics.TraceLevel;

namespace Evrefen.Office
{
    /// <summary>
    /// Wraps a information around Office
    /// </summary>
    [LicenseProvider(typeof(EvrefenLicenseProvider))]

    public sealed class OfficeVersionReader : IDisposable
    {
        #region Private members

        /// <summary>
        /// Holds the license returned by LicenseManager.Validate in the constructor; if validation
        /// fails, LicenseException is thrown and no instance is produced.
        /// </summary>
        private EvrefenLicense _license;

        /// <summary>
        /// The install folder being resolved during a search. GetProductData, GetVisioPath,
        /// GetProjectPath and ReadAlternateRegistryPath all write it, and ClearProperties resets it
        /// to empty. The Installpath property normalizes it again on every read.
        /// </summary>
        private string _installpath;

        /// <summary>
        /// License names read once from the embedded lic.xml resource, sorted, and shared by every
        /// factory method. It stays null until the first CreateInstance or CreateInstanceAtFailed
        /// call.
        /// </summary>
        private static List<string> _licenses;
        /// <summary>
        /// Stream over the embedded officeressources.xml, opened in the constructor. It is null
        /// when the resource is absent, which makes ReadNodes and ReadSingleNode return null. It is
        /// closed after the first read, by which time _doc holds the parsed content.
        /// </summary>
        private Stream _resStream;
        /// <summary>
        /// Parsed product catalogue, loaded lazily on the first ReadNodes or ReadSingleNode call
        /// and reused for every later XPath query on this instance.
        /// </summary>
        private XmlDocument _doc;
        private RegistryFunctions _regFunc;
        private FileFunctions _fileFunc;
        /// <summary>
        /// Built once from FullAppPath by the FileInfoSpecial property; ClearProperties does not
        /// reset it.
        /// </summary>
        private FileInfoSpecial _fileinfospecial;

        #endregion

        #region Events

        /// <summary>
        /// fires an take place when the walker is searching for Office versions
        /// </summary>
        public static event EventHandler OfficeVersionSearching;

        /// <summary>
        /// fires an take place when the walker is searched for Office versions
        /// </summary>
        public static event EventHandler OfficeVersionSearched;

        #region Help Methods

        /// <summary>
        /// The supplier fires an event through this method, when the walker is searching for Office versions
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs">EventArgs</see> object indicating the event that occurred. <see cref="T:System.EventArgs.Empty">EventArgs.Empty</see> is used in cases where the event does not contain any data</param>
        static void OnOfficeVersionSearching(EventArgs e)
        {
            // Raised by both CreateInstance overloads before the license check, so it fires even
            // when creation later throws. Handlers always receive null as the sender because the
            // event is static.
            if (OfficeVersionSearching != null)
            {
                OfficeVersionSearching(null, e);
            }
        }

        /// <summary>
        /// The supplier fires an event through this method, when the walker is searched for Office versions
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs">EventArgs</see> object indicating the event that occurred. <see cref="T:System.EventArgs.Empty">EventArgs.Empty</see> is used in cases where the event does not contain any data</param>
        static void OnOfficeVersionSearched(EventArgs e)
        {
            // Raised only after Load returns normally. A LicenseException or
            // OfficeNotFoundException therefore leaves handlers with a Searching event and no
            // matching Searched event. Exists raises both on success because it calls
            // CreateInstance.
            if (OfficeVersionSearched != null)
            {
                OfficeVersionSearched(null, e);
            }
        }

        #endregion

        #endregion

        #region Read Only Properties
        /// <summary>
        /// gets the installed Directory of Office
        /// </summary>
        public string Installpath
        {
            get
            {
                // Normalized on each read by CorrectPath: a path without a trailing backslash
                // gains one, and an empty install path reads as a single backslash.
                return CorrectPath(this._installpath);
            }
        }

        /// <summary>
        /// gets the name of the (executable) search for
        /// </summary>
        public string FileName
        {
            // Set from the program node's file attribute only once an install folder is known.
            // ClearProperties does not reset it, so it can keep the name from a version that was
            // tried and rejected.
            get;
            private set;
        }

        /// <summary>
        /// gets the complete path, combined of <see cref="P:Evrefen.Office.OfficeVersionreader.Installpath">Installpath</see> and <see cref="P:Evrefen.Office.OfficeVersionreader.FileName">FileName</see>
        /// </summary>
        public string FullAppPath
        {
            // Empty after ClearProperties. When set, it is the install folder followed directly by
            // FileName, and it is the path FileInfoSpecial is built from on first access.
            get;
            private set;
        }

        /// <summary>
        /// gets the FileVersion of the .exe file defined by the <see cref="P:Evrefen.Office.OfficeVersionreader.FullAppPath">FullAppPath</see> property
        /// the <see cref="P:Evrefen.Office.OfficeVersionreader.Versionshort">Versionshort</see> property contains the version as a short identifier like 8.0, 9.0 10.0 or 11.0
        /// </summary>
        /// <example>8.0.3.9000 or 11.2.5.8035</example>
        public Version Versionlong
        {
            get;
            private set;
        }

        /// <summary>
        /// gets the FileVersion of the .exe file defined by the <see cref="P:Evrefen.Office.OfficeVersionreader.FullAppPath">FullAppPath</see> property
        /// the <see cref="P:Evrefen.Office.OfficeVersionreader.Versionlong">Versionlong</see> property contains the long version the product like 8.0.3.9000 or 11.2.5.8035
        /// </summary>
        /// <example>8.0, 9.0, 10.0, 11.0, 12.0, 14.0 or 16.0</example>
        public string Versionshort
        {
            // Built as major.minor from the file's product version info; for example, major 11 and
            // minor 0 give "11.0". For versions below 15 it is also the text FindInstallGUID must
            // find in a DisplayName.
            get;
            private set;
        }

        /// <summary>
        /// gets the short name of the Office product
        /// </summary>
        public string AppName
        {
            // Taken from the executable's ProductName; NameWithVersionShort and
            // NameWithVersionLong both start with it.
            get;
            private set;
        }

        /// <summary>
        /// gets the full name for the Office product
        /// </summary>
        public string FullAppName
        {
            // Not reset by ClearProperties. GetProductData sets it from the major version, and
            // CreateInstanceAtFailed sets it from the product name alone.
            get;
            private set;
        }

        /// <summary>
        /// gets the AppName and Versionshort combined
        /// </summary>
        public string NameWithVersionShort
        {
            // On a cleared instance both parts are empty, so the result is a single space.
            get
            {
                //eg. "Microsoft Office XP 10.0"
                return this.AppName + " " + this.Versionshort;
            }
        }

        /// <summary>
        /// gets the AppName and Versionlong combined
        /// </summary>
        public string NameWithVersionLong
        {
            get
            {
                //eg. "Microsoft Office XP 10.2.4330.1"
                return this.AppName + " " + this.Versionlong;
            }
        }

        /// <summary>
        /// gets the installed Office service pack 
        /// </summary>
        public string Servicepack
        {
            get;
            private set;
        }

        /// <summary>
        /// gets the copyright of the Product like "Copyright (C) Microsoft Corp. 1995-2001"
        /// </summary>
        /// <example>Copyright (C) Microsoft Corp. 1995-2001</example>
        public string Copyright
        {
            get;
            private set;
        }

        /// <summary>
        /// gets the Trademarks of the Office product like
        /// "Windows is a trademark of Microsoft Corporation"
        /// </summary>
        /// <example>Windows is a trademark of Microsoft Corporation</example>
        public string Trademarks
        {
            get;
            private set;
        }

        /// <summary>
        /// gets the language of the Office product eg ENU = US English
        /// </summary>
        /// <example>US English = ENU, German = DEU</example>
        public string Language
        {
            get;
            private set;
        }

        /// <summary>
        /// gets the description of the odpwerPoint executable file 
        /// </summary>
        /// <example>"Microsoft PowerPoint for Windows"</example>
        public string Description
        {
            get;
            private set;
        }

        /// <summary>
        /// returns a boolean value whether the Office product is installed or not
        /// </summary>
        /// <example>returns <code>true</code> if the Office is installed</example>
        public bool Installed
        {
            // Set to true only in GetProductData, after the executable is found and its version
            // parses. Both Load overloads throw OfficeNotFoundException when it stays false, so an
            // instance from CreateInstance always reports true and one from CreateInstanceAtFailed
            // reports false.
            get;
            private set;
        }

        /// <summary>
        /// Gets the install key.
        /// </summary>
        /// <value>The install key.</value>
        public string InstallKey
        {
            // Product code from FindInstallGUID, including the opening brace. It is looked up only
            // for versions below 15 and otherwise stays empty from ClearProperties.
            get;
            private set;
        }

        /// <summary>
        /// Gets the installer file path.
        /// </summary>
        /// <value>The installer file path.</value>
        public string InstallerFilePath
        {
            // Set only for version 15 and later when InstallKey is empty, to the first ClickToRun
            // executable found under Program Files or Program Files (x86). ClearProperties does
            // not reset it.
            get;
            private set;
        }

        /// <summary>
        /// Gets the display version eg '97', '2000', '2003' or higher
        /// </summary>
        public string DisplayVersion
        {
            // Set from the major version in GetProductData. Majors without a case, and instances
            // from CreateInstanceAtFailed, leave it null because ClearProperties does not touch
            // it.
            get;
            private set;
        }

        /// <summary>
        /// Set by each factory method before Load. Its lower-cased enum name selects the program
        /// node in the XML catalogue, and its value chooses the Visio, Project or plain registry
        /// branch in GetProductData.
        /// </summary>
        public OfficeProducts Product
        {
            get;
            private set;
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Created on first read, so it is created again if read after Dispose. Assigning null
        /// disposes the current helper; assigning a non-null value replaces the field without
        /// disposing the old helper.
        /// </summary>
        private RegistryFunctions RegFunc
        {
            get
            {
                if (this._regFunc == null)
                {
                    this._regFunc = new RegistryFunctions();
                }

                return _regFunc;
            }
            set
            {
                if (value == null && this._regFunc != null)
                {
                    this._regFunc.Dispose();
                }
                this._regFunc = value;
            }

        }

        /// <summary>
        /// Same lazy-create and dispose-on-null pattern as RegFunc.
        /// </summary>
        private FileFunctions FileFunctions
        {
            get
            {
                if (this._fileFunc == null)
                {
                    this._fileFunc = new FileFunctions();
                }
                return _fileFunc;
            }
            set
            {
                if (value == null && this._fileFunc != null)
                {
                    this._fileFunc.Dispose();
                }

                this._fileFunc = value;
            }
        }

        /// <summary>
        /// gets the FileInfoSpecial Property of the version 
        /// represents an instance from the <see cref="T:Evrefen.Common.FileInfoSpecial">FileInfoSpecial</see>-class
        /// </summary>
        private FileInfoSpecial FileInfoSpecial
        {
            // Built from FullAppPath on first access and never rebuilt, so it must not be read
            // before FullAppPath points at the found executable. GetProductData reads it only
            // after File.Exists succeeds, and Load stops searching at that point.
            get
            {
                if (this._fileinfospecial == null)
                {
                    this._fileinfospecial = new FileInfoSpecial(this.FullAppPath);
                }

                return this._fileinfospecial;
            }
        }

        #endregion

        #region Constructors/Destructors

        /// <summary>
        /// Private, so instances come only from the factory methods, which check the license list
        /// first. LicenseManager.Validate throws LicenseException when the provider grants no
        /// license, so an unlicensed caller never gets past this step.
        /// </summary>
        private OfficeVersionReader()
        {
            Assembly executingAssembly = null;
            this._license = (EvrefenLicense)LicenseManager.Validate(this.GetType(), this);

            //eg. "Evrefen.Office.officeressources.xml"
            executingAssembly = Assembly.GetExecutingAssembly();
            // GetManifestResourceStream returns null when no resource has this name. The XML
            // readers then return null, and no product can be found.
            this._resStream = executingAssembly.GetManifestResourceStream("Evrefen.Office.officeressources.xml");

            ClearProperties();
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="OfficeVersionReader"/> class.
        /// </summary>
        ~OfficeVersionReader()
        {
            // Calls Dispose from the finalizer thread. Dispose swallows every exception, so a
            // failing helper disposal does not escape from here.
            Dispose();
        }

        #endregion

        #region Interface implementations

        /// <summary>
        /// Performs the necessary clean up procedures when the object goes out of scope
        /// </summary>
        public void Dispose()
        {
            // Works through the property setters, whose null assignment disposes the existing
            // helpers without creating new ones. A second call, for example from the finalizer
            // after an explicit Dispose, finds both fields already null and does nothing.
            try
            {
                this.RegFunc = null;
                this.FileFunctions = null;
            }
            catch { }
        }

        #endregion

        #region Create instances of OfficeVersionReader

        /// <summary>
        /// Creates an OfficeVersionReader instance without checking the installed Office 
        /// and without reading the necesarry data from the registry.
        /// </summary>
        /// <param name="product">The product.</param>
        /// <returns>An new <see cref="T:Evrefen.Office.OfficeVersionReader">OfficeVersionReader</see> instance</returns>
        public static OfficeVersionReader CreateInstanceAtFailed(OfficeProducts product)
        {
            // Applies the same license check as CreateInstance but skips Load and raises no
            // events. The result is a placeholder with Installed false and all found-product
            // properties cleared.
            if (_licenses == null)
            {
                // The list is loaded once per process and reused. GetLicenseFile sorts it so that
                // the BinarySearch below gives correct results.
                _licenses = GetLicenseFile();
            }

            //license check
            if (_licenses.BinarySearch(Enum.GetName(typeof(OfficeProducts), product).ToLower()) < 0)
            {
                // BinarySearch returns a negative index when the lower-cased product name is
                // absent, so license entries must be stored in lower case to match; for example,
                // Visio is looked up as "visio".
                throw new LicenseException(typeof(OfficeVersionReader), null, "You do not have a license to create an instance.");
            }

            OfficeVersionReader ov = new OfficeVersionReader();

            ov.Product = product;
            // The Office value gets the bare suite name, while any other product becomes
            // "Microsoft Office " followed by its enum name, such as "Microsoft Office Visio".
            if (product == OfficeProducts.Office)
            {
                ov.FullAppName = "Microsoft Office";
            }
            else
            {
                ov.FullAppName = string.Format("Microsoft Office {0}", Enum.GetName(typeof(OfficeProducts), product));
            }
            return ov;
        }

        /// <summary>
        /// Creates an <see cref="T:Evrefen.Office.OfficeVersionReader">OfficeVersionReader</see> instance to query details of MicrosoftOffice
        /// </summary>
        /// <param name="product">The <see cref="T:Evrefen.Office.OfficeProducts">OfficeProducts</see> enumeration instance</param>
        /// <returns>An new <see cref="T:Evrefen.Office.OfficeVersionReader">OfficeVersionReader</see> instance</returns>
        /// <exception cref="LicenseException">If the OfficeReader dont have a valid license</exception>
        /// <exception cref="OfficeNotFoundException">If the OfficeVersionReader couldn't found the Microsoft Office</exception>
        /// <remarks>The <see cref="M:CreateInstance()">CreateInstance()</see> method is used to create instances of OfficeVersionReader
        /// to guarantee correct behaviour of the class when applied in a garbage collected environment.</remarks>
        public static OfficeVersionReader CreateInstance(OfficeProducts product)
        {
            // The steps run in this order: Searching event, shared license check, construction,
            // then Load. Load throws OfficeNotFoundException when nothing is found, so a returned
            // instance is always installed.
            OfficeVersionReader ov = null;

            OnOfficeVersionSearching(EventArgs.Empty);

            if (_licenses == null)
            {
                _licenses = GetLicenseFile();
            }

            //license check
            if (_licenses.BinarySearch(Enum.GetName(typeof(OfficeProducts), product).ToLower()) < 0)
            {
                throw new LicenseException(typeof(OfficeVersionReader), null, "You have not a license to create an instance.");
            }

            ov = new OfficeVersionReader();
            ov.Product = product;
            // Load walks every version in the catalogue and keeps the first one whose executable
            // is found.
            ov.Load();

            OnOfficeVersionSearched(EventArgs.Empty);
            return ov;
        }

        /// <summary>
        /// Creates an <see cref="T:Evrefen.Office.OfficeVersionReader">OfficeVersionReader</see> instance to query details of MicrosoftOffice
        /// </summary>
        /// <param name="product">The <see cref="T:Evrefen.Office.OfficeProducts">OfficeProducts</see> enumeration instance</param>
        /// <param name="version">The <see cref="T:Evrefen.Office.OfficeProductVersions">OfficeProductVersions</see> enumeration instance</param>
        /// <returns>An new <see cref="T:Evrefen.Office.OfficeVersionReader">OfficeVersionReader</see> instance</returns>
        /// <exception cref="LicenseException">If the OfficeReader dont have a valid license</exception>
        /// <exception cref="OfficeNotFoundException">If the OfficeVersionReader couldn't found the Microsoft Office</exception>
        /// <remarks>The <see cref="M:CreateInstance()">CreateInstance()</see> method is used to create instances of OfficeVersionReader
        /// to guarantee correct behaviour of the class when applied in a garbage collected environment.</remarks>
        public static OfficeVersionReader CreateInstance(OfficeProducts product, OfficeProductVersions version)
        {
            // Same sequence as CreateInstance(product), but Load(version) checks only the one
            // catalogue entry for the requested version.
            OfficeVersionReader ov = null;

            OnOfficeVersionSearching(EventArgs.Empty);

            if (_licenses == null)
            {
                _licenses = GetLicenseFile();
            }

            //license check
            if (_licenses.BinarySearch(Enum.GetName(typeof(OfficeProducts), product).ToLower()) < 0)
            {
                throw new LicenseException(typeof(OfficeVersionReader), null, "You have not a license to create an instance.");
            }

            ov = new OfficeVersionReader();
            ov.Product = product;
            // The version enum's numeric value becomes the catalogue key; for example, a value of
            // 14 looks up the office entry with version "14.0".
            ov.Load(version);

            OnOfficeVersionSearched(EventArgs.Empty);
            return ov;
        }

        /// <summary>
        /// Returns <b>true</b> if the instance of the <see cref="T:Evrefen.Office.OfficeVersionReader">OfficeVersionReader</see> can be created, or <b>false</b> if cannot be created
        /// </summary>
        /// <param name="product">The product.</param>
        /// <returns></returns>
        /// <remarks>This method is used instead of the <see cref="M:CreateInstance()">CreateInstance(OfficeProducts)</see> method to found
        /// a specific Office product without an OfficeNotFoundException would thrown.
        /// </remarks>
        public static bool Exists(OfficeProducts product)
        {
            // Builds a full instance and disposes it at once, so it raises the search events and
            // reads the registry just as CreateInstance does. Any exception, including a missing
            // license, yields false.
            OfficeVersionReader clsOfficeDayteAndVersion;
            bool found = false;

            try
            {
                clsOfficeDayteAndVersion = OfficeVersionReader.CreateInstance(product);

                // CreateInstance either returns a non-null instance or throws, so found is true
                // exactly when no exception occurred.
                found = clsOfficeDayteAndVersion != null;

                if (clsOfficeDayteAndVersion != null)
                {
                    clsOfficeDayteAndVersion.Dispose();
                }

                clsOfficeDayteAndVersion = null;
            }
            catch { }

            return found;
        }

        /// <summary>
        /// Indicates whether a specific version of an Office product exists
        /// </summary>
        /// <param name="product">The product.</param>
        /// <param name="version">The version.</param>
        /// <returns></returns>
        public static bool Exists(OfficeProducts product, OfficeProductVersions version)
        {
            // Version-specific counterpart of Exists(product). It returns false for any exception
            // from CreateInstance(product, version).
            bool found = false;
            OfficeVersionReader ov;

            try
            {
                ov = OfficeVersionReader.CreateInstance(product, version);
                found = ov != null;

                if (ov != null)
                {
                    ov.Dispose();
                }

                ov = null;
            }
            catch { }

            return found;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Reads the embedded lic.xml and takes the inner text of each non-empty element child of
        /// the first licenses node; text and comment children fail the NodeType test. If the
        /// resource or the node is absent, loading or enumerating throws, and the exception reaches
        /// the factory method's caller.
        /// </summary>
        private static List<string> GetLicenseFile()
        {
            List<string> licenses = new List<string>();
            Stream resStream = null;
            XmlDocument doc = null;
            XmlNode licNode = null;
            Assembly executingAssembly = null;

            executingAssembly = Assembly.GetExecutingAssembly();
            resStream = executingAssembly.GetManifestResourceStream("Evrefen.Office.lic.xml");
            doc = new XmlDocument();
            doc.Load(resStream);

            licNode = doc.SelectSingleNode("//licenses");

            foreach (XmlNode child in licNode)
            {
                if (string.IsNullOrEmpty(child.InnerText) == false
                    && child.NodeType == XmlNodeType.Element)
                {
                    licenses.Add(child.InnerText);
                }
            }

            // Sorted with the default string comparer, which is the same comparer
            // List.BinarySearch uses in the factory methods. Without this sort a listed name could
            // be reported as missing.
            licenses.Sort();

            return licenses;
        }

        /// <summary>
        /// Clears state once, then tries each office entry in document order until GetProductData
        /// reports an installed product.
        /// </summary>
        private bool Load()
        {
            XmlNode node = null;
            int numvalue = 1;
            XmlNodeList officenodes = null;

            this.ClearProperties();

            // Each office element's first attribute is used as its version key, so that attribute
            // must be the version in the catalogue.
            officenodes = this.ReadNodes("//offices/office");
            if (officenodes != null)
            {
                foreach (XmlNode officenode in officenodes)
                {
                    // The version value is inserted into the XPath to find that version's program
                    // entry whose name is the lower-cased product. It yields null when that
                    // version lists no such program, and GetProductData then returns false at
                    // once.
                    node = this.ReadSingleNode("//offices/office[@version='" + officenode.Attributes[0].Value + "']/programs/program[@name='" + System.Enum.GetName(typeof(OfficeProducts), this.Product).ToLower() + "']");

                    if (this.GetProductData(node, officenode.Attributes[0].Value))
                    {
                        break;
                    }
                    numvalue++;
                }
            }

            // Reaching this point with Installed false means no version matched; that includes the
            // case where the catalogue could not be read and officenodes was null.
            if (this.Installed == false)
            {
                throw new OfficeNotFoundException(Product);
            }

            return this.Installed;
        }

        /// <summary>
        /// Casts the enum through byte, so the enum values must equal the major version numbers and
        /// fit in 0 to 255. The catalogue key is that number with ".0" appended.
        /// </summary>
        private bool Load(OfficeProductVersions version)
        {
            XmlNode node = null;
            int numvalue = (byte)version;

            try
            {
                this.ClearProperties();
                node = this.ReadSingleNode("//offices/office[@version='" + String.Format("{0}.0", numvalue) + "']/programs/program[@name='" + System.Enum.GetName(typeof(OfficeProducts), this.Product).ToLower() + "']");
                GetProductData(node, String.Format("{0}.0", numvalue));

                // Unlike Load(), the message is formatted through strings.T90021 with the product
                // name and the version enum name with every "V" removed.
                if (this.Installed == false)
                {
                    throw new OfficeNotFoundException(this.Product, String.Format(strings.T90021, Enum.GetName(typeof(OfficeProducts), this.Product), Enum.GetName(typeof(OfficeProductVersions), version).Replace("V", "")));
                }

            }
            catch (OfficeNotFoundException nfe)
            {
                // Both handlers log and rethrow, so callers still receive OfficeNotFoundException
                // or the original exception type. The not-found case is logged at Verbose and
                // other failures at Error.
                Trace.WriteLine(null, TraceLevel.Verbose, nfe);
                throw nfe;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
                throw ex;
            }

            return this.Installed;
        }

        /// <summary>
        /// Gets the product data.
        /// </summary>
        /// <param name="oNode">The o node.</param>
        /// <param name="version">The version.</param>
        /// <returns></returns>
        private bool GetProductData(XmlNode oNode, string version)
        {
            // Resolves the install folder in up to three stages: the product's own registry entry
            // (or the Visio and Project helpers), then a per-version fallback node, then the
            // Installer UserData scan. Only after that does it read the executable. Every
            // exception is logged and swallowed, and the result is Installed, so a failure at any
            // stage returns false.
            object val = null;
            XmlNode node1 = null;
            bool test = false;

            try
            {
                if (oNode != null)
                {
                    if (this.Product == OfficeProducts.Visio)
                    {
                        // The callers' XPath already selected the program by this name, so this
                        // comparison only matters if a catalogue node carries a different name.
                        if (string.Equals(oNode.Attributes["name"].Value, "visio", StringComparison.InvariantCultureIgnoreCase))
                        {
                            GetVisioPath(version);
                        }
                    }
                    else if (this.Product == OfficeProducts.Project)
                    {
                        if (string.Equals(oNode.Attributes["name"].Value, "project", StringComparison.InvariantCultureIgnoreCase))
                        {
                            GetProjectPath(version);
                        }
                    }
                    else
                    {
                        // The node's registrysubkey and registryvalue attributes name an
                        // HKEY_LOCAL_MACHINE value that holds the install folder. A missing
                        // attribute throws and is caught at the end of the method.
                        val = this.RegFunc.GetRegistryValue(Registry.LocalMachine, oNode.Attributes["registrysubkey"].Value,
                                                            oNode.Attributes["registryvalue"].Value, out test);

                        if (val == null)
                        {
                            // On 64-bit Windows a 32-bit install is registered under the
                            // Wow6432Node view, so the path is retried with "Software\Microsoft\X"
                            // turned into "Software\Wow6432Node\Microsoft\X". The Replace is
                            // case-sensitive, so a subkey spelled with different casing is retried
                            // unchanged.
                            val = this.RegFunc.GetRegistryValue(Registry.LocalMachine, oNode.Attributes["registrysubkey"].Value.Replace(@"Software\Microsoft", @"Software\Wow6432Node\Microsoft"),
                                                            oNode.Attributes["registryvalue"].Value, out test);
                        }

                        if (val != null)
                        {
                            // CorrectPath strips quotes and adds the trailing backslash that the
                            // FullAppPath concatenation below depends on.
                            this._installpath = CorrectPath(val.ToString());
                        }
                        else
                        {
                            Trace.WriteLine(null, TraceLevel.Verbose, string.Format("nicht gefunden: '{0}' Key:{1}={2}", oNode.Attributes["registrysubkey"].Value, oNode.Attributes["registryvalue"].Value, val));
                        }
                    }

                    decimal version_Decimal;
                    // Parsed with the invariant culture, so "11.0" reads as 11 whatever the
                    // machine's decimal separator is. If parsing fails the value stays 0, and the
                    // version is handled as below 15.
                    decimal.TryParse(version, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out version_Decimal);

                    if (string.IsNullOrEmpty(this._installpath))
                    {
                        // Chooses the per-version fallback node. For a version string not listed
                        // here, such as "13.0", node1 stays null, the attribute access below
                        // throws, and the catch at the end logs it and returns false.
                        switch (version)
                        {
                            case "8.0":
                                node1 = ReadSingleNode("//offices/office8/program");
                                break;
                            case "9.0":
                                node1 = ReadSingleNode("//offices/office9/program");
                                break;
                            case "10.0":
                                node1 = ReadSingleNode("//offices/office10/program");
                                break;
                            case "11.0":
                                node1 = ReadSingleNode("//offices/office11/program");
                                break;
                            case "12.0":
                                node1 = ReadSingleNode("//offices/office12/program");
                                break;
                            case "14.0":
                                node1 = ReadSingleNode("//offices/office14/program");
                                break;
                            case "15.0":
                                node1 = ReadSingleNode("//offices/office15/program");
                                break;
                            case "16.0":
                                node1 = ReadSingleNode("//offices/office16/program");
                                break;
                        }

                        val = this.RegFunc.GetRegistryValue(Registry.LocalMachine, node1.Attributes["registrysubkey"].Value,
                                                            node1.Attributes["registryvalue"].Value, out test);

                        if (val == null)
                        {
                            val = this.RegFunc.GetRegistryValue(Registry.LocalMachine, node1.Attributes["registrysubkey"].Value.Replace(@"Software\Microsoft", @"Software\Wow6432Node\Microsoft"),
                                                            node1.Attributes["registryvalue"].Value, out test);
                        }

                        if (val != null)
                        {
                            this._installpath = CorrectPath(val.ToString());
                        }
                        else
                        {
                            Trace.WriteLine(null, TraceLevel.Verbose, string.Format("nicht gefunden 2: '{0}' Key:{1}={2}", oNode.Attributes["registrysubkey"].Value, oNode.Attributes["registryvalue"].Value, val));
                        }

                        if (string.IsNullOrEmpty(this._installpath))
                        {
                            // Last resort: scans Windows Installer product records for a
                            // DisplayName containing the product name, and writes _installpath
                            // directly.
                            ReadAlternateRegistryPath(this.Product);
                        }
                    }

                    Trace.WriteLine(null, TraceLevel.Verbose, String.Format("Path: '{0}'", this._installpath));

                    if (string.IsNullOrEmpty(this._installpath) == false)
                    {
                        // The file attribute is appended without a separator, so _installpath must
                        // end in a backslash here; for example, folder "C:\X\" and file "app.exe"
                        // give "C:\X\app.exe".
                        this.FileName = oNode.Attributes["file"].Value;
                        this.FullAppPath = this._installpath + this.FileName;

                        Trace.WriteLine(null, TraceLevel.Verbose, String.Format("FullPath: '{0}'", this.FullAppPath));

                        if (File.Exists(this.FullAppPath))
                        {
                            Trace.WriteLine(null, TraceLevel.Verbose, "File exists");

                            if (this.FileInfoSpecial.ReadProductVersion.Split('.').Length > 3)
                            {
                                this.Versionlong = new Version(string.Format("{0}.{1}.{2}.{3}", this.FileInfoSpecial.ReadProductVersion.Split('.')[0], this.FileInfoSpecial.ReadProductVersion.Split('.')[1],
                                    this.FileInfoSpecial.ReadProductVersion.Split('.')[2], this.FileInfoSpecial.ReadProductVersion.Split('.')[3]));
                            }
                            else
                            {
                                this.Versionlong = new Version(this.FileInfoSpecial.ReadProductVersion);
                            }

                            this.Versionshort = string.Format("{0}.{1}", FileInfoSpecial.ReadProductMajorInfo, FileInfoSpecial.ReadProductMinorInfo);
                            this.AppName = this.FileInfoSpecial.ReadProductName;
                            this.Copyright = this.FileInfoSpecial.ReadLegalCopyright;
                            this.Trademarks = this.FileInfoSpecial.ReadLegalTrademarks;
                            this.Language = this.FileInfoSpecial.ReadFileLanguage;
                            this.Description = this.FileInfoSpecial.ReadFileDescription;
                            //keine Aussage möglich, ob ein Servicepack installiert ist oder nicht
                            this.Servicepack = "noch nicht implementiert";
                            
                            // Product codes are looked up only below version 15. From 15 on,
                            // InstallKey stays empty from ClearProperties, which lets the
                            // ClickToRun probe below run.
                            if(version_Decimal < 15)
                                this.InstallKey = FindInstallGUID(this.Product, this.Versionshort);

                            // Installed is set before the ClickToRun and naming steps, so an
                            // exception in those steps still leaves the method returning true.
                            this.Installed = true;

                            if (string.IsNullOrEmpty(this.InstallKey) && version_Decimal >= 15)
                            {
                                // The 64-bit Program Files location is checked first and the x86
                                // one second. If neither file exists, InstallerFilePath keeps its
                                // previous value.
                                if (File.Exists(@"C:\Program Files\Common Files\microsoft shared\ClickToRun\OfficeClickToRun.exe"))
                                {
                                    this.InstallerFilePath = @"C:\Program Files\Common Files\microsoft shared\ClickToRun\OfficeClickToRun.exe";
                                }
                                else if (File.Exists(@"C:\Program Files (x86)\Common Files\microsoft shared\ClickToRun\OfficeClickToRun.exe"))
                                {
                                    this.InstallerFilePath = @"C:\Program Files (x86)\Common Files\microsoft shared\ClickToRun\OfficeClickToRun.exe";
                                }
                            }

                            Trace.WriteLine(null, TraceLevel.Verbose, String.Format("Version: '{0}'", this.Versionlong));
                            if (this.Versionlong != null)
                            {
                                // The display name comes from Versionlong's major number, not from
                                // the catalogue version. For example, major 14 gives "Microsoft
                                // Office 2010" for Office and "Microsoft Office Visio 2010" for
                                // Visio, while majors 8 to 10 give names like "Microsoft Visio 97"
                                // without "Office".
                                switch (this.Versionlong.Major)
                                {
                                    case 8:
                                        this.FullAppName = string.Format( "Microsoft {0} 97", Enum.GetName(typeof(OfficeProducts), this.Product));
                                        this.DisplayVersion = "97";
                                        break;
                                    case 9:
                                        this.FullAppName = string.Format("Microsoft {0} 2000", Enum.GetName(typeof(OfficeProducts), this.Product));
                                        this.DisplayVersion = "2000";
                                        break;
                                    case 10:
                                        this.FullAppName = string.Format("Microsoft {0} XP", Enum.GetName(typeof(OfficeProducts), this.Product));
                                        this.DisplayVersion = "2002";
                                        break;
                                    case 11:
                                        if (this.Product == OfficeProducts.Office)
                                        {
                                            this.FullAppName = "Microsoft Office 2003";
                                        }
                                        else
                                        {
                                            this.FullAppName = string.Format("Microsoft Office {0} 2003", Enum.GetName(typeof(OfficeProducts), this.Product));
                                        }
                                        this.DisplayVersion = "2003";
                                        break;
                                    case 12:
                                        if (this.Product == OfficeProducts.Office)
                                        {
                                            this.FullAppName = "Microsoft Office 2007";
                                        }
                                        else
                                        {
                                            this.FullAppName = string.Format("Microsoft Office {0} 2007", Enum.GetName(typeof(OfficeProducts), this.Product));
                                        }
                                        this.DisplayVersion = "2007";
                                        break;
                                    case 14:
                                        if (this.Product == OfficeProducts.Office)
                                        {
                                            this.FullAppName = "Microsoft Office 2010";
                                        }
                                        else
                                        {
                                            this.FullAppName = string.Format("Microsoft Office {0} 2010", Enum.GetName(typeof(OfficeProducts), this.Product));
                                        }
                                        this.DisplayVersion = "2010";
                                        break;
                                    case 15:
                                        if (this.Product == OfficeProducts.Office)
                                        {
                                            this.FullAppName = "Microsoft Office 2013";
                                        }
                                        else
                                        {
                                            this.FullAppName = string.Format("Microsoft Office {0} 2013", Enum.GetName(typeof(OfficeProducts), this.Product));
                                        }
                                        this.DisplayVersion = "2013";
                                        break;
                                    case 16:
                                        if (this.Product == OfficeProducts.Office)
                                        {
                                            this.FullAppName = "Microsoft Office 2016";
                                        }
                                        else
                                        {
                                            this.FullAppName = string.Format("Microsoft Office {0} 2016", Enum.GetName(typeof(OfficeProducts), this.Product));
                                        }
                                        this.DisplayVersion = "2016";
                                        break;
                                    default:
                                        // Any other major, such as 13 or 17, uses the catalogue
                                        // version string, giving for example "Microsoft Office
                                        // Visio 17.0", and leaves DisplayVersion unset.
                                        this.FullAppName = string.Format("Microsoft Office {0} {1}", Enum.GetName(typeof(OfficeProducts), this.Product), version);
                                        break;
                                }
                            }

                        }
                        else
                        {
                            Trace.WriteLine(null, TraceLevel.Verbose, "File not found");
                            // The folder resolved but the executable is missing, so the
                            // found-product state is cleared and Load() moves on to the next
                            // version.
                            this.ClearProperties();
                        }
                    }
                }
            }
            catch (XmlException ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex, oNode.ToString());
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex, oNode.ToString());
            }

            // The result is Installed rather than a local flag, so Load() stops iterating as soon
            // as a call succeeds.
            return this.Installed;
        }

        /// <summary>
        /// Resolves the Visio folder. If visio.exe is already in the current path, it keeps that
        /// path. Otherwise it reads InstallLocation from the Uninstall entry named by
        /// FindInstallGUID and descends into a version subfolder. It returns early when
        /// InstallLocation is missing or empty, leaving _installpath as it was, and it logs and
        /// swallows every exception.
        /// </summary>
        private void GetVisioPath(string version)
        {
            object val = null;
            string guid;

            try
            {
                //existiert das file schon -> fertig
                if (File.Exists(_installpath + @"\visio.exe"))
                {
                    return;
                }

                // FindInstallGUID may return null, in which case the key read below becomes the
                // Uninstall key itself.
                guid = FindInstallGUID(OfficeProducts.Visio);
                
                bool test = false;
                val = this.RegFunc.GetRegistryValue(Registry.LocalMachine, @"Software\Microsoft\Windows\CurrentVersion\Uninstall\" + guid, "InstallLocation", out test);
                if (val != null && val.ToString() != string.Empty)
                {
                    _installpath = val.ToString();
                }
                else
                {
                    return;
                }

                _installpath = CorrectPath(_installpath);
                //existiert das file schon -> fertig
                if (File.Exists(Path.Combine(_installpath, "visio.exe")))
                {
                    return;
                }

                //visio.exe befindet sich im Verzeichnis: version.Split('.')[0]
                if (version == "10.0" || version == "11.0")
                {
                    // Versions 10.0 and 11.0 use a "VisioN" subfolder and later versions use
                    // "officeN", where N is the major number; for example, "14.0" gives
                    // "office14\". The subfolder is kept whether or not visio.exe exists there,
                    // because GetProductData's own File.Exists check decides.
                    _installpath = Path.Combine( _installpath, string.Format( "Visio{0}\\", version.Split('.')[0]));
                }
                else
                {
                    _installpath = Path.Combine(_installpath, string.Format("office{0}\\", version.Split('.')[0]));
                }
                File.Exists(Path.Combine(_installpath, @"visio.exe"));


            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }

        /// <summary>
        /// Same steps as GetVisioPath, but for winproj.exe. The current path is normalized before
        /// the first check, and the subfolder is always "officeN"; for example, version "12.0"
        /// gives "office12\".
        /// </summary>
        private void GetProjectPath(string version)
        {
            string guid;
            object val = null;
            try
            {
                _installpath = CorrectPath(_installpath);
                //existiert das file schon -> fertig
                if (File.Exists(_installpath + @"winproj.exe"))
                {
                    return;
                }

                guid = FindInstallGUID(OfficeProducts.Project);

                bool test = false;
                val = this.RegFunc.GetRegistryValue(Registry.LocalMachine, @"Software\Microsoft\Windows\CurrentVersion\Uninstall\" + guid, "InstallLocation", out test);
                if (val != null && val.ToString() != string.Empty)
                {
                    _installpath = val.ToString();
                }
                else
                {
                    return;
                }

                _installpath = CorrectPath(_installpath);
                //existiert das file schon -> fertig
                if (File.Exists(Path.Combine(_installpath, "winproj.exe")))
                {
                    return;
                }

                //winproj.exe befindet sich im Verzeichnis: version.Split('.')[0]
                _installpath = Path.Combine(_installpath, string.Format("office{0}\\", version.Split('.')[0]));
                File.Exists(Path.Combine(_installpath, @"winproj.exe"));

            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }

        /// <summary>
        /// Parses the embedded catalogue on the first call and runs later queries against the
        /// cached _doc. Parse or XPath errors are logged and give a null result.
        /// </summary>
        private XmlNodeList ReadNodes(string XPath)
        {
            XmlNodeList childs = null;

            try
            {
                if (this._resStream != null)
                {
                    if (this._doc == null)
                    {
                        this._doc = new XmlDocument();
                        this._doc.Load(this._resStream);
                    }
                    childs = this._doc.SelectNodes(XPath);
                }
            }
            catch (XmlException xEx)
            {
                Trace.WriteLine(null, TraceLevel.Error, xEx);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                // Once _doc is assigned, later calls skip the stream, so closing it here after
                // each call leaves queries working from the parsed document.
                if (this._resStream != null)
                {
                    this._resStream.Close();
                }
            }

            return childs;
        }

        /// <summary>
        /// Single-node counterpart of ReadNodes, with the same lazy load, shared _doc and close
        /// after use. It returns null when the XPath matches nothing, the resource is missing, or
        /// reading fails.
        /// </summary>
        private XmlNode ReadSingleNode(string XPath)
        {
            XmlNode childNode = null;

            try
            {
                if (this._resStream != null)
                {
                    if (this._doc == null)
                    {
                        this._doc = new XmlDocument();
                        this._doc.Load(this._resStream);
                    }

                    childNode = this._doc.SelectSingleNode(XPath);
                }
            }
            catch (XmlException xEx)
            {
                Trace.WriteLine(null, TraceLevel.Error, xEx);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                if (this._resStream != null)
                {
                    this._resStream.Close();
                }
            }

            return childNode;
        }

        /// <summary>
        /// Resets the found-product state. FileName, FullAppName, DisplayVersion,
        /// InstallerFilePath, Product and the cached FileInfoSpecial are left untouched, so their
        /// values from an earlier attempt in the same search survive a reset.
        /// </summary>
        private void ClearProperties()
        {
            this.AppName = string.Empty;
            this.Copyright = string.Empty;
            this.Description = string.Empty;
            this.FullAppPath = string.Empty;
            this.Installed = false;
            this._installpath = string.Empty;
            this.Language = string.Empty;
            this.Servicepack = string.Empty;
            this.Trademarks = string.Empty;
            this.Versionlong = new Version("0.0.0.0");
            this.Versionshort = string.Empty;
            this.InstallKey = string.Empty;
        }

        /// <param name="product">The product.</param>
        /// <returns></returns>
        public static string FindInstallGUID(OfficeProducts product)
        {
            // Searches without a version filter; the two-argument overload does the work.
            return FindInstallGUID(product, null);
        }

        /// <summary>
        /// Finds the install GUID.
        /// </summary>
        /// <param name="product">The product.</param>
        /// <param name="productVersion">The product version.</param>
        /// <returns></returns>
        public static string FindInstallGUID( OfficeProducts product, string productVersion)
        {

            // Looks for a product code in three passes and stops at the first hit. Pass one checks
            // Installer UserData product records whose DisplayName contains the product name. Pass
            // two checks Uninstall keys whose DisplayName contains "microsoft", the product name
            // and any given productVersion. Pass three checks Uninstall keys whose DisplayName
            // contains "microsoft office" and the version. Errors are logged and swallowed, so the
            // result is null when nothing matched or an error stopped the search first.
            object val;
            RegistryFunctions registryFunctions = null;
            RegKeyList regKeys = null;
            RegKeyList subRegKeys = null;

            string guid = null;
            string s_product = Enum.GetName(typeof(OfficeProducts), product);

            try
            {
                registryFunctions = new RegistryFunctions();
                // Both the native and the Wow6432Node UserData trees are listed, so 32-bit and
                // 64-bit registrations are both searched. Entries equal to the listed root key are
                // skipped below.
                subRegKeys = registryFunctions.GetRegistrySubKeyNamesList(Registry.LocalMachine,
                                                                          @"Software\Microsoft\Windows\CurrentVersion\Installer\UserData",
                                                                          false, false);
                
                RegKeyList productKeys = registryFunctions.GetRegistrySubKeyNamesList(Registry.LocalMachine,
                                                                       @"Software\Wow6432Node\Microsoft\Windows\CurrentVersion\Installer\UserData", false,
                                                                       false);

                if (productKeys != null)
                {
                    subRegKeys.AddRange(productKeys);
                }

                //Suche in der Installer\UserData
                foreach (RegKey regkey in subRegKeys)
                {
                    if (string.Equals(regkey.SubKey, @"Software\Microsoft\Windows\CurrentVersion\Installer\UserData", StringComparison.InvariantCultureIgnoreCase) == false)
                    {
                        string sk = null;
                        // "Products" is appended with or without a separator depending on whether
                        // SubKey already ends in a backslash; for example, "...\UserData\X"
                        // becomes "...\UserData\X\Products".
                        if (regkey.SubKey != null && regkey.SubKey.EndsWith("\\"))
                        {
                            sk = regkey.SubKey + "Products";
                        }
                        else
                        {
                            sk = regkey.SubKey + "\\Products";
                        }

                        productKeys = registryFunctions.GetRegistrySubKeyNamesList(regkey.MainKey, sk, false, false);
                        if (productKeys == null)
                        {
                            continue;
                        }

                        foreach (RegKey regkey2 in productKeys)
                        {
                            if (regkey2.SubKey != sk)
                            {
                                string sk2 = null;
                                if (regkey2.SubKey != null && regkey2.SubKey.EndsWith("\\"))
                                {
                                    sk2 = regkey2.SubKey + "InstallProperties";
                                }
                                else
                                {
                                    sk2 = regkey2.SubKey + "\\InstallProperties";
                                }

                                val = registryFunctions.GetRegistryValue(regkey2.MainKey, sk2, "DisplayName");
                                if (val != null)
                                {
                                    // Only DisplayName and the product name are compared in this
                                    // pass, and productVersion is not used. The UninstallString
                                    // from its last "{" onward becomes the code; for example,
                                    // "MsiExec.exe /X{...}" yields "{...}".
                                    if (val.ToString().IndexOf(s_product, StringComparison.InvariantCultureIgnoreCase) > -1)
                                    {
                                        val = registryFunctions.GetRegistryValue(regkey2.MainKey, sk2, "UninstallString");
                                        if (val != null)
                                        {
                                            if (val.ToString().LastIndexOf("{") > -1)
                                            {
                                                //extrahiere die letzen Character bis zum "{" (Guid)
                                                guid = val.ToString().Substring(val.ToString().LastIndexOf("{"));
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        productKeys.Dispose();

                        // The inner break leaves only the product loop, so this check ends the
                        // outer per-user loop once a code is found.
                        if (string.IsNullOrEmpty(guid) == false)
                        {
                            break;
                        }
                    }
                }

                // Second pass over both Uninstall trees. Here the key name itself, from its last
                // "{" onward, becomes the code, so keys without a brace in their name are never
                // returned.
                if (string.IsNullOrEmpty(guid))
                {
                    regKeys = registryFunctions.GetRegistrySubKeyNamesList(Registry.LocalMachine,
                                                                           @"Software\Microsoft\Windows\CurrentVersion\Uninstall",
                                                                           false, false);

                    RegKeyList regKeys2 = registryFunctions.GetRegistrySubKeyNamesList(Registry.LocalMachine,
                                                                                       @"Software\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall", false,
                                                                                       false);
                    if (regKeys2 != null)
                    {
                        regKeys.AddRange(regKeys2);
                    }

                    string strVal;
                    foreach (RegKey regkey in regKeys)
                    {
                        val = registryFunctions.GetRegistryValue(regkey.MainKey, regkey.SubKey, "Displayname");

                        if (val != null)
                        {
                            strVal = val.ToString();
                            // With a version such as "11.0", that text must also appear in the
                            // DisplayName. GetProductData passes Versionshort here for versions
                            // below 15.
                            if (productVersion != null)
                            {
                                if (strVal.IndexOf("microsoft", StringComparison.OrdinalIgnoreCase) != -1 &&
                                    s_product != null && strVal.IndexOf(s_product, StringComparison.OrdinalIgnoreCase) != -1 &&
                                    strVal.IndexOf(productVersion, StringComparison.OrdinalIgnoreCase) != -1 && regkey.SubKey.LastIndexOf("{") != -1)
                                {
                                    //extrahiere die letzen Character bis zum "{" (Guid)
                                    guid = regkey.SubKey.Substring(regkey.SubKey.LastIndexOf("{"));
                                    break;
                                }
                            }
                            else
                            {
                                if (strVal.IndexOf("microsoft", StringComparison.OrdinalIgnoreCase) != -1 && s_product != null &&
                                    strVal.IndexOf(s_product, StringComparison.OrdinalIgnoreCase) != -1 && regkey.SubKey.LastIndexOf("{") != -1)
                                {
                                    //extrahiere die letzen Character bis zum "{" (Guid)
                                    guid = regkey.SubKey.Substring(regkey.SubKey.LastIndexOf("{"));
                                    break;
                                }
                            }
                        }
                    }
                }

                // Third pass, reusing the Uninstall list from the second pass. It ignores the
                // product name and accepts any DisplayName containing "microsoft office", plus the
                // version when one is given.
                if (string.IsNullOrEmpty(guid))
                {
                    foreach (RegKey regkey in regKeys)
                    {
                        val = registryFunctions.GetRegistryValue(regkey.MainKey, regkey.SubKey, "Displayname");

                        if (val != null)
                        {
                            string strVal = val.ToString();
                            if (productVersion != null)
                            {
                                if (strVal.IndexOf("microsoft office", StringComparison.InvariantCultureIgnoreCase) != -1 && strVal.IndexOf(productVersion, StringComparison.InvariantCultureIgnoreCase) != -1 && regkey.SubKey.LastIndexOf("{") != -1)
                                {
                                    //extrahiere die letzen Character bis zum "{" (Guid)
                                    guid = regkey.SubKey.Substring(regkey.SubKey.LastIndexOf("{"));
                                    break;
                                }
                            }
                            else
                            {
                                if (strVal.IndexOf("microsoft office", StringComparison.InvariantCultureIgnoreCase) != -1 && regkey.SubKey.LastIndexOf("{") != -1)
                                {
                                    //extrahiere die letzen Character bis zum "{" (Guid)
                                    guid = regkey.SubKey.Substring(regkey.SubKey.LastIndexOf("{"));
                                    break;
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                // Disposes the lists and the method's own RegistryFunctions instance on every
                // path. The method is static, so it cannot use the instance's RegFunc.
                val = null;

                if (regKeys != null)
                {
                    regKeys.Dispose();
                }
                regKeys = null;

                if (subRegKeys != null)
                {
                    subRegKeys.Dispose();
                }
                subRegKeys = null;

                if (registryFunctions != null)
                {
                    registryFunctions.Dispose();
                }
                registryFunctions = null;
            }

            return guid;
        }


        /// <summary>
        /// Corrects the path set a '\' at the end of the product directory eg installpath = 'c:\programfiles\(x86)\Microsoft\Office11' to 'c:\programfiles\(x86)\Microsoft\Office11\'
        /// </summary>
        /// <param name="path">The path to correct.</param>
        /// <returns>The corrected path</returns>
        private string CorrectPath(string path)
        {
            // Null becomes empty, surrounding whitespace and every double quote are removed, and a
            // backslash is appended if missing. For example, a quoted C:\Office with a trailing
            // space becomes C:\Office\, and empty input becomes a single backslash.
            try
            {
                if (path == null)
                { 
                    path = string.Empty;    
                }

                path = path.Trim();
                path = path.Replace("\"", string.Empty);

                if (path.EndsWith(@"\") == false)
                {
                    path += @"\";
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Info, ex);
            }
            return path;
        }

        /// <summary>
        /// Scans the native and Wow6432Node Installer UserData product records for the first
        /// DisplayName that contains the product name. It takes that record's InstallLocation and,
        /// when DisplayVersion is present, appends "OfficeN" for its major number N. Exceptions are
        /// not caught here and reach GetProductData's handler; the finally block only clears the
        /// outer list.
        /// </summary>
        private bool ReadAlternateRegistryPath(OfficeProducts product)
        {
            RegKeyList regKeys = null;
            RegKeyList subRegKeys = null;
            string regPath;
            string subRegPath;

            object val;
            object val2;
            object val3;
            
            bool found = false;
            bool test = false;
            

            try
            {
                regKeys = RegFunc.GetRegistrySubKeyNamesList(Registry.LocalMachine, @"Software\Microsoft\Windows\CurrentVersion\Installer\UserData", false, false);

                subRegKeys = RegFunc.GetRegistrySubKeyNamesList(Registry.LocalMachine, @"Software\Wow6432Node\Microsoft\Windows\CurrentVersion\Installer\UserData", false, false);

                if (subRegKeys != null)
                {
                    regKeys.AddRange(subRegKeys);
                }

                foreach (RegKey regkey in regKeys)
                {
                    if (string.Equals(regkey.SubKey, @"Software\Microsoft\Windows\CurrentVersion\Installer\UserData", StringComparison.InvariantCultureIgnoreCase) == false)
                    {
                        if (regkey.SubKey != null && regkey.SubKey.EndsWith(@"\"))
                        {
                            regPath = regkey.SubKey + "Products";
                        }
                        else
                        {
                            regPath = regkey.SubKey + "\\Products";
                        }

                        subRegKeys = RegFunc.GetRegistrySubKeyNamesList(regkey.MainKey, regPath, false, false);
                        if (subRegKeys == null)
                        {
                            continue;
                        }

                        foreach (RegKey regkey2 in subRegKeys)
                        {
                            // Entries equal to the Products key itself are skipped. Each remaining
                            // child is a product record whose InstallProperties subkey holds the
                            // values read below.
                            if (regkey2.SubKey != regPath)
                            {
                                if (regkey2.SubKey != null && regkey2.SubKey.EndsWith(@"\"))
                                {
                                    subRegPath = regkey2.SubKey + "InstallProperties";
                                }
                                else
                                {
                                    subRegPath = regkey2.SubKey + "\\InstallProperties";
                                }

                                test = false;
                                val = RegFunc.GetRegistryValue(regkey2.MainKey, subRegPath, "DisplayName", out test);
                                if (val != null)
                                {
                                    Trace.WriteLine(null, TraceLevel.Verbose,
                                        string.Format("DisplayName: '{0}'", val));

                                    if (val.ToString().IndexOf(Enum.GetName(typeof(OfficeProducts), product),
                                            StringComparison.InvariantCultureIgnoreCase) > -1)
                                    {
                                        Trace.WriteLine(null, TraceLevel.Verbose, "DisplayName matched");
                                            
                                        test = false;
                                        val2 = RegFunc.GetRegistryValue(regkey2.MainKey, subRegPath, "InstallLocation", out test);
                                        if (val2 != null)
                                        {
                                            _installpath = val2.ToString();
                                            Trace.WriteLine(null, TraceLevel.Verbose,
                                                            String.Format("'{0}' InstallLoaction='{1}'", subRegPath, val2));

                                            test = false;
                                            val3 = RegFunc.GetRegistryValue(regkey2.MainKey, subRegPath, "DisplayVersion", out test);
                                            if (val3 != null)
                                            {
                                                Trace.WriteLine(null, TraceLevel.Verbose, String.Format("'{0}' DisplayVersion='{1}'", subRegPath, val3));
                                                if (string.IsNullOrEmpty(val3.ToString()) == false)
                                                {
                                                    Trace.WriteLine(null, TraceLevel.Verbose, String.Format("'{0}' exists:{1}", _installpath, Directory.Exists(_installpath)));
                                                    // For example, DisplayVersion "14.0.4763.1000"
                                                    // splits to "14", giving InstallLocation plus
                                                    // "Office14", and CorrectPath then adds the trailing
                                                    // backslash. Without a DisplayVersion the raw
                                                    // InstallLocation is kept without normalization.
                                                    _installpath = Path.Combine(_installpath, string.Format("Office{0}", val3.ToString().Split('.')[0]));
                                                    _installpath = CorrectPath(_installpath);
                                                    Trace.WriteLine(null, TraceLevel.Verbose, String.Format("'{0}' exists:{1}", _installpath, Directory.Exists(_installpath)));
                                                }
                                                else
                                                {
                                                    Trace.WriteLine(null, TraceLevel.Verbose, String.Format("'{0}' DisplayVersion is empty", subRegPath));
                                                }

                                            }
                                        }
                                        else
                                        {
                                            Trace.WriteLine(null, TraceLevel.Verbose,
                                                            String.Format("'{0}' InstallLoaction is null", subRegPath));
                                        }

                                        // found is set on the first DisplayName match whether or
                                        // not InstallLocation existed, so the scan stops even when
                                        // no path was recorded.
                                        found = true;
                                        break;
                                    }
                                }
                            }
                        }

                        // Each user's product list is disposed before moving on, while the outer
                        // list is only cleared in the finally block.
                        if (subRegKeys != null)
                        {
                            subRegKeys.Dispose();
                        }
                        subRegKeys = null;

                        if (found)
                        {
                            break;
                        }
                    }
                }
            }
            finally
            {
                //prepare for garbage collect
                if (regKeys != null)
                {
                    regKeys.Clear();
                }
                regKeys = null;
            }


            return found;
        }

        #endregion
    }
}
