namespace Evrefen.IPhoneLib {
    using System;
    using System.IO;
    using System.Xml;
    using Common;
    using Serialization;

    /// <summary>
    /// Represents some of the iPhone's system version informations
    /// </summary>
    [global::System.Serializable]
    public class SystemVersion {
        /// <summary>
        /// Gets the build version
        /// </summary>
        public string ProductBuildVersion { get; private set; }
        /// <summary>
        /// Gets the copyright strings
        /// </summary>
        public string ProductCopyright { get; private set; }
        /// <summary>
        /// Gets the product name
        /// </summary>
        public string ProductName { get; private set; }
        /// <summary>
        /// Gets the version as object
        /// </summary>
        public Version ProductVersion { get; private set; }

        /// <summary>
        /// Initializes a new instance of the SystemVersion with reasonable defaults
        /// </summary>
        internal SystemVersion() : this(new Version(0, 0, 0), string.Empty, string.Empty, string.Empty) {
        }

        /// <summary>
        /// Initializes a new instance of the SystemVersion class with the given version, build version, copyright and name
        /// </summary>
        /// <param name="version">The computed version of the iPhone as object</param>
        /// <param name="buildVersion">The build version as string</param>
        /// <param name="copyright">The copty right notice</param>
        /// <param name="name">The os name i.e. iPhone OS</param>
        public SystemVersion(Version version, string buildVersion, string copyright, string name) {
            this.ProductVersion = version;
            this.ProductBuildVersion = buildVersion;
            this.ProductCopyright = copyright;
            this.ProductName = name;
        }

        /// <summary>
        /// De-serializes the informations about the firmware version operating on the iPhone
        /// </summary>
        /// <param name="iPhoneManager">The iPhone device manager objects</param>
        /// <returns>Returns a new SystemVersion object with computed informations</returns>
        public static SystemVersion Deserialize(IPhoneManager iPhoneManager) {
            if (iPhoneManager == null) {
                throw new System.ArgumentNullException("iPhoneManager", "The agrument 'iPhoneManager' can not be null.");
            }
            // Defaults are version 0.0.0 and empty strings. They are returned unchanged when the
            // file cannot be read, and only the keys found overwrite them.
            SystemVersion sysVersion = new SystemVersion();
            // The system file is only read on a jailbroken device; otherwise the defaults are
            // returned.
            if (!iPhoneManager.IsJailbreak) {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "Device not jailbreaked");
                return sysVersion;
            }

            string filePath = "/System/Library/CoreServices/SystemVersion.plist";
            if (iPhoneManager.Exists(filePath)) {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "File '{0}' not found; Jailbreak '{1}'".FormatPlaceHolders(filePath, iPhoneManager.IsJailbreak));
                try {
                    using (var iPhoneFile = IPhoneFile.OpenRead(iPhoneManager, filePath)) {
                        Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "file open to read");
                        // XmlResolver is null, so no external resources are fetched while parsing.
                        using (XmlReader reader = XmlReader.Create(iPhoneFile, new XmlReaderSettings() { XmlResolver = null, ProhibitDtd = false })) {
                            XmlDocument document = new XmlDocument();
                            document.Load(reader);
                            // Without a plist root element, the defaults are returned.
                            XmlNode root = document.SelectSingleNode("/plist");
                            if (root == null) {
                                return sysVersion;
                            }

                            foreach (XmlNode rootNode in root.ChildNodes) {
                                // Only dict children are scanned; any other element under plist is
                                // ignored.
                                if (string.Equals(rootNode.Name, "dict")) {
                                    XmlNodeList keyNodes = rootNode.SelectNodes("key");
                                    XmlNodeList valueNodes = rootNode.SelectNodes("string");
                                    if (keyNodes != null && valueNodes != null) {
                                        // Keys and values are paired by position: the n-th key
                                        // goes with the n-th string element of the same dict.
                                        for (int count = 0; count < keyNodes.Count; count++) {
                                            if (keyNodes[count].InnerText.Equals("ProductBuildVersion", StringComparison.InvariantCultureIgnoreCase)) {
                                                sysVersion.ProductBuildVersion = valueNodes[count].InnerText;
                                            }
                                            else if (keyNodes[count].InnerText.Equals("ProductCopyright", StringComparison.InvariantCultureIgnoreCase)) {
                                                sysVersion.ProductCopyright = valueNodes[count].InnerText;
                                            }
                                            else if (keyNodes[count].InnerText.Equals("ProductName", StringComparison.InvariantCultureIgnoreCase)) {
                                                sysVersion.ProductName = valueNodes[count].InnerText;
                                            }
                                            else if (keyNodes[count].InnerText.Equals("ProductVersion", StringComparison.InvariantCultureIgnoreCase) && !valueNodes[count].InnerText.IsNullOrTrimmedEmpty()) {
                                                sysVersion.ProductVersion = new Version(valueNodes[count].InnerText);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "file analyzed and read");
                }
                catch (System.Net.WebException ex) {
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, ex, "No web connection on reading system version information");
                }
                catch (XmlException ex) {
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, ex, "Xml validation error on reading system version information");
                }
                catch (Exception ex) {
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex, "Error on reading system version information");
                }
            }
            else {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "file does not exists on iPhone");
            }
            return sysVersion;
        }
    }
}
