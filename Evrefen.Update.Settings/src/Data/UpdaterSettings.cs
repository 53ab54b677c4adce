/*
 * Reads and writes the updater's settings in an XML file kept in a fixed subfolder of the local
 * application data folder. ReadSettings first makes sure a base file exists, then loads it and
 * flattens every element that has a value attribute into an OptionCollection. SaveSettings writes
 * each Option back as a child of application/settings. SaveLogSetting changes the root level in a
 * separate logging file in the same folder. The constructor validates a license, which Dispose or
 * the finalizer releases.
 */
using System;
using System.IO;
using System.Xml;
using System.ComponentModel;
using Evrefen.Update.Settings;
using Evrefen.Common.GetLicense;
using Evrefen.Common.Logging;
namespace Evrefen.Update.Data
{
	[Serializable()]
	[LicenseProvider(typeof(EvrefenLicenseProvider))]
	public class UpdaterSettings
	{
		private EvrefenLicense _license;
		private Log _logger = null;
        
		/// <summary>
		/// Ends in a backslash, so ConfigPath also ends in one and file names can be appended
		/// directly.
		/// </summary>
		private string FIRMENNAME = @"Evrefen\Updater\";
		private string XMLFILE = "update.config";
		private string _configdatapath;

		/// <summary>
		/// Recomputed on every read; the subfolder is created if missing. On an error the field
		/// keeps whatever it last held, so the returned path may be partial or an earlier value.
		/// </summary>
		public string ConfigPath
		{
			get
			{
				try
				{
					_configdatapath  = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
				
					// Searches only the last character, so -1 means the folder path does not end
					// in a backslash.
					if (_configdatapath.LastIndexOf(@"\",_configdatapath.Length - 1 ,1) == -1)
					{
						_configdatapath  = _configdatapath + @"\" +  FIRMENNAME ;
					}
					else
					{
						_configdatapath += FIRMENNAME;
					}
				
					if ( ! Directory.Exists(_configdatapath))
					{
						Directory.CreateDirectory(_configdatapath);
					}
				}
				catch(Exception ex)
				{
					_logger.Error("Get MainDataPath",ex);
				}
				return _configdatapath;
			}
		}
		public string ConfigFile
		{
			get
			{
				return XMLFILE;
			}
		}

		public UpdaterSettings()
		{
			_license  = (EvrefenLicense)LicenseManager.Validate(GetType(), this);
		    _logger  = LogManager.GetLogger(typeof(UpdaterSettings));
		}
		~UpdaterSettings()
		{
			this.Dispose();
		}
   
		public  void Dispose()
		{
			if (_license != null)
			{
				_license.Dispose();
				_license = null;
			}
		}

		/// <summary>
		/// Returns null when the file has no application element or when a non-XML error occurs.
		/// </summary>
		public OptionCollection ReadSettings()
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;

			XmlNode node = null;
			OptionCollection properties = null;
			Option o = null;
			
			try
			{
				_logger.Info("ReadSettings: beginnt");
				// Writes a base file only if none exists; Load then replaces whatever this put
				// into xmlDoc with the file's content.
				CreateBasisConfigFile(xmlDoc);

				// Lade das dokument
				xmlDoc.Load(ConfigPath + ConfigFile);
				_logger.Debug("Die Datei " + ConfigFile + " wurde gefunden und geladen");
			
				// Gibt es einen Eintrag application
				node = xmlDoc.SelectSingleNode("//application");
			
				if (node != null)
				{
					properties = new OptionCollection();
					
					// ja es gibt, dann bearbeite alle Knoten darunter
					foreach(XmlNode childNode in node)
					{
						// Die bearbeitung beginnt hier mit den losen anwendungseinstelungen darunter
						if (childNode.Attributes != null && childNode.Attributes["value"] != null)
						{	
							// die lesen eine Option
							o = new Option();
							// The option takes the element's name. Because Add replaces equal
							// names ignoring case, a later element overrides an earlier one at any
							// depth. For <application><settings><Mode
							// value="a"/></settings></application> only Mode=a results.
							o.Name = childNode.Name;
							o.Value = childNode.Attributes["value"].Value;
							
							// und hinzufügen
							properties.Add(o);
						}
					
						if (childNode.HasChildNodes)
						{
							// hier gibt es welche, daher wird dort weiter gemacht
							GetSubNodes(ref properties,childNode);
						}
					}
				}
				else
				{
					_logger.Debug("Keine XML Daten in der Datei gefunden.");
				}
			}
			catch(System.Xml.XmlException ex)
			{
				_logger.Info("ReadSettings: ",ex);
				// A file that is not valid XML is deleted and the method calls itself;
				// CreateBasisConfigFile then writes a fresh base file, which yields an empty
				// collection.
				File.Delete(ConfigPath + ConfigFile);
				properties = ReadSettings();
			}
			catch(Exception ex)
			{
				_logger.Error("ReadSettings: ",ex);
			}
			_logger.Info("ReadSettings fertig");
			return properties;
		}
		
		/// <summary>
		/// Walks the subtree depth first with the same rule as ReadSettings and adds into the one
		/// collection passed in; only XmlException is caught here.
		/// </summary>
		private void GetSubNodes(ref OptionCollection oOptionCollection,XmlNode oNodes)
		{
			Option o = null;

			try
			{
				foreach(XmlNode childNode in oNodes)
				{
					// Die bearbeitung beginnt hier mit den losen anwendungseinstelungen darunter
				
					if (childNode.Attributes != null && childNode.Attributes["value"] != null)
					{
						
						// die lesen eine Option
						o = new Option();
						o.Name = childNode.Name;
						o.Value = childNode.Attributes["value"].Value;
						
						// und hinzufügen
						oOptionCollection.Add(o);
					}
					
					if (childNode.HasChildNodes)
					{
						// hier gibt es welche, daher wird dort weiter gemacht
						GetSubNodes(ref oOptionCollection, childNode);
					}
				}
			}
			catch(XmlException ex)
			{
				_logger.Info("ReadSettings: ",ex);
			}
		}

		/// <summary>
		/// Only adds or updates elements, so entries already in the file for options not in the
		/// collection stay there.
		/// </summary>
		public void SaveSettings(OptionCollection oOptionCollection)
		{
            XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			XmlNode node = null;
            XmlNode child = null;
			bool loaded = false;

	
			try
			{
				lock(this)
				{
					_logger.Info("SaveSettings: beginnt");
					if (System.IO.File.Exists(ConfigPath + ConfigFile))
					{
						// Clears attributes such as read-only so that the later Save can overwrite
						// the file.
						System.IO.File.SetAttributes(ConfigPath + ConfigFile, FileAttributes.Normal);
					}
					CreateBasisConfigFile(xmlDoc);

					// Lade das dokument
					xmlDoc.Load(ConfigPath + ConfigFile);
					loaded = true;
					_logger.Debug("Die Datei " + ConfigFile + " wurde gefunden und geladen");
	
					// Gibt es einen Eintrag application settings
					node = xmlDoc.SelectSingleNode("//application/settings");
			

					if (node == null)
					{
						// nein, Datei ist neu erstellt
						// node muss neu erstellt werden
						node = WriteNode(xmlDoc,xmlDoc, "settings");

						// jetzt kann die Datei neu gefüllt werden, daher schleife drüber
						foreach (Option o in oOptionCollection)
						{
							child = WriteNode(xmlDoc,node, o.Name);
							WriteAttribute(xmlDoc,child,"value",o.Value);
						}
					}
					else
					{
						// ja, Datei schon vorhanden, daher neue Werte einfach schreiben
	
						// Alles durchschleifen und Werte schreiben oder neue prüfen
						foreach (Option o in oOptionCollection)
						{
							// WriteNode reuses a child with the exact, case-sensitive name or
							// appends a new one, and WriteAttribute sets its value attribute.
							child = WriteNode(xmlDoc,node, o.Name);
							WriteAttribute(xmlDoc,child,"value",o.Value);
						}
					}
				}
			}
			catch(System.Xml.XmlException ex)
			{
				_logger.Info("SaveSettings: ",ex);
			}
			catch(Exception ex)
			{
				_logger.Error("SaveSettings: ",ex);
			}
			finally
			{
                lock (this)
				{
					// This runs in finally, so once the file has loaded the document is written
					// even when a later step threw.
					if (loaded)
					{
						xmlDoc.Save(ConfigPath + ConfigFile);
					}
				}
			}
			_logger.Info("SaveSettings fertig");
		}

		private XmlNode WriteNode(XmlDocument doc,XmlNode parent,string name)
		{
			return WriteNode(doc, parent, name, null, null);
		}

		private XmlNode WriteNode(XmlDocument doc,XmlNode parent,string name,string value)
		{
			return WriteNode(doc, parent, name, value, null);
		}

		/// <summary>
		/// Without ObjectID the last child named name wins, because the loop does not stop; with
		/// ObjectID the first whose id attribute equals it wins. If nothing matches, a new element
		/// is created, given value as text when value is not null, and appended.
		/// </summary>
		private XmlNode WriteNode(XmlDocument doc,XmlNode parent,string name,string value,string ObjectID)
		{
			XmlNode  _node = null;

			if (parent.HasChildNodes)
			{
				for (int i = 0; i < parent.ChildNodes.Count; i++)
				{
					if (parent.ChildNodes[i].Name == name)
					{
						_node = parent.ChildNodes[i];

						if (ObjectID != null)
						{
							if (_node.Attributes["id"].Value == ObjectID)
							{
								break;
							}
							else
							{
								_node = null;
							}
						}
					}
				}
			}
			
			if (_node == null)
			{
				_node = doc.CreateElement(name);

				if (value != null)
				{
					_node.InnerText = value;
				}

				if (_node != null)
				{
					parent.AppendChild(_node);				
				}
			}

			return _node;
		}		
						
		/// <summary>
		/// Creates the attribute if it is absent, otherwise overwrites its value; returns the node
		/// that was passed in.
		/// </summary>
		private XmlNode WriteAttribute(XmlDocument doc,XmlNode node,string name,string value)
		{
			XmlAttribute _att =null;
			
			if (node.Attributes[name] == null)
			{
				_att = doc.CreateAttribute(name); 
				
				if (_att != null)
				{
					_att.Value = value;
				}

				if (node != null)
				{
					node.Attributes.SetNamedItem(_att);
				}
			}
			else
			{
				node.Attributes[name].Value = value ;
			}

			return node;
		}
		/// <summary>
		/// Writes &lt;application&gt;&lt;settings/&gt;&lt;/application&gt; only when no file
		/// exists. Errors are logged and swallowed, so a failure here shows up when the caller's
		/// Load cannot open the file.
		/// </summary>
		private void	CreateBasisConfigFile(XmlDocument oDoc)
		{
			 XmlNode oNode = null;
			
			try
			{
				_logger.Info("CreateBasisConfigFile beginnt");
				lock(this)
				{
					if ( ! Directory.Exists(ConfigPath))
					{
						Directory.CreateDirectory(ConfigPath);
						_logger.Debug("Der Ordner wurde angelegt");
					}
					
					if (! System.IO.File.Exists(ConfigPath + ConfigFile))
					{
						// jetzt wird sie erstellt
						oNode = WriteNode(oDoc,oDoc,"application");
						oNode = WriteNode(oDoc,oNode,"settings");

						oDoc.Save(ConfigPath + ConfigFile);
					}
				}
			}
			catch (XmlException ex)
			{
				_logger.Info("CreateBasisConfigFile: ",ex);
            }
			catch (Exception ex)
			{
				_logger.Warn("CreateBasisConfigFile: ",ex);
			}
			_logger.Debug("CreateBasisConfigFile fertig");
		}

		/// <summary>
		/// Sets the value attribute of the first configuration/log4net/root/level element to the
		/// level's ToString text. No base file is created here, so a missing file fails in Load and
		/// nothing is saved. If that element is absent, the file is saved without changes.
		/// </summary>
		public void SaveLogSetting(Level Value,string LogConfigFile)
		{
            XmlDocument xmlDoc = new XmlDocument();
			bool loaded = false;
			xmlDoc.XmlResolver = null;
			XmlNode node = null;

			try
			{
				lock(this)
				{
					_logger.Info("SaveLogSetting: beginnt");
					if (System.IO.File.Exists(ConfigPath + LogConfigFile))
					{
						System.IO.File.SetAttributes(ConfigPath + LogConfigFile, FileAttributes.Normal);
					}

					// Lade das dokument
					xmlDoc.Load(ConfigPath + LogConfigFile);
					loaded = true;
					_logger.Debug("Die Datei " + LogConfigFile + " wurde gefunden und geladen");
	
                    if (xmlDoc != null)
					{
						node = xmlDoc.SelectSingleNode("//configuration/log4net/root/level");

						if (node != null)
						{
							WriteAttribute(xmlDoc,node,"value",Value.ToString());
						}
					}
				}
			}
			catch(System.Xml.XmlException ex)
			{
				_logger.Info("SaveLogSetting: ",ex);
			}
			catch(Exception ex)
			{
				_logger.Error("SaveLogSetting: ",ex);
			}
			finally
			{
                lock (this)
				{
					if (loaded)
					{
						xmlDoc.Save(ConfigPath + LogConfigFile);
					}
				}
			}
			_logger.Info("SaveLogSetting: fertig");

		}

	}
}
