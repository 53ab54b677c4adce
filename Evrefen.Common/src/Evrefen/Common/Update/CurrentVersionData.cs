using System;
using System.Xml.Serialization;

namespace Evrefen.Common.Update
{
	/// <summary>
	/// Version data of an installed program, kept in its CurrentData.xml: name, program file,
	/// program folder, installed version and the day of the last update.
	/// </summary>
	[Serializable]
	public class CurrentVersionData : XMLSerializerAbstract<CurrentVersionData>
	{
		public CurrentVersionData()
		{
		}

		public CurrentVersionData(string applicationName, string applicationPath, Version currentVersion, string executablePath)
		{
			ApplicationName = applicationName;
			ApplicationPath = applicationPath;
			CurrentVersion = currentVersion;
			ExecutablePath = executablePath;
		}

		public string ApplicationName { get; set; }

		public string ApplicationPath { get; set; }

		public string ExecutablePath { get; set; }

		public DateTime LastUpdate { get; set; }

		[XmlIgnore]
		public Version CurrentVersion { get; set; }

		/// <summary>
		/// The version as text; this is what the file keeps.
		/// </summary>
		[XmlElement("CurrentVersion")]
		public string CurrentVersionAsString
		{
			get { return CurrentVersion == null ? null : CurrentVersion.ToString(); }
			set { CurrentVersion = string.IsNullOrEmpty(value) ? null : new Version(value); }
		}
	}
}
