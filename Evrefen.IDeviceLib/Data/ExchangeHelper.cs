/*
 * Reads a mailbox's Exchange identifier from the Info.plist file inside MailboxPath on the device,
 * through the FileSystem given to the constructor. ExchangeUidAsString reads the file on first
 * access and keeps any non-null text. ExchangeUid parses that text into a short and keeps it only
 * when parsing succeeds. MailboxPath must be set before the first read. A null result is not kept,
 * so later accesses try the read again.
 */
namespace Evrefen.IDeviceLib.Data
{
	using System;
	using System.Diagnostics;
	using System.IO;
	using System.Net;
	using System.Xml;

	using Evrefen.Common;

	using Trace = Evrefen.Common.Trace;

	[Serializable]
	public class ExchangeHelper
	{
		#region Fields

		private readonly FileSystem _iDeviceManager;

		private short? _exchangeUid;

		private string _exchangeUidAsString;

		#endregion



		#region Properties

		public short? ExchangeUid
		{
			get
			{
				if (this._exchangeUid.HasValue)
				{
					return this._exchangeUid;
				}

				// Text that does not parse, such as "abc" or "40000" (outside the short range),
				// leaves the field null, so null is returned and parsing is tried again on the
				// next access.
				short uid;
				if (short.TryParse(this.ExchangeUidAsString, out uid))
				{
					this._exchangeUid = uid;
				}

				return this._exchangeUid;
			}
		}

		public string ExchangeUidAsString
		{
			get
			{
				// Once a value is kept, later changes to MailboxPath do not refresh it.
				return this._exchangeUidAsString ?? (this._exchangeUidAsString = this.ReadExchangeUid());
			}
		}

		public string Name { get; set; }

		public string DeviceBoxName
		{
			get
			{
				// Takes the last segment of the path, so "a/b/Box" gives "Box".
				return Path.GetFileName(this.MailboxPath);
			}
		}

		public string MailboxPath { get; set; }

		public IMailbox MailBox { get; set; }
		#endregion

		public ExchangeHelper(FileSystem iDeviceManager)
		{
			if (iDeviceManager == null)
			{
				throw new ArgumentNullException("iDeviceManager", "The argument 'iPhoneManager' can not be null.");
			}

			this._iDeviceManager = iDeviceManager;
		}

		#region Methods

		private string ReadExchangeUid()
		{
			if (this.MailboxPath.IsNullOrTrimmedEmpty())
			{
				return null;
			}

			try
			{
				// Joined with '/' for the device path rather than with Path.Combine.
				string infoPlistPath = "{0}/{1}".FormatPlaceHolders(this.MailboxPath, "Info.plist");
				if (!this._iDeviceManager.Exists(infoPlistPath))
				{
					Trace.WriteLine(TraceLevel.Verbose, "File '{0}' not found; Jailbreak '{1}'".FormatPlaceHolders(infoPlistPath, this._iDeviceManager.IsJailbreak));

					return null;
				}

				using (var infoPlistFileOnDevice = DeviceFileStream.OpenRead(this._iDeviceManager, infoPlistPath))
				{
					Trace.WriteLine(TraceLevel.Verbose, "file open to read");
					var reader = XmlReader.Create(
						infoPlistFileOnDevice,
						new XmlReaderSettings { ProhibitDtd = false, XmlResolver = null });
					using (reader)
					{
						XmlDocument doc = new XmlDocument();
						doc.Load(reader);

						// Returns the first string element directly under the top dict, whatever
						// key it belongs to.
						XmlNode node = doc.SelectSingleNode("/plist/dict/string");
						if (node == null)
						{
							return null;
						}

						Trace.WriteLine(TraceLevel.Verbose, "file analyzed and read");

						return node.InnerText;
					}
				}
			}
			catch (WebException exception)
			{
				// No failure leaves this method. Web and XML errors are logged at Info and any
				// other error at Error, and all of them end in null.
				Trace.WriteLine(TraceLevel.Info, exception, "No web connection on reading exchange info file data");
			}
			catch (XmlException exception)
			{
				Trace.WriteLine(TraceLevel.Info, exception, "Xml validation error on reading exchange info file data");
			}
			catch (Exception exception)
			{
				Trace.WriteLine(TraceLevel.Error, exception, "Error on reading exchange info file data");
			}

			return null;
		}

		#endregion
	}
}
