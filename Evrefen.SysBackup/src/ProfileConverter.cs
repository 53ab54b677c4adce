using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml;
using Evrefen.Common;
using Evrefen.SysBackup.Data;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.SysBackup
{
	/// <summary>
	/// A Converter for converting the xml files from older version
	/// of this program. (Check ProfileVersionType.cs for the versions)
	/// </summary>
	[Serializable()]
	public class ProfileConverter
	{
		/// <summary>
		/// The static flag.
		/// </summary>
		private static bool _stopped = false;

		/// <summary>
		/// Gets a value indicating whether the convert thread should be stoped.
		/// </summary>
		/// <value><c>true</c> if stopped; otherwise, <c>false</c>.</value>
		public static bool IsStopped
		{
			get { return _stopped; }
			set { _stopped = value; }
		}

		/// <summary>
		/// Stops this instance.
		/// </summary>
		public static void Stop()
		{
			_stopped = true;
		}

		/// <summary>
		/// Starts a converting,depends on ProfileVersionType.
		/// </summary>
		/// <param name="profileFullFilePath">The profile full file path.</param>
		/// <param name="convertProfileType">Type of the convert profile.</param>
		public static Profile Start(string profileFullFilePath, ProfileVersionType convertProfileType)
		{
			// Clears any earlier Stop() so a stop from a previous conversion does not cancel this
			// one.
			_stopped = false;
			if (string.IsNullOrEmpty(profileFullFilePath))
				throw new ArgumentNullException("profileFullFilePath");
			if (!File.Exists(profileFullFilePath))
				throw new FileNotFoundException("File was not found", profileFullFilePath);
			Trace.WriteLine(null, TraceLevel.Verbose, string.Format("convert file: {0}", profileFullFilePath));

			switch (convertProfileType)
			{
				// Every version type, known or not, is read with the version 1 format.
				default:
					return FromVersion1(profileFullFilePath);
			}
		}

		/// <summary>
		/// Converts a version 1 xml profile file.
		/// </summary>
		/// <param name="profileFullFilePath">The profile full file path.</param>
		private static Profile FromVersion1(string profileFullFilePath)
		{
			Profile p = null;
			XmlTextReader xmlreader = null;
			try
			{
				xmlreader = new XmlTextReader(File.OpenRead(profileFullFilePath));
				// No external DTDs or entities are fetched while the profile is read.
				xmlreader.XmlResolver = null;
				// With whitespace nodes skipped, every node read belongs to the markup itself.
				xmlreader.WhitespaceHandling = WhitespaceHandling.None;
				p = new Profile();
				while (xmlreader.Read())
				{
					// A stop ends reading at the next node and returns a partly filled profile,
					// not an exception.
					if (_stopped)
						break;
					// Every node on the first line must be named backupprofile, so an XML
					// declaration or a comment on that line makes the file invalid.
					if (xmlreader.LineNumber == 1 &&
						!xmlreader.Name.Equals("backupprofile", StringComparison.InvariantCultureIgnoreCase))
						throw new FormatException("The xml file is an invalid version 1 profile file");
					if (xmlreader.Name.Equals("profilename", StringComparison.InvariantCultureIgnoreCase))
					{
						p.Name = xmlreader.GetAttribute("value");
						// The file name comes from the profile name: "Work" gives "Work.xml".
						p.ProfileFileName = string.Format("{0}.xml", p.Name);
					}
					else if (xmlreader.Name.Equals("backuppath", StringComparison.InvariantCultureIgnoreCase))
					{
						p.BackupPath = xmlreader.GetAttribute("value");
					}
					else if (xmlreader.Name.Equals("compress", StringComparison.InvariantCultureIgnoreCase))
					{
						// Only "true", in any letter case, turns compression on; any other value
						// turns it off.
						p.Compress = xmlreader.GetAttribute("value").Equals(Boolean.TrueString, StringComparison.InvariantCultureIgnoreCase);
					}
					else if (xmlreader.Name.Equals("password", StringComparison.InvariantCultureIgnoreCase))
					{
						// The value is copied as stored, still encrypted.
						p.EncryptedPassword = xmlreader.GetAttribute("value");
					}
					else if (xmlreader.NodeType == XmlNodeType.Element &&
						xmlreader.Name.Equals("file", StringComparison.InvariantCultureIgnoreCase))
					{
						// Any type other than "file" is treated as a folder.
						BackupElementType type =
							xmlreader.GetAttribute("type").Equals("file", StringComparison.InvariantCultureIgnoreCase) ?
							BackupElementType.File : BackupElementType.Folder;
						BackupFile backupfile = new BackupFile(xmlreader.GetAttribute("value"), type);
						p.BackupFileList.Add(backupfile);
					}
				}
				// This is also set when a stop ends the loop early.
				p.Type = ProfileType.User;
			}
			catch (Exception ex)
			{
				Trace.WriteLine(null, TraceLevel.Error, ex);
				throw ex;
			}
			finally
			{
				// Closing the reader also closes the file stream it reads.
				if (xmlreader != null)
					xmlreader.Close();
			}
			return p;
		}
	}
}
