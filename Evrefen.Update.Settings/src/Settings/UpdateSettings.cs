/*
 * Keeps typed option values in an XML file, update.config in an Evrefen\Updater folder under the
 * user's application data folder. Each option is an element under its section element beneath a
 * root application element, with value and type attributes. GetValue and SetValue take the shared
 * lock, call Config to build an instance that reads the whole file into the static _optioncol, do
 * their work, then set both statics back to null so the next call reads the file again. Writing
 * reloads the file, finds or creates the section and option elements, sets both attributes and
 * saves. The stored type name selects the conversion in ConvertFromXmlToType when a value is read
 * back.
 */
using Evrefen.Common.GetLicense;
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Drawing;
using System.Diagnostics;
using System.ComponentModel;

namespace Evrefen.Update.Settings
{
    [LicenseProvider(typeof(EvrefenLicenseProvider))]	
	public class UpdateSettings
	{						
		private string FIRMENNAME = "Evrefen\\Updater\\";
		private string XMLFILE = "update.config";
        /// <summary>
        /// Full folder path ending in a backslash, built on first use by SettingsPath; null until
        /// then.
        /// </summary>
        private string _configdatapath = null;
        private EvrefenLicense _license;

		/// <summary>
		/// Options read from the file by Read(); shared by all static calls and reset to null after
		/// each GetValue and SetValue.
		/// </summary>
		private static OptionCollection _optioncol = null;
		/// <summary>
		/// Instance used by the static members, recreated on demand whenever it is null.
		/// </summary>
		private static UpdateSettings _settings = null;    
		// The updater's window and connection threads read and write the settings at the same time.
		private static readonly object _lock = new object();

        #region Constructor

		/// <summary>
		/// LicenseManager.Validate throws a LicenseException when the provider named in the
		/// attribute grants no license, so no instance, and so no static call that needs one, can
		/// be made without a license.
		/// </summary>
		public UpdateSettings()
		{
            _license = (EvrefenLicense)LicenseManager.Validate(this.GetType(), this);
		}

        #endregion

        #region public static Properties

        /// <summary>
        /// Builds and caches the folder path on first access, creating the folder if needed, and
        /// returns it with a trailing backslash.
        /// </summary>
        public static string SettingsPath
        {
            get
            {
                try
                {
                    if (_settings == null)
                        _settings = new UpdateSettings();

                    if (_settings._configdatapath == null)
                    {
                        _settings._configdatapath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);

                        // Start index Length-1 with count 1 looks only at the last character. For
                        // "C:\Users\x\AppData\Roaming" this gives -1, so a backslash is inserted
                        // before FIRMENNAME; a path already ending in "\" gets FIRMENNAME appended
                        // directly.
                        if (_settings._configdatapath.LastIndexOf("\\", _settings._configdatapath.Length - 1, 1) == -1)
                            _settings._configdatapath = _settings._configdatapath + "\\" + _settings.FIRMENNAME;
                        else
                            _settings._configdatapath = _settings._configdatapath + _settings.FIRMENNAME;

                        if (!Directory.Exists(_settings._configdatapath))
                            Directory.CreateDirectory(_settings._configdatapath);
                    }                
                }
                catch (Exception ex)
                {
                    // Callers get a plain Exception with the original message and the original's
                    // inner exception, not the original exception object.
                    throw new Exception(ex.Message, ex.InnerException);
                }

                return _settings._configdatapath;                
            }
        }

        /// <summary>
        /// Only the file name; callers combine it with SettingsPath.
        /// </summary>
        public static string SettingsFile
        {
            get
            {
                if (_settings == null)
                    _settings = new UpdateSettings();

                return _settings.XMLFILE;    
            }
        }

        #endregion

        #region public static Methods
        
        /// <summary>
        /// Loads the file into _optioncol, creating an empty file with just the root element if
        /// none exists.
        /// </summary>
        public static void Config()
		{
            if (_settings == null)
                _settings = new UpdateSettings();
			
            _settings.Read();
		}
	
		/// <summary>
		/// Returns the stored value converted to its stored type, or oDefault when the option is
		/// missing or its converted type differs from oDefault's type. Example: stored type "Int32"
		/// and value "5" with default 0 gives 5; the same option with default "" gives "" because
		/// Int32 is not String.
		/// </summary>
		public static object GetValue(string xmlSection, string name, object oDefault)
		{
			lock (_lock)
			{
			object oReturn = null;
			Option oOption = null;


			if (_settings == null || _optioncol == null)            
				Config();
			

			// These checks run after Config, so the file is read or created even when an argument
			// is null; callers must catch NullReferenceException rather than
			// ArgumentNullException.
			if (xmlSection == null)
				throw new NullReferenceException("The parameter xmlSection is null. Please give the variable a name.");
			
			if (name == null)
				throw new NullReferenceException("The parameter name is null. Please give the variable a name.");
			

			oOption = _optioncol[xmlSection, name];

			if (oOption == null)
				oReturn = oDefault;
			else
			{
				// Convert errors propagate out of GetValue; for example type "Int32" with value
				// "abc" raises a FormatException.
				oReturn = _settings.ConvertFromXmlToType(oOption.Value, oOption.Type);
				
				if (oReturn == null || !oReturn.GetType().Equals(oDefault.GetType()))
					oReturn = oDefault;
			}

			
			// Dropping both statics makes the next call reread the file, so changes made on disk
			// between calls are picked up.
			_settings = null;
			_optioncol = null;			

			return oReturn;
			}
		}
		
		/// <summary>
		/// Rereads the file, stores the value as text with its runtime type name and saves it to
		/// disk; writing the same section and name again overwrites the attributes.
		/// </summary>
		public static void SetValue(string xmlSection, string name, object oValue)
		{
			lock (_lock)
			{
			Option oOption = null;

			
			if (_settings == null || _optioncol == null)            
				Config();		

			if (xmlSection == null)
				throw new NullReferenceException("The parameter xmlSection is null. Please give the variable a name.");
	
			if (name == null)
				throw new NullReferenceException("The parameter name is null. Please give the variable a name.");			

			// A null value is stored as an empty string with type "String", which reads back as
			// that string.
			if(oValue == null)
				oValue = string.Empty;

			oOption = new Option();

			oOption.Section = xmlSection;
			oOption.Name = name;
			// The value is stored through ToString, so Size and Point are written as "{Width=1,
			// Height=2}" and "{X=1,Y=2}", which is the shape StringToSize and StringToPoint parse.
			// A Color is written as its ARGB integer and a Font in the pipe format, as
			// ConvertFromXmlToType expects.
			oOption.Value = oValue is Color ? ((Color)oValue).ToArgb().ToString()
				: oValue is System.Drawing.Font ? _settings.FontToString((System.Drawing.Font)oValue)
				: oValue.ToString();
			// The short type name, such as "Int32" or "Color", must match a case label in
			// ConvertFromXmlToType; any other type reads back as its raw string.
			oOption.Type = oValue.GetType().Name;		

			_optioncol.Add(oOption);
			// The file is what persists; _optioncol is cleared a few lines below.
			_settings.Save(oOption);
			
			
			oOption = null;
			_settings = null;
			_optioncol = null;			
			}
		}

        #endregion

        #region private Methods

		/// <summary>
		/// Loads the default file into a fresh _optioncol. On an XmlException from a malformed file
		/// it deletes the file and calls itself again, which recreates an empty file, so all stored
		/// options are lost and reads fall back to their defaults.
		/// </summary>
		private void Read()
		{
            try
            {
                XmlDocument oDoc = new XmlDocument();
                // Without a resolver, external DTDs and entities referenced by the file are not
                // fetched while loading.
                oDoc.XmlResolver = null;
                XmlNode oNodes = null;

                //PrÅfe ob der Schreibschutz gesetzt ist
                if (File.Exists(SettingsPath + this.XMLFILE))                    
                    File.SetAttributes(SettingsPath + this.XMLFILE, FileAttributes.Normal);                

                // Writes a file holding only the application element when no file exists; an
                // existing file is left as it is.
                this.CreateSettingsFile(oDoc);
                oDoc.Load(UpdateSettings.SettingsPath + this.XMLFILE);
                
                UpdateSettings._optioncol = new OptionCollection();
                
                // Takes the first application element; its direct children are the sections, and
                // GetSubNodes walks anything deeper.
                oNodes = oDoc.SelectSingleNode("//application");
                
                if (oNodes != null)
                {
                    // A section element with no children adds no options.
                    foreach (XmlNode oNode in oNodes)
                    {
                        if (oNode.HasChildNodes)
                            this.GetSubNodes(oNode);
                    }
                }
            }
            catch (XmlException oXmlException)
            {
                Trace.WriteLine(oXmlException.Message);
                File.Delete(UpdateSettings.SettingsPath + this.XMLFILE);
                this.Read();
            }
		}

        /// <summary>
        /// Same as Read() but for an explicit file path, returning the options as a new collection
        /// instead of filling the static one.
        /// </summary>
        private OptionCollection Read(string settingsFilePath)
		{
            OptionCollection oOptionCollection = null;
            XmlDocument oDoc = new XmlDocument();
            oDoc.XmlResolver = null;
            XmlNode oNodes = null;

			
            try
            {
                // Validates the license again before any file access.
                this._license = (EvrefenLicense)LicenseManager.Validate(this.GetType(), this);

                //PrÅfe ob der Schreibschutz gesetzt ist
                if (File.Exists(settingsFilePath))
                    File.SetAttributes(settingsFilePath, FileAttributes.Normal);
                else
                   this.CreateSettingsFile(settingsFilePath, oDoc);
                
                oDoc.Load(settingsFilePath);
                
                oOptionCollection = new OptionCollection();
                
                oNodes = oDoc.SelectSingleNode("//application");
                
                if (oNodes != null)
                {
                    foreach (XmlNode oNode in oNodes)
                    {
                        if (oNode.HasChildNodes)
                            this.GetSubNodes(ref oOptionCollection,oNode);
                    }
                }
            }
            catch (XmlException oXmlException)
            {
                Trace.WriteLine(oXmlException.Message);
                File.Delete(settingsFilePath);
                this.Read();
            }

            return oOptionCollection;
		}

        /// <summary>
        /// Turns every descendant element that has attributes into an Option whose section is its
        /// immediate parent's name. For &lt;application&gt;&lt;Window&gt;&lt;Size value="..."
        /// type="Size"/&gt;&lt;/Window&gt;&lt;/application&gt; this gives Section "Window", Name
        /// "Size".
        /// </summary>
        private void GetSubNodes(XmlNode oNodes)
        {
            Option oOption = null;
            string sSection = null;
            
            sSection = oNodes.Name;
            
            foreach (XmlNode oSettingsNode in oNodes)
            {
                // Text and comment nodes have null Attributes, so only elements with at least one
                // attribute become options.
                if (oSettingsNode.Attributes != null && oSettingsNode.Attributes.Count != 0)
                {
                    oOption = new Option();
                    oOption.Name = oSettingsNode.Name;
                    oOption.Section = sSection;
                    
                    // A missing type or value attribute leaves that property of the Option at its
                    // default.
                    if (oSettingsNode.Attributes["type"] != null)
                        oOption.Type = oSettingsNode.Attributes["type"].Value;
                    
                    if (oSettingsNode.Attributes["value"] != null)
                        oOption.Value = oSettingsNode.Attributes["value"].Value;
                    
                    _optioncol.Add(oOption);
                }

                if (oSettingsNode.HasChildNodes)
                    this.GetSubNodes(oSettingsNode);                
            }
        }

        /// <summary>
        /// Same walk as GetSubNodes(XmlNode), but adds to the collection passed in rather than to
        /// _optioncol.
        /// </summary>
        private void GetSubNodes(ref OptionCollection optCol, XmlNode oNodes)
        {
            Option oOption = null;
            string sSection = null;
            
            sSection = oNodes.Name;
            
            foreach (XmlNode oSettingsNode in oNodes)
            {
                if (oSettingsNode.Attributes != null && oSettingsNode.Attributes.Count != 0)
                {
                    oOption = new Option();
                    oOption.Name = oSettingsNode.Name;
                    oOption.Section = sSection;
                    
                    if (oSettingsNode.Attributes["type"] != null)
                        oOption.Type = oSettingsNode.Attributes["type"].Value;
                    
                    if (oSettingsNode.Attributes["value"] != null)
                        oOption.Value = oSettingsNode.Attributes["value"].Value;
                    
                    optCol.Add(oOption);
                }

                if (oSettingsNode.HasChildNodes)
                    this.GetSubNodes(ref optCol,oSettingsNode);                
            }
        }

		/// <summary>
		/// Loads the current file, finds or creates the section and option elements, sets value and
		/// type, then saves the whole document, so other options in the file are kept.
		/// </summary>
		private void Save(Option oOption)
		{
			XmlDocument oDoc = new XmlDocument();			
			oDoc.XmlResolver = null;
			XmlNode oSectionNode = null;
			XmlNode oElementNode = null;
			
			lock(this)
			{
                //PrÅfe ob der Schreibschutz gesetzt ist
                if (File.Exists(SettingsPath + this.XMLFILE))
                    File.SetAttributes(SettingsPath + this.XMLFILE, FileAttributes.Normal);
                else
                    this.CreateSettingsFile(oDoc);

                oDoc.Load(SettingsPath + this.XMLFILE);
				
				// The section name becomes an XPath step, for example "//application/Window", so
				// it must be a valid element name; CreateElement needs the same.
				oSectionNode = oDoc.SelectSingleNode("//application/" + oOption.Section + "");
				
				// A missing section is first created under the application element; both branches
				// then write the option the same way.
				if (oSectionNode == null)
				{
					oSectionNode = oDoc.SelectSingleNode("//application");
					oSectionNode = this.WriteNode(oDoc,oSectionNode,oOption.Section);
					oElementNode = this.WriteNode(oDoc,oSectionNode,oOption.Name);
					this.WriteAttribute(oDoc,oElementNode,"value",oOption.Value);
					this.WriteAttribute(oDoc,oElementNode,"type",oOption.Type);
				}
				else
				{
					oElementNode = this.WriteNode(oDoc,oSectionNode,oOption.Name);
					this.WriteAttribute(oDoc,oElementNode,"value",oOption.Value);
					this.WriteAttribute(oDoc,oElementNode,"type",oOption.Type);
				}
				
				oDoc.Save(UpdateSettings.SettingsPath + this.XMLFILE);
			}
		}

        /// <summary>
        /// Same as Save(Option) but against an explicit file path.
        /// </summary>
        private void Save(string settingsFilePath, Option oOption)
		{
			XmlDocument oDoc = new XmlDocument();			
			oDoc.XmlResolver = null;
			XmlNode oSectionNode = null;
			XmlNode oElementNode = null;

            lock (this)
            {
                //PrÅfe ob der Schreibschutz gesetzt ist
                if (File.Exists(settingsFilePath))
                    File.SetAttributes(settingsFilePath, FileAttributes.Normal);
                else
                    this.CreateSettingsFile(settingsFilePath, oDoc);

                oDoc.Load(settingsFilePath);

                oSectionNode = oDoc.SelectSingleNode("//application/" + oOption.Section + "");

                if (oSectionNode == null)
                {
                    oSectionNode = oDoc.SelectSingleNode("//application");
                    oSectionNode = this.WriteNode(oDoc, oSectionNode, oOption.Section);
                    oElementNode = this.WriteNode(oDoc, oSectionNode, oOption.Name);
                    this.WriteAttribute(oDoc, oElementNode, "value", oOption.Value);
                    this.WriteAttribute(oDoc, oElementNode, "type", oOption.Type);
                }
                else
                {
                    oElementNode = this.WriteNode(oDoc, oSectionNode, oOption.Name);
                    this.WriteAttribute(oDoc, oElementNode, "value", oOption.Value);
                    this.WriteAttribute(oDoc, oElementNode, "type", oOption.Type);
                }

                oDoc.Save(settingsFilePath);
            }
		}

		private XmlNode WriteNode(XmlDocument doc, XmlNode parent, string name)
		{
			return this.WriteNode(doc,parent,name,null,null);
		}

		private XmlNode WriteNode(XmlDocument doc, XmlNode parent, string name, string value)
		{
			return this.WriteNode(doc, parent, name, value,null);			
		}

		/// <summary>
		/// Returns the first child of parent with the given name, so repeated writes reuse one
		/// element instead of adding duplicates; only a newly created element gets value as its
		/// text before it is appended.
		/// </summary>
		private XmlNode WriteNode(XmlDocument doc, XmlNode parent, string name, string value, string ObjectID)
		{			
			XmlNode oSubNode = null;


			if (parent.HasChildNodes)
			{
				for (int i = 0; i < parent.ChildNodes.Count; i++)
				{
					if (parent.ChildNodes[i].Name.Equals(name))
						{
							oSubNode = parent.ChildNodes[i];
							break;
						}
				}
			}

			
			if (oSubNode == null)
			{
				oSubNode = doc.CreateElement(name);

				if (value != null)
					oSubNode.InnerText = value;

				if (oSubNode != null)
					parent.AppendChild(oSubNode);
			}

            return oSubNode;
		}

		/// <summary>
		/// Creates the attribute when absent, otherwise overwrites its value; returns the element
		/// it was given.
		/// </summary>
		private XmlNode WriteAttribute(XmlDocument doc, XmlNode node, string name, string value)		
		{
			XmlAttribute oAttrib = null;

			
			if (node.Attributes[name] == null)
			{
				oAttrib = doc.CreateAttribute(name);

				if (oAttrib != null)
					oAttrib.Value = value;

				if (node != null)
					node.Attributes.SetNamedItem(oAttrib);
				
			}
			else
			{
				node.Attributes[name].Value = value;
			}

			
			return node;
		}

		/// <summary>
		/// Creates the folder and, only when the file is missing, saves a document holding just an
		/// empty application element; callers then Load the file into the same document, replacing
		/// its content.
		/// </summary>
		private void CreateSettingsFile(XmlDocument oDoc)
		{
			lock(this)
			{
				if (!Directory.Exists(UpdateSettings.SettingsPath))
					Directory.CreateDirectory(UpdateSettings.SettingsPath);
				
				if (!File.Exists(UpdateSettings.SettingsPath + this.XMLFILE))
				{				
					WriteNode(oDoc,oDoc,"application");
					oDoc.Save(UpdateSettings.SettingsPath + this.XMLFILE);
				}
			}
		}

        private void CreateSettingsFile(string settingsFilePath, XmlDocument oDoc)
        {
            string sPath = null;

            lock (this)
            {
                sPath = settingsFilePath.Substring(0, settingsFilePath.LastIndexOf('\\'));

                if (!Directory.Exists(sPath))
                    Directory.CreateDirectory(sPath);

                if (!File.Exists(settingsFilePath))
                {
                    WriteNode(oDoc, oDoc, "application");
                    oDoc.Save(settingsFilePath);
                }
            }
        }

		/// <summary>
		/// Maps the stored short type name to a value; Convert parses numbers and dates with the
		/// current culture. Unknown names, "String" and "Object" all return the raw string.
		/// </summary>
		private object ConvertFromXmlToType(string valueFromXML, string typeFromXML)
		{
			object ConvertedValue = null;
			string sType = typeFromXML;
			

			switch (sType)
			{
				case "Boolean":							
					ConvertedValue = Convert.ToBoolean(valueFromXML);
					break;

				case "Byte":							
					ConvertedValue = Convert.ToByte(valueFromXML);	
					break;

				case "Char":							
					ConvertedValue = Convert.ToChar(valueFromXML);
					break;

				case "DateTime":							
					ConvertedValue = Convert.ToDateTime(valueFromXML);
					break;

				case "Decimal":							
					ConvertedValue = Convert.ToDecimal(valueFromXML);
					break;

				case "Double":							
					ConvertedValue = Convert.ToDouble(valueFromXML);
					break;

				case "Int16":							
					ConvertedValue = Convert.ToInt16(valueFromXML);
					break;

				case "Int32":							
					ConvertedValue = Convert.ToInt32(valueFromXML);
					break;

				case "Int64":							
					ConvertedValue = Convert.ToInt64(valueFromXML);
					break;

				case "Single":							
					ConvertedValue = Convert.ToSingle(valueFromXML);
					break;

				case "UInt16":							
					ConvertedValue = Convert.ToUInt16(valueFromXML);
					break;

				case "UInt32":							
					ConvertedValue = Convert.ToUInt32(valueFromXML);
					break;

				case "UInt64":							
					ConvertedValue = Convert.ToUInt64(valueFromXML);
					break;

				case "Font":
					ConvertedValue = StringToFont(valueFromXML);
					break;

				case "Size":
					ConvertedValue = StringToSize(valueFromXML);
					break;

				case "Point":
					ConvertedValue = StringToPoint(valueFromXML);
					break;

				case "Color":
					// Reads back the ARGB integer written by SetValue; for example -16777216 gives
					// opaque black.
					ConvertedValue = Color.FromArgb(Convert.ToInt32(valueFromXML));
					break;

				case "Object":
					ConvertedValue = valueFromXML;
					break;

				default:
					ConvertedValue = valueFromXML;
					break;

			}

			return ConvertedValue;
		}

		/// <summary>
		/// Six fields separated by '|', for example "Arial|8.25|Bold|Point|0|False"; the size uses
		/// the current culture and combined styles appear as "Bold, Italic".
		/// </summary>
		private string FontToString(System.Drawing.Font f)
		{
			System.Text.StringBuilder sb = new StringBuilder(128);
			sb.Append(f.FontFamily.Name); sb.Append("|");
			sb.Append(f.Size); sb.Append("|");
			sb.Append(f.Style);	sb.Append("|");
			sb.Append(f.Unit); sb.Append("|");
			sb.Append(f.GdiCharSet); sb.Append("|");
			sb.Append(f.GdiVerticalFont);
			return sb.ToString();		
		}

		/// <summary>
		/// Reverses FontToString; Enum.Parse accepts comma-separated style lists. Any failure, such
		/// as fewer than six fields or a bad number, returns null, which GetValue replaces with the
		/// default.
		/// </summary>
		private System.Drawing.Font StringToFont(string s)
		{
			System.Drawing.Font f;

			try 
			{
				char t = '|';
				string[] values = s.Split(new char[] {t});

				f = new System.Drawing.Font(values[0],
					float.Parse(values[1]),
					(System.Drawing.FontStyle) System.Enum.Parse(typeof(System.Drawing.FontStyle), values[2], true),
					(System.Drawing.GraphicsUnit) System.Enum.Parse(typeof(System.Drawing.GraphicsUnit), values[3], true),
					Convert.ToByte(values[4]),
					Convert.ToBoolean(values[5]));
			}
			catch
			{
				f = null;
			}

			return f;
		}

		/// <summary>
		/// Writes "X,Y", for example "3,4".
		/// </summary>
		private string PointToString(System.Drawing.Point sz)
		{

			return Convert.ToString(sz.X) + "," +Convert.ToString(sz.Y);

		}

		/// <summary>
		/// Parses "{X=10,Y=20}": splitting on ',' gives "{X=10" and "Y=20}", the text after '='
		/// gives "10" and "20}", and the '}' is removed. Text without '=' raises an
		/// IndexOutOfRangeException that propagates out of GetValue.
		/// </summary>
		private System.Drawing.Point StringToPoint(string st)
		{
			char t = ',';

			string sWidth = st.Split(new char[] {t})[0].Split(new char[] {'='})[1];
			string sHeight = st.Split(new char[] {t})[1].Split(new char[] {'='})[1].Replace("}","");
			
			return new Point(Convert.ToInt32(sWidth),Convert.ToInt32(sHeight));

		}

		/// <summary>
		/// Writes "Width,Height", for example "300,200".
		/// </summary>
		private string SizeToString(System.Drawing.Size sz)
		{

			return Convert.ToString(sz.Width) + "," +Convert.ToString(sz.Height);

		}

		/// <summary>
		/// Parses "{Width=300, Height=200}" the same way as StringToPoint; the parts after '=' are
		/// "300" and "200}", and int.Parse receives "300" and "200".
		/// </summary>
		private System.Drawing.Size StringToSize(string st)
		{
			char t = ',';
			string sWidth = st.Split(new char[] {t})[0].Split(new char[] {'='})[1];
			string sHeight = st.Split(new char[] {t})[1].Split(new char[] {'='})[1].Replace("}","");

			
			return new Size(int.Parse(sWidth),int.Parse(sHeight));

		}

        #endregion
	}
}
