/*
 * Builds a SystemVersion snapshot of a connected device from a DeviceManager. The static
 * Deserialize method is the only code here that fills the properties: it takes one of two paths,
 * depending on whether the device reports a jailbreak. The ProductType property then classifies
 * the device from the SystemProductName string that Deserialize stored. All setters are private,
 * so a returned instance is read-only to callers.
 */
using System;
using System.Xml;
using Evrefen.Common;
using System.Net;

namespace Evrefen.IPhoneLib
{
    [Serializable()]
    public class SystemVersion
    {
        public string ProductBuildVersion { get; private set; }
        public string ProductCopyright { get; private set; }
        public string ProductName { get; private set; }
        public Version ProductVersion { get; private set; }
        public string DeviceName { get; private set; }
        public string SIMStatus { get; private set; }
        public string WiFiAddress { get; private set; }
        public string BluetoothAddress { get; private set; }
        public string BasebandBootloaderVersion { get; private set; }
        public string BasebandVersion { get; private set; }
        public string ModelNumber { get; private set; }
        public string PhoneNumber { get; private set; }

        /// <summary>
        /// Set to true only when the jailbroken path parses SystemVersion.plist to the end without
        /// an exception, so a false value means the version fields may still hold their defaults.
        /// </summary>
        public bool HasDetected { get; private set; }

        /// <summary>
        /// Checks the prefixes in order, all case-insensitively, and only then searches for "TV"
        /// anywhere in the name. For example, "iPod4,1" gives iPod and "AppleTV2,1" gives AppleTV.
        /// A name that starts with "iPod" but also contains "TV" still gives iPod. A null or empty
        /// name gives iPhone rather than Unknown, which is also the case on the non-jailbroken
        /// path, where this value is never read.
        /// </summary>
        public ProductType ProductType
        {
            get
            {
                if (string.IsNullOrEmpty(this.SystemProductName)) return ProductType.iPhone;
                if (this.SystemProductName.StartsWith("iPod", StringComparison.InvariantCultureIgnoreCase)) return ProductType.iPod;
                else if (this.SystemProductName.StartsWith("iPad", StringComparison.InvariantCultureIgnoreCase)) return ProductType.iPad;
                else if (this.SystemProductName.StartsWith("iPhone", StringComparison.InvariantCultureIgnoreCase)) return ProductType.iPhone;
                else if (this.SystemProductName.IndexOf("TV", StringComparison.InvariantCultureIgnoreCase) > -1) return ProductType.AppleTV;
                else return ProductType.Unknown;
            }
        }
        /// <summary>
        /// Filled from the device's ProductType value on the jailbroken path, and the only input to
        /// ProductType.
        /// </summary>
        public string SystemProductName { get; private set; }

        internal SystemVersion()
            : this(new Version(0, 0, 0), string.Empty, string.Empty, string.Empty)
        {
        }

        public SystemVersion(Version version, string buildVersion, string copyright, string name)
        {
            this.ProductVersion = version;
            this.ProductBuildVersion = buildVersion;
            this.ProductCopyright = copyright;
            this.ProductName = name;
        }

        /// <summary>
        /// Every failure after the null check is logged and swallowed, apart from errors in the
        /// non-jailbroken existence checks. The caller always receives an instance, and must check
        /// HasDetected and the individual properties to tell which values were actually read.
        /// </summary>
        public static unsafe SystemVersion Deserialize(DeviceManager deviceManager)
        {
            if (deviceManager == null) throw new ArgumentNullException("deviceManager", "The agrument 'iPhoneManager' can not be null.");

            SystemVersion result = new SystemVersion();

            // Without a jailbreak the plist is not read. The version is inferred from which audio
            // library database path exists, and the method returns before any of the device-info
            // values below are read, so those stay null.
            if (!deviceManager.IsJailbreak)
            {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "Device not jailbroken");
                result.ProductName = "iOS";
                // The 5.0 check comes first, so a device where both paths exist reports 5.0. If
                // neither path exists, the version stays 0.0.0.
                if (deviceManager.Exists(DeviceDirectories.Get_iOS5_AudioLibraryDatabasePath(deviceManager)))
                {
                    result.ProductVersion = new Version(5, 0);
                }
                else if (deviceManager.Exists(DeviceDirectories.GetAudioLibraryDatabasePath(deviceManager)))
                {
                    result.ProductVersion = new Version(4, 0);
                }
                return result;
            }

            // A missing plist skips parsing but still falls through to the device-info reads
            // below.
            if (deviceManager.Exists("/System/Library/CoreServices/SystemVersion.plist"))
            {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "File '{0}' found; Jailbreak '{1}'".FormatPlaceHolders("/System/Library/CoreServices/SystemVersion.plist", deviceManager.IsJailbreak));
                // The inner try only catches DeviceException and IOException. XML load errors, and
                // a FormatException or ArgumentException from new Version on a malformed string,
                // propagate to the catches of this outer try instead. In every case, any fields
                // already assigned keep their values and execution continues at the device-info
                // reads.
                try
                {
                    using (var fileStream = DeviceFile.OpenRead(deviceManager, @"/System/Library/CoreServices/SystemVersion.plist"))
                    {
                        Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "file open to read");
                        // ProhibitDtd is false so that the DOCTYPE carried by plist files does not
                        // make loading fail. The null XmlResolver means no external DTD or entity
                        // is fetched.
                        using (var reader = XmlReader.Create(fileStream, new XmlReaderSettings() { ProhibitDtd = false, XmlResolver = null }))
                        {
                            try
                            {
                                XmlDocument xmlDocument = new XmlDocument();
                                xmlDocument.Load(reader);
                                var plistNode = xmlDocument.SelectSingleNode("/plist");

                                // Returning here skips both HasDetected and every device-info
                                // read, so the caller gets only the constructor defaults.
                                if (plistNode == null) return result;

                                foreach (XmlNode n in plistNode.ChildNodes)
                                {
                                    if (string.Equals(n.Name, "dict"))
                                    {
                                        var keyNodes = n.SelectNodes("key");
                                        // Keys and values are paired by position: the i-th key
                                        // element is matched with the i-th string element. For
                                        // example, keys [ProductBuildVersion, ProductName] with
                                        // strings ["8J2", "iPhone OS"] set the build to "8J2" and
                                        // the name to "iPhone OS".
                                        var stringNodes = n.SelectNodes("string");

                                        if (keyNodes != null && stringNodes != null)
                                        {
                                            // Key names are compared case-insensitively, and a key
                                            // that matches none of the four names is ignored.
                                            // ProductVersion is parsed with the Version(string)
                                            // constructor, so "4.3.3" becomes 4.3.3, and the value
                                            // is skipped when IsNullOrTrimmedEmpty reports it.
                                            for (int i = 0; i < keyNodes.Count; i++)
                                            {
                                                if (keyNodes[i].InnerText.Equals("ProductBuildVersion", StringComparison.InvariantCultureIgnoreCase))
                                                {
                                                    result.ProductBuildVersion = stringNodes[i].InnerText;
                                                }
                                                else if (keyNodes[i].InnerText.Equals("ProductCopyright", StringComparison.InvariantCultureIgnoreCase))
                                                {
                                                    result.ProductCopyright = stringNodes[i].InnerText;
                                                }
                                                else if (keyNodes[i].InnerText.Equals("ProductName", StringComparison.InvariantCultureIgnoreCase))
                                                {
                                                    result.ProductName = stringNodes[i].InnerText;
                                                }
                                                else if (keyNodes[i].InnerText.Equals("ProductVersion", StringComparison.InvariantCultureIgnoreCase) && !stringNodes[i].InnerText.IsNullOrTrimmedEmpty()) result.ProductVersion = new Version(stringNodes[i].InnerText);

                                            }
                                        }
                                    }
                                }
                                // Reached only after the whole plist has been walked. A root with
                                // no dict child still counts as detected, with the defaults
                                // unchanged.
                                result.HasDetected = true;
                            }
                            catch (DeviceException ex)
                            {
                                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
                            }
                            catch (System.IO.IOException ex)
                            {
                                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
                            }
                        }
                    }
                    // Logged once the streams are disposed, including after an exception caught by
                    // the inner try.
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "file analyzed and read");
                }
                catch (System.IO.DirectoryNotFoundException ex)
                {
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
                }
                catch (DeviceException ex)
                {
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
                }
                catch (System.IO.IOException ex)
                {
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
                }
                catch (WebException ex)
                {
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, ex, "No web connection on reading system version information");
                }
                catch (XmlException ex)
                {
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, ex, "Xml validation error on reading system version information");
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex, "Error on reading system version information");
                }
            }
            else
            {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "file does not exists on iPhone");
            }

            // Each value is read in its own try, so one failing query only logs a warning and
            // leaves that property null, while the remaining queries still run. These reads happen
            // on the jailbroken path even when the plist was missing or failed to parse.
            try { result.DeviceName = MobileDevice.AMDeviceCopyValue(deviceManager.Device, MobileDevice.DeviceInfo.DeviceName); }
            catch (Exception ex) { Trace.WriteLine(null, System.Diagnostics.TraceLevel.Warning, ex, "Error on reading advanced information: DeviceName"); }
            try { result.SystemProductName = MobileDevice.AMDeviceCopyValue(deviceManager.Device, MobileDevice.DeviceInfo.ProductType); }
            catch (Exception ex) { Trace.WriteLine(null, System.Diagnostics.TraceLevel.Warning, ex, "Error on reading advanced information: ProductType"); }
            try { result.PhoneNumber = MobileDevice.AMDeviceCopyValue(deviceManager.Device, MobileDevice.DeviceInfo.PhoneNumber); }
            catch (Exception ex) { Trace.WriteLine(null, System.Diagnostics.TraceLevel.Warning, ex, "Error on reading advanced information: PhoneNumber"); }
            try { result.ModelNumber = MobileDevice.AMDeviceCopyValue(deviceManager.Device, MobileDevice.DeviceInfo.ModelNumber); }
            catch (Exception ex) { Trace.WriteLine(null, System.Diagnostics.TraceLevel.Warning, ex, "Error on reading advanced information: ModelNumber"); }
            try { result.BasebandVersion = MobileDevice.AMDeviceCopyValue(deviceManager.Device, MobileDevice.DeviceInfo.BasebandVersion); }
            catch (Exception ex) { Trace.WriteLine(null, System.Diagnostics.TraceLevel.Warning, ex, "Error on reading advanced information: BasebandVersion"); }
            try { result.BasebandBootloaderVersion = MobileDevice.AMDeviceCopyValue(deviceManager.Device, MobileDevice.DeviceInfo.BasebandBootloaderVersion); }
            catch (Exception ex) { Trace.WriteLine(null, System.Diagnostics.TraceLevel.Warning, ex, "Error on reading advanced information: BasebandBootloaderVersion"); }
            try { result.BluetoothAddress = MobileDevice.AMDeviceCopyValue(deviceManager.Device, MobileDevice.DeviceInfo.BluetoothAddress); }
            catch (Exception ex) { Trace.WriteLine(null, System.Diagnostics.TraceLevel.Warning, ex, "Error on reading advanced information: BluetoothAddress"); }
            try { result.WiFiAddress = MobileDevice.AMDeviceCopyValue(deviceManager.Device, MobileDevice.DeviceInfo.WiFiAddress); }
            catch (Exception ex) { Trace.WriteLine(null, System.Diagnostics.TraceLevel.Warning, ex, "Error on reading advanced information: WiFiAddress"); }
            try { result.SIMStatus = MobileDevice.AMDeviceCopyValue(deviceManager.Device, MobileDevice.DeviceInfo.SIMStatus); }
            catch (Exception ex) { Trace.WriteLine(null, System.Diagnostics.TraceLevel.Warning, ex, "Error on reading advanced information: SIMStatus"); }

            // On this path HasDetected reflects only the plist parse, not whether any of the
            // device-info values were obtained.
            return result;
        }
    }
}
