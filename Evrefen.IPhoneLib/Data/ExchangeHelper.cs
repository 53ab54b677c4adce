/*
 * Reads an Exchange account identifier from an info file inside a device mailbox folder and
 * exposes it both as a string and as a short. MailboxPath must be set before either identifier
 * property is read. The string comes from a file read through the DeviceManager given to the
 * constructor, and ExchangeUid then parses and caches it.
 */
using System;
using System.IO;
using System.Net;
using System.Xml;
using Evrefen.Common;

namespace Evrefen.IPhoneLib.Data
{
    /// <summary>
    /// Class to handle device exchange data.
    /// </summary>
    [Serializable]
    public class ExchangeHelper
    {
        private readonly DeviceManager _iDeviceManager;
        /// <summary>
        /// Both caches start null, and a value is kept only once a read or parse succeeds, so a
        /// failed lookup is tried again on the next access.
        /// </summary>
        private short? _exchangeUid;
        private string _exchangeUidAsString;

        /// <summary>
        /// Gets the exchange unique id. 
        /// </summary>
        public short? ExchangeUid
        {
            get
            {
                if (_exchangeUid.HasValue)
                    return _exchangeUid;

                short deviceId;
                // TryParse fails on non-numeric text and on values outside -32768 to 32767 (for
                // example "40000"), which leaves the result null; "12" yields 12.
                if (short.TryParse(ExchangeUidAsString, out deviceId))
                    _exchangeUid = deviceId;
                return _exchangeUid;
            }
        }

        /// <summary>
        /// Gets the exchange unique id as a string.
        /// </summary>
        public string ExchangeUidAsString
        {
            // The ?? assignment stores only a non-null result, so while ReadExchangeUid returns
            // null the device file is read again on every call.
            get { return _exchangeUidAsString ?? (_exchangeUidAsString = ReadExchangeUid()); }
        }

        /// <summary>
        /// Gets the device exchange name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets the device exchange mailbox name.
        /// </summary>
        public string DeviceBoxName
        {
            // Takes the last path segment, so "a/b" gives "b"; a null MailboxPath gives null.
            get { return Path.GetFileName(MailboxPath); }
        }

        /// <summary>
        /// Gets the device exchange mailbox relative path.
        /// </summary>
        public string MailboxPath { get; set; }

        /// <summary>
        /// Gets the device exchange mailbox <see cref="IMailbox"/>.
        /// </summary>
        public IMailbox MailBox { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public ExchangeHelper(DeviceManager iDeviceManager)
        {
            // The manager is needed later for every file check and read, so a missing one is
            // rejected here and not at first use.
            if (iDeviceManager == null)
                throw new ArgumentNullException("iDeviceManager", "The argument 'iPhoneManager' can not be null.");

            _iDeviceManager = iDeviceManager;
        }

        private string ReadExchangeUid()
        {
            // Without a mailbox path there is no info file to locate, so no device call is made.
            if (MailboxPath.IsNullOrTrimmedEmpty())
                return null;

            try
            {
                // The info file is expected directly inside the mailbox folder, joined to it with
                // a forward slash.
                string infoPath = "{0}/{1}".FormatPlaceHolders(MailboxPath, DeviceDirectories.EXCHANGE_MAILBOX_INFOFILENAME);
                if (!_iDeviceManager.Exists(infoPath))
                    return null;
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "File '{0}' not found; Jailbreak '{1}'"
                                .FormatPlaceHolders(infoPath, _iDeviceManager.IsJailbreak));

                using (DeviceFile file = DeviceFile.OpenRead(_iDeviceManager, infoPath))
                {
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "file open to read");
                    // DTD processing is allowed so that a plist with a DOCTYPE declaration loads
                    // without throwing, and the null resolver keeps any external DTD from being
                    // fetched.
                    using (XmlReader reader = XmlReader.Create(file, new XmlReaderSettings
                                                                         {
                                                                             ProhibitDtd = false,
                                                                             XmlResolver = null
                                                                         }))
                    {
                        var document = new XmlDocument();
                        document.Load(reader);

                        // Only the first string element directly under the top-level dict is taken
                        // as the id; a file with no such element returns null.
                        XmlNode uid = document.SelectSingleNode("/plist/dict/string");
                        if (uid == null)
                            return null;
                        Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "file analyzed and read");
                        return uid.InnerText;
                    }
                }
            }
            catch (WebException wex)
            {
                // Each handled exception is logged, web and XML errors at Info and all others at
                // Error, and every path falls through to return null instead of rethrowing.
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, wex, "No web connection on reading exchange info file data");
            }
            catch (XmlException xex)
            {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, xex, "Xml validation error on reading exchange info file data");
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex, "Error on reading exchange info file data");
            }
            return null;
        }
    }
}
