#region Using Directives

using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Xml;
using Evrefen.Common.GetLicense;

#endregion //Using Directives
namespace Evrefen.Common.Settings
{
	#region Settings

	/// <summary>
	/// This singleton class writes and reads settings from an XMLFile.
	/// </summary>
	[LicenseProvider(typeof (EvrefenLicenseProvider))]
	public class Settings
	{
        private static readonly object _saveLockObject = new object();

        private static string    _settingsfilepath;
		private EvrefenLicense     _license;

		private static OptionCollection _optioncol;
		private static Settings _settings;

		/// <summary>
		/// The directory part of the path ends before the last backslash, for example
		/// "C:\App\s.xml" gives "C:\App". The path must contain a backslash, because LastIndexOf
		/// otherwise returns -1 and Substring throws.
		/// </summary>
		private string SettingsPath => _settingsfilepath != null ? _settingsfilepath.Substring(0, _settingsfilepath.LastIndexOf('\\')) : _settingsfilepath;

        public Settings()
		{
			// LicenseManager.Validate throws a LicenseException when no valid licence is granted,
			// so construction fails without one.
			_license = (EvrefenLicense) LicenseManager.Validate(GetType(), this);
		}

		#region  Static Methods

		/// <summary>
		/// Initializes the settings class and loads the xml file.
		/// </summary>
		/// <param name="settingsFilePath">The full path to the xml file.</param>
		public static void Config(string settingsFilePath)
		{
			if (string.IsNullOrEmpty(settingsFilePath))
				throw new NullReferenceException("The parameter settingFilePath is null or empty. Please correct.");

			_settingsfilepath = settingsFilePath;
			// The instance is created once and reused. Later calls only change the file path and
			// read the file again, so the licence is checked only at the first creation.
			if (_settings == null)
				_settings = new Settings();
			_settings.Read();
		}

		/// <summary>
		/// Initializes the settings class and loads the xml file.
		/// </summary>
		/// <param name="settingsPath">The path where the setting file is located</param>
		/// <param name="settingsFile">The name of the settings file.</param>
		public static void Config(string settingsPath, string settingsFile)
        {
            if (settingsFile == null || settingsFile.Equals(string.Empty))
                throw new NullReferenceException("The parameter settingFile is null or empty. Please correct.");
            if (settingsPath == null || settingsPath.Equals(string.Empty))
                throw new NullReferenceException("The parameter settingPath is null or empty. Please correct.");

            // A backslash is added only when the path does not already end with one. For example,
            // "C:\App" and "s.xml" give "C:\App\s.xml", and "C:\App\" gives the same result.
            if (settingsPath.LastIndexOf("\\") != settingsPath.Length - 1)
                _settingsfilepath = settingsPath + '\\' + settingsFile;
            else
                _settingsfilepath = settingsPath + settingsFile;

            if (_settings == null)
                _settings = new Settings();
            _settings.Read();
        }

		/// <summary>
		/// Method for retrieving values from the XML file.
		/// </summary>
		/// <param name="xmlSection">XMLSection in which to find the value. Section defined as ("section" + "\\" + "subsection")</param>
		/// <param name="name">Name of the element to retrieve.</param>
		/// <param name="oDefault">Default value to be returned, if the value to be retrieved is not found.</param>
		public static object GetValue(string xmlSection, string name, object oDefault)
        {
			object						retVal = null;
			Option						option = null;

			if (_settings == null || _settingsfilepath == null)
				throw new NullReferenceException("Please call at first the static Methode Config.");
			if (xmlSection == null)
				throw new NullReferenceException("The parameter xmlSection is null. Please give the variable a name.");
			if (name == null)
				throw new NullReferenceException("The parameter name is null. Please give the variable a name.");

			if (_optioncol != null)
				option = _optioncol[xmlSection, name];

			if (option == null)
				retVal = oDefault;
			else
            {
				retVal = _settings.ConvertFromXmlToType(option.Value, option.Type);
                // The converted value must have exactly the default's type, or the default wins.
                // For example, a stored Int32 read with the default 5L (Int64) returns 5L, and so
                // does a value that failed to convert and came back as a string. When a stored
                // option exists, oDefault must be non-null.
                if (!retVal.GetType().Equals(oDefault.GetType()))
                    retVal = oDefault;
			}

			return retVal;
		}

		/// <summary>
		/// Method for retrieving values from the XML file.
		/// </summary>
		/// <param name="settingsFilePath">Path and filename of the xml settingfile.</param>
		/// <param name="xmlSection">XMLSection in which to find the value. Section defined as ("section" + "\\" + "subsection")</param>
		/// <param name="name">Name of the element to retrieve.</param>
		/// <param name="oDefault">Default value to be returned, if the value to be retrieved is not found.</param>
		public static object GetValue(string settingsFilePath, string xmlSection, string name, object oDefault)
        {
			object						retVal = null;
			Option						option = null;
			OptionCollection 			optCol = null;

			if (settingsFilePath == null)
				throw new NullReferenceException("The parameter settingsFilePath is null. Please give the variable a correct path.");
			if (xmlSection == null)
				throw new NullReferenceException("The parameter xmlSection is null. Please give the variable a name.");
			if (name == null)
				throw new NullReferenceException("The parameter name is null. Please give the variable a name.");

			if (_settings == null)
				_settings = new Settings();

			// This reads the given file on every call and leaves the static path and cache
			// untouched, so it works without Config.
			optCol = _settings.Read(settingsFilePath);
			if (optCol != null)
				option = optCol[xmlSection, name];

			if (option == null)
				retVal = oDefault;
			else
            {
				retVal = _settings.ConvertFromXmlToType(option.Value, option.Type);
                if (!retVal.GetType().Equals(oDefault.GetType()))
                    retVal = oDefault;
			}

			return retVal;
		}

		/// <summary>
		/// Method for retrieving values from the XML file.
		/// </summary>
		/// <param name="settingsPath">The path where the setting file is located</param>
		/// <param name="settingsFile">The name of the settings file.</param>
		/// <param name="xmlSection">XMLSection in which to find the value. Section defined as ("section" + "\\" + "subsection")</param>
		/// <param name="name">Name of the element to retrieve.</param>
		/// <param name="oDefault">Default value to be returned, if the value to be retrieved is not found.</param>
		public static object GetValue(string settingsPath, string settingsFile, string xmlSection, string name, object oDefault)
        {
            if (settingsPath == null)
                throw new NullReferenceException("The parameter settingsPath is null. Please give the variable a correct path.");
            if (settingsFile == null)
                throw new NullReferenceException("The parameter settingsFile is null. Please give the variable a correct file name.");

            // The file name is joined the same way as in Config, so "C:\App" and "C:\App\" lead to
            // the same file.
            if (settingsPath.LastIndexOf('\\') != (settingsPath.Length - 1))
                return GetValue(settingsPath + '\\' + settingsFile, xmlSection, name, oDefault);

            return GetValue(settingsPath + settingsFile, xmlSection, name, oDefault);
        }

        /// <summary>
		/// Save a settings value in the settings xml file. 
		/// </summary>
		/// <param name="xmlSection">XmlSection in which to save the setting. Section defined as ("section" + "\\" + "subsection")</param>
		/// <param name="name">Name of the setting.</param>
		/// <param name="oValue">Value of the setting.</param>
		public static void SetValue(string xmlSection, string name, object oValue) {
			Option						option = null;

			if (_settings == null || _settingsfilepath == null)
				throw new NullReferenceException("Please call at first the static Methode Config.");
			if (xmlSection == null)
				throw new NullReferenceException("The parameter xmlSection is null. Please give the variable a name.");
			if (name == null)
				throw new NullReferenceException("The parameter name is null. Please give the variable a name.");
			// A null value is stored as an empty string with type "String", so reading it back
			// returns the default unless that default is a string.
			if (oValue == null)
				oValue = string.Empty;

			option = new Option {
				Section = xmlSection,
				Name = name,
				Value = _settings.ValueToXmlString(oValue),
				Type = oValue.GetType().Name
			};
			// Only the file is written; _optioncol is left unchanged. The two-argument GetValue
			// sees this value after the next Config call reads the file again.
			_settings.Save(option);
			option = null;
		}

		/// <summary>
		/// Save a settings value in the settings xml file. 
		/// </summary>
		/// <param name="settingsFilePath">Path and filename of the xml settingfile.</param>
		/// <param name="xmlSection">XmlSection in which to save the setting. Section defined as ("section" + "\\" + "subsection")</param>
		/// <param name="name">Name of the setting.</param>
		/// <param name="oValue">Value of the setting.</param>
		public static void SetValue(string settingsFilePath, string xmlSection, string name, object oValue) {
			Option						option = null;

			if (settingsFilePath == null)
				throw new NullReferenceException("The parameter settingsFilePath is null. Please give the variable a correct path.");
			if (xmlSection == null)
				throw new NullReferenceException("The parameter xmlSection is null. Please give the variable a name.");
			if (name == null)
				throw new NullReferenceException("The parameter name is null. Please give the variable a name.");
			if (oValue == null)
				oValue = string.Empty;
				
			if (_settings == null)
				_settings = new Settings();

			option = new Option {
				Section = xmlSection,
				Name = name,
				Value = _settings.ValueToXmlString(oValue),
				Type = oValue.GetType().Name
			};
			_settings.Save(settingsFilePath, option);
			option = null;
		}

		/// <summary>
		/// Save a settings value in the settings xml file. 
		/// </summary>
		/// <param name="settingsPath">The path where the setting file is located</param>
		/// <param name="settingsFile">The name of the settings file.</param>
		/// <param name="xmlSection">XmlSection in which to save the setting. Section defined as ("section" + "\\" + "subsection")</param>
		/// <param name="name">Name of the setting.</param>
		/// <param name="oValue">Value of the setting.</param>
		public static void SetValue(string settingsPath, string settingsFile, string xmlSection, string name, object oValue) {
			if (settingsPath == null)
				throw new NullReferenceException("The parameter settingsPath is null. Please give the variable a correct path.");
			if (settingsFile == null)
				throw new NullReferenceException("The parameter settingsFile is null. Please give the variable a correct file name.");
				
			if (settingsPath.LastIndexOf("\\") != (settingsPath.Length - 1))
				SetValue(settingsPath + '\\' + settingsFile, xmlSection, name, oValue);
			else
				SetValue(settingsPath + settingsFile, xmlSection, name, oValue);
		}

		#endregion //Static Methods

		#region Private Methods

		/// <summary>
		/// This method reads the settings file. It loads all found settings into an Option structure and adds that to an option arraylist.
		/// </summary>
		private void Read() {
			var doc = new XmlDocument();
			XmlNode root = null;
			try
			{
				if (File.Exists(_settingsfilepath))
				{
					// Clears read-only and other attributes so that the later doc.Save can
					// overwrite the file.
					File.SetAttributes(_settingsfilepath, FileAttributes.Normal);
				}
				else
				{
					CreateSettingsFile(doc);
				}

				doc.Load(_settingsfilepath);

                // This must be created before the traversal because GetSubNodes(XmlNode) adds to
                // the static _optioncol directly. Every Read replaces all values that were cached
                // before.
                _optioncol = new OptionCollection();

				root = doc.SelectSingleNode("//application");

				if (root != null)
				{
					foreach (XmlNode node in root)
					{
						if (node.HasChildNodes)
						{
							GetSubNodes(node);
						}
					}
				}
			}
			catch (XmlException ex)
			{
				System.Diagnostics.Trace.WriteLine(ex.Message);
				File.Delete(_settingsfilepath);
				Read();
			}
		}

		/// <summary>
		/// This method reads the settings file. It loads all found settings into an Option structure and adds that to an option arraylist.
		/// </summary>
		private OptionCollection Read(string settingsFilePath) {
			OptionCollection optCol = null;
			var doc = new XmlDocument();
			XmlNode root = null;

			try
			{
				// The licence is checked again on every read of an explicit file path.
				_license = (EvrefenLicense)LicenseManager.Validate(GetType(), this);
				if (File.Exists(settingsFilePath))
				{
					File.SetAttributes(settingsFilePath, FileAttributes.Normal);
				}
				else
				{
                    CreateSettingsFile(settingsFilePath, doc);
				}

				doc.Load(settingsFilePath);

                optCol = new OptionCollection();

				root = doc.SelectSingleNode("//application");

				if (root != null)
				{
					foreach (XmlNode node in root)
					{
						if (node.HasChildNodes)
						{
                            GetSubNodes(ref optCol, node);
						}
					}
				}
			}
			catch (XmlException ex)
			{
                System.Diagnostics.Trace.WriteLine(ex.Message);
                File.Delete(settingsFilePath);
				optCol = Read(settingsFilePath);
			}

			return optCol;
		}

		/// <summary>
		/// This method read the settings file.
		/// </summary>
		/// <param name="oNodes">Nodes from the xml file. This nodes stored the key-value-pair.</param>
		private void GetSubNodes(XmlNode oNodes) {
			Option					option = null;
			string					sSection = null;

			// An option's section is the name of its direct parent element, not the full path.
			// Recursing means a nested element is indexed under its innermost element name.
			sSection = oNodes.Name;
			foreach (XmlNode node in oNodes)
			{
				// Only elements that carry attributes become options, while elements without
				// attributes are still searched for children. A missing type attribute leaves Type
				// null, so the value is read back as a string.
				if (node.Attributes != null && node.Attributes.Count != 0)
				{
					option = new Option
					{
                        Name = node.Name,
                        Section = sSection
                    };

                    if (node.Attributes["type"] != null)
                    {
						option.Type = node.Attributes["type"].Value;
                    }

                    if (node.Attributes["value"] != null)
                    {
						option.Value = node.Attributes["value"].Value;
					}

					_optioncol.Add(option);
				}
				if (node.HasChildNodes)
				{
					GetSubNodes(node);
				}
			}
		}

		/// <summary>
		/// This method read the settings file.
		/// </summary>
		/// <param name="oNodes">Nodes from the xml file. This nodes stored the key-value-pair.</param>
		private void GetSubNodes(ref OptionCollection optCol, XmlNode oNodes) {
			Option					option = null;
			string					sSection = null;

			sSection = oNodes.Name;
			foreach (XmlNode node in oNodes)
			{
				if (node.Attributes != null && node.Attributes.Count != 0)
                {
                    option = new Option
                    {
                        Name = node.Name,
                        Section = sSection
                    };

                    if (node.Attributes["type"] != null)
				        option.Type = node.Attributes["type"].Value;

                    if (node.Attributes["value"] != null)
				        option.Value = node.Attributes["value"].Value;
					
					optCol.Add(option);
				}
				if (node.HasChildNodes)
				{
					GetSubNodes(ref optCol, node);
				}
			}
		}

		/// <summary>
		/// This method creates the intire xml document and writes it to disk.
		/// </summary>
		/// <param name="oOption">Structure with all data, which should be stored in xml. Contains Name, Value and Value Type.</param>
		private void Save(Option oOption) {
			var doc = new XmlDocument();

            // The load, change and save sequence runs under one static lock so that two saves in
            // this process cannot overwrite each other's changes. CreateSettingsFile takes the
            // same lock again on the same thread, and a C# lock is re-entrant, so this does not
            // deadlock.
            lock (_saveLockObject)
            {
			    if (File.Exists(_settingsfilepath))
			    {
				    File.SetAttributes(_settingsfilepath, FileAttributes.Normal);
			    }
			    else
			    {
				    CreateSettingsFile(doc);
			    }
            

			    doc.Load(_settingsfilepath);
			    // oOption.Section becomes part of the XPath, so it must be a valid XPath step
			    // under application.
			    XmlNode oSection = doc.SelectSingleNode("//application/" + oOption.Section);
			    XmlNode node;

			    if (oSection == null )
			    {
				    // The section does not exist yet, so it is created directly under the
				    // application root.
				    oSection = doc.SelectSingleNode("//application");
				    oSection = WriteNode(doc, oSection, oOption.Section);
				    node = WriteNode(doc, oSection, oOption.Name);
				    WriteAttribute(doc, node, "value", oOption.Value);
				    WriteAttribute(doc, node, "type", oOption.Type);
			    }
                else
                {
				    node = WriteNode(doc, oSection, oOption.Name);
				    WriteAttribute(doc, node, "value", oOption.Value);
				    WriteAttribute(doc, node, "type", oOption.Type);
			    }

                doc.Save(_settingsfilepath);
            }
		}

		/// <summary>
		/// This method creates the intire xml document and writes it to disk.
		/// </summary>
        /// <param name="settingsFilePath">Path and filename of the xml settingfile.</param>
		/// <param name="oOption">Structure with all data, which should be stored in xml. Contains Name, Value and Value Type.</param>
		private void Save(string settingsFilePath, Option oOption) {
			var doc = new XmlDocument();

            lock (_saveLockObject)
            {
			    if (File.Exists(settingsFilePath))
			    {
				    File.SetAttributes(settingsFilePath, FileAttributes.Normal);
			    }
			    else
			    {
                    CreateSettingsFile(settingsFilePath, doc);
			    }
            
			    doc.Load(settingsFilePath);
			    XmlNode oSection = doc.SelectSingleNode("//application/" + oOption.Section);
			    XmlNode node;

			    if (oSection == null )
			    {
				    oSection = doc.SelectSingleNode("//application");
				    oSection = WriteNode(doc, oSection, oOption.Section);
				    node = WriteNode(doc, oSection, oOption.Name);
				    WriteAttribute(doc, node, "value", oOption.Value);
				    WriteAttribute(doc, node, "type", oOption.Type);
			    }
				else
				{
				    node = WriteNode(doc, oSection, oOption.Name);
				    WriteAttribute(doc, node, "value", oOption.Value);
				    WriteAttribute(doc, node, "type", oOption.Type);
			    }

			    doc.Save(settingsFilePath);
            }
		}

        /// <summary>
		/// This method insert a node into the xml document.
		/// </summary>
		/// <param name="doc">Loaded XML Document</param>
		/// <param name="parent">Parent node, in which the node to be written should be nested.</param>
		/// <param name="name">Name of the node to be written.</param>
		private XmlNode WriteNode(XmlDocument doc, XmlNode parent, string name) {
			return WriteNode(doc, parent, name, null, null);
		}

		/// <summary>
		/// This method insert a node into the xml document.
		/// </summary>
		/// <param name="doc">Loaded XML Document</param>
		/// <param name="parent">Parent node, in which the node to be written should be nested.</param>
		/// <param name="name">Name of the node to be written.</param>
		/// <param name="value">Value of the node to be written.</param>
		private XmlNode WriteNode(XmlDocument doc, XmlNode parent, string name, string value) {
			return WriteNode(doc, parent, name, value, null);
		}

		/// <summary>
		/// This method insert a node into the xml document.
		/// </summary>
		/// <param name="doc">Loaded XML Document</param>
		/// <param name="parent">Parent node, in which the node to be written should be nested.</param>
		/// <param name="name">Name of the node to be written.</param>
		/// <param name="value">Value of the node to be written.</param>
        /// <param name="objectid">Id of the node to be search for.</param>
		private XmlNode WriteNode(XmlDocument doc, XmlNode parent, string name, string value, string objectid) {
			XmlNode node = null;

			// The first child with a matching name is reused, so saving the same section or name
			// again updates the existing element instead of adding a duplicate.
			if (parent.HasChildNodes)
			{
				for(int intLoop=0; intLoop <= parent.ChildNodes.Count- 1;intLoop++)
				{
					if (parent.ChildNodes[intLoop].Name.Equals(name))
					{
						node = parent.ChildNodes[intLoop];
						break;
					}	
				}
			}
			if (node == null)
			{
				node = doc.CreateElement(name);
				if (value != null)
				{
					node.InnerText = value;
				}
				if (node != null)
                    parent.AppendChild(node);
			}

			return node;
		}

		/// <summary>
		/// This method insert an attribute to a node in the xml document.
		/// </summary>
		/// <param name="doc">Loaded XML Document</param>
		/// <param name="node">Node, where the attribute to be written should be inserted.</param>
		/// <param name="name">Name of the attribute to be written.</param>
		/// <param name="value">Value of the attribute to be written.</param>
		private XmlNode WriteAttribute(XmlDocument doc, XmlNode node, string name, string value) {
			XmlAttribute att = null;
	
			// An existing attribute is overwritten, so a second SetValue replaces both value and
			// type.
			if (node.Attributes[name] == null)
			{
				att = doc.CreateAttribute(name);
				if (att != null)
				{
					att.Value = value;
				}
                if (node != null)
				    node.Attributes.SetNamedItem(att);
			}
			else
			{
				node.Attributes[name].Value = value;
			}

			return node;
		}

		private void CreateSettingsFile(XmlDocument doc) {
            lock(_saveLockObject)
            {
			    // Creates a missing folder first, because XmlDocument.Save does not create
			    // directories.
			    if (!Directory.Exists(SettingsPath))
			    {
				    Directory.CreateDirectory(SettingsPath);
			    }
			    if (!File.Exists(_settingsfilepath))
			    {
				    // A new file contains only an empty application root, which Read and Save both
				    // expect to find.
				    WriteNode(doc, doc, "application");
				    doc.Save(_settingsfilepath);
			    }
            }
		}

		private void CreateSettingsFile(string settingsFilePath, XmlDocument oDoc) {
            lock (_saveLockObject)
            {
                // As with SettingsPath, the path must contain a backslash or Substring throws.
                string settingsPath = settingsFilePath.Substring(0, settingsFilePath.LastIndexOf('\\'));
                if (!Directory.Exists(settingsPath))
                {
                    Directory.CreateDirectory(settingsPath);
                }

                if (!File.Exists(settingsFilePath))
                {
                    WriteNode(oDoc, oDoc, "application");
                    oDoc.Save(settingsFilePath);
                }
            }
		}

		/// <summary>
		/// typeFromXML is the Type.Name that SetValue stored, so it is matched against the Types
		/// constants. If any conversion fails, or the type is unknown or missing, the raw string is
		/// returned. Convert uses the current culture, so a value written under one culture may not
		/// convert under another.
		/// </summary>
		private object ConvertFromXmlToType(string valueFromXML, string typeFromXML) {
			try
			{
				switch (typeFromXML)
				{
					case Types.BOOLEAN:
						return Convert.ToBoolean(valueFromXML);
					case Types.BYTE:
						return Convert.ToByte(valueFromXML);
					case Types.CHAR:
						return Convert.ToChar(valueFromXML);
					case Types.DATETIME:
						return Convert.ToDateTime(valueFromXML);
					case Types.DECIMAL:
						return Convert.ToDecimal(valueFromXML);
					case Types.DOUBLE:
						return Convert.ToDouble(valueFromXML);
					case Types.INT16:
						return Convert.ToInt16(valueFromXML);
					case Types.INT32:
						return Convert.ToInt32(valueFromXML);
					case Types.INT64:
						return Convert.ToInt64(valueFromXML);
					case Types.SINGLE:
						return Convert.ToSingle(valueFromXML);
					case Types.UINT16:
						return Convert.ToUInt16(valueFromXML);
					case Types.UINT32:
						return Convert.ToUInt32(valueFromXML);
					case Types.UINT64:
						return Convert.ToUInt64(valueFromXML);
					case Types.FONT:
						return StringToFont(valueFromXML) ?? (object)valueFromXML;
					case Types.SIZE:
						return StringToSize(valueFromXML);
					case Types.POINT:
						return StringToPoint(valueFromXML);
					case Types.COLOR:
						return Color.FromArgb(Convert.ToInt32(valueFromXML));
					case Types.OBJECT:
						return valueFromXML;
					default:
						return valueFromXML;
				}
			}
			catch
			{
				return valueFromXML;
			}
		}

		private string ValueToXmlString(object oValue) {
			if (oValue is Font)
				return FontToString((Font)oValue);
			if (oValue is Color)
				return ((Color)oValue).ToArgb().ToString();
			return oValue.ToString();
		}

		private string FontToString(Font f) {
			var sb = new StringBuilder(128);

			sb.Append(f.FontFamily.Name);
			sb.Append("|");
			sb.Append(f.Size);
			sb.Append("|");
			sb.Append(f.Style);
			sb.Append("|");
			sb.Append(f.Unit);
			sb.Append("|");
			sb.Append(f.GdiCharSet);
			sb.Append("|");
			sb.Append(f.GdiVerticalFont);

			return sb.ToString();
		}

		/// <summary>
		/// Expects six '|'-separated parts in FontToString order: family, size, style, unit, GDI
		/// charset and GDI vertical flag. Any parse failure yields null.
		/// </summary>
		private Font StringToFont(string s) {
			try
			{
				char	splitter = '|';
				string[]		parts;

				parts = s.Split(splitter);

				return new Font(parts[0],
								float.Parse(parts[1]),
								(FontStyle) Enum.Parse(typeof(FontStyle), parts[2], true),
								(GraphicsUnit) Enum.Parse(typeof(GraphicsUnit), parts[3], true),
								Convert.ToByte(parts[4]),
								Convert.ToBoolean(parts[5]));
			}
			catch
			{
				return null;
			}
		}

		private string PointToString(Point sz) {
			return sz.X + "," + sz.Y;
		}

		/// <summary>
		/// Parses the text that Point.ToString writes, not the "X,Y" form of PointToString. For
		/// example, "{X=10,Y=20}" splits on ',' into "{X=10" and "Y=20}", then on '=' into "10" and
		/// "20}", and the closing brace is removed, which gives Point(10, 20).
		/// </summary>
		private Point StringToPoint(string st) {
			char				splitter = ',';

			string strValue1 = st.Split(splitter)[0].Split('=')[1];
			string strValue2 = st.Split(splitter)[1].Split('=')[1].Replace("}", "");

			return new Point(Convert.ToInt32(strValue1), Convert.ToInt32(strValue2));
		}

		private string SizeToString(Size sz) {
			return sz.Width + "," + sz.Height;
		}

		/// <summary>
		/// Parses the text that Size.ToString writes. For example, "{Width=300, Height=200}" gives
		/// "300" and "200}", and the brace is removed, which gives Size(300, 200). Any other format
		/// throws here, and ConvertFromXmlToType then returns the raw string.
		/// </summary>
		private Size StringToSize(string st) {
			char				splitter	= ',';

			string strValue1 = st.Split(splitter)[0].Split('=')[1];
			string strValue2 = st.Split(splitter)[1].Split('=')[1].Replace("}", "");

			return new Size(int.Parse(strValue1), int.Parse(strValue2));
		}

		#endregion //Private Methods
	}

	#endregion //Settings
	#region Types

	/// <summary>
	/// Each constant matches the Type.Name of a framework type, because SetValue writes
	/// GetType().Name into the type attribute. Renaming a constant breaks reading files that were
	/// already written.
	/// </summary>
	internal class Types
	{
		#region Member Variables

		internal const string	EMPTY		= "Empty";
		internal const string	STRING		= "String";
		internal const string	BOOLEAN		= "Boolean";
		internal const string	BYTE		= "Byte";
		internal const string	CHAR		= "Char";
		internal const string	DATETIME	= "DateTime";
		internal const string	DECIMAL		= "Decimal";
		internal const string	DOUBLE		= "Double";
		internal const string	INT16		= "Int16";
		internal const string	INT32		= "Int32";
		internal const string	INT64		= "Int64";
		internal const string	SINGLE		= "Single";
		internal const string	UINT16		= "UInt16";
		internal const string	UINT32		= "UInt32";
		internal const string	UINT64		= "UInt64";
		internal const string	ARRAYLIST	= "ArrayList";
		internal const string	COLOR		= "Color";
		internal const string	FONT		= "Font";
		internal const string	SIZE		= "Size";
		internal const string	POINT		= "Point";
		internal const string	OBJECT		= "Object";

		#endregion //Member Variables
	}
	#endregion //Types
}
