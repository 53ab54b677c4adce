/*
 * Reads and writes per-application options in an XML file named licenses.config, kept either in a
 * folder named by licensespath.xml beside the executing assembly or in an Evrefen folder under the
 * common application data folder. ReadSettings and SaveSettings both call CreateBasisConfigFile
 * first, then load the file and find the element named after AppName with spaces removed. Option
 * values sit encrypted in a "value" attribute on child elements and are decrypted on read, nested
 * elements included. A static lock shared by all instances guards file creation and saving.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Evrefen.Common;
using Evrefen.Common.GetLicense;
using Evrefen.Lima.Crypto;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.Lima.Data
{
	[LicenseProvider(typeof (EvrefenLicenseProvider))]
	internal class Settings
	{
		#region private Member

		/// <summary>
		/// Looked up only in the folder of the executing assembly, not in the working directory.
		/// </summary>
		private const string ALTERNATEPATHFILE = "licensespath.xml";
		/// <summary>
		/// Static, so every Settings instance in the process serializes file creation and saving on
		/// the same object.
		/// </summary>
		private static readonly object _saveLockObject = new object();
		private EvrefenLicense _license;
		private string _alluserdatapath;

		#endregion

		#region internal Properties

		internal string ConfigUserDataPath
		{
			get
			{
				try
				{
					// Runs on every get, so licensespath.xml is read again each time the path is
					// used, and the cached field is overwritten every time.
					_alluserdatapath = IsAlternateLicensePath();
					if (string.IsNullOrEmpty(_alluserdatapath))
					{
						_alluserdatapath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
						// Only the last character is checked for a backslash. "C:\ProgramData"
						// becomes "C:\ProgramData\Evrefen\".
						_alluserdatapath = string.Format(_alluserdatapath.LastIndexOf("\\", _alluserdatapath.Length - 1, 1) == -1
							? "{0}\\{1}\\"
							: "{0}{1}\\",
							_alluserdatapath,
							"Evrefen");
						if (!Directory.Exists(_alluserdatapath))
						{
							Directory.CreateDirectory(_alluserdatapath);
						}
					}
				}
				catch (Exception ex)
				{
					Trace.WriteLine(null, TraceLevel.Error, ex, "Get ConfigUserDataPath");
				}

				// On an exception this returns whatever was assigned last before the failure,
				// which can be null or the folder path without the Evrefen suffix.
				return _alluserdatapath;
			}
		}

		internal string ConfigUserFile
		{
			get
			{
				return "licenses.config";
			}
		}

		/// <summary>
		/// Used with spaces removed as an XML element name, so "My App" maps to the element
		/// "MyApp".
		/// </summary>
		private string AppName
		{
			get;
			set;
		}

		/// <summary>
		/// Set only by IsAlternateLicensePath and never reset to false here.
		/// </summary>
		internal bool UseAlternateLicensePath
		{
			get;
			private set;
		}

		#endregion

		#region constructor

		internal Settings(string appName)
		{
			// LicenseManager.Validate throws LicenseException when the provider grants no license,
			// so construction fails without one.
			_license = (EvrefenLicense) LicenseManager.Validate(GetType(), this);
			AppName = appName;
		}

		~Settings()
		{
			Dispose();
		}

		#endregion

		#region internal Methoden

		/// <summary>
		/// Nulls the license after disposing it, so a second call, such as the one from the
		/// finalizer, does nothing.
		/// </summary>
		internal void Dispose()
		{
			if (_license != null)
			{
				_license.Dispose();
				_license = null;
			}
		}

		internal OptionCollection ReadSettings()
		{
			XmlDocument doc = new XmlDocument();
			OptionCollection options = null;
			try
			{
				Trace.WriteLine(null, TraceLevel.Info, "ReadSettings ->");
				// Guarantees the file exists before Load; the skeleton it may put into doc is
				// replaced by Load.
				CreateBasisConfigFile(doc);
				doc.Load(ConfigUserDataPath + ConfigUserFile);
				Trace.WriteLine(null, TraceLevel.Info, string.Format("Die Datei {0} wurde gefunden und geladen", ConfigUserFile));
				XmlNode node = doc.SelectSingleNode("//licenses/" + AppName.Replace(" ", string.Empty)) ;
				if (node == null)
				{
					XmlNode parent = doc.SelectSingleNode("//licenses");
					// The new element exists only in memory and is not saved, so the result is an
					// empty collection.
					node = WriteNode(doc, parent, AppName.Replace(" ", string.Empty));
				}
				if (node != null)
				{
					options = new OptionCollection();
					foreach (XmlNode sub in node)
					{
						if (sub != null && sub.Attributes != null)
						{
							// Only elements with attributes become options; if one lacks "value",
							// the exception is caught below and the partly filled collection is
							// returned.
							if (sub.Attributes.Count > 0)
							{
								Option option = new Option
								                	{
								                		Name = sub.Name,
														Value = CryptoUserData.DecryptTripleDES(sub.Attributes["value"].Value)
								                	};
								options.Add(option);
							}
							if (sub.HasChildNodes)
							{
								// Nested options are flattened into the same collection under
								// their own element names, so the parent path is not kept.
								GetSubNodes(options, sub);
							}
						}
					}
				}
			}
			catch (XmlException ex)
			{
				Trace.WriteLine(null, TraceLevel.Error, ex, "ReadSettings");
				// A malformed file is deleted and the method calls itself, so
				// CreateBasisConfigFile writes a fresh skeleton and an empty collection comes
				// back.
				File.Delete(ConfigUserDataPath + ConfigUserFile);
				options = ReadSettings();
			}
			catch (Exception ex)
			{
				Trace.WriteLine(null, TraceLevel.Error, ex, "ReadSettings");
			}
			Trace.WriteLine(null, TraceLevel.Info, "ReadSettings <-");
			return options;
		}

		private static void GetSubNodes(OptionCollection options, XmlNode oNodes)
		{
			try
			{
				foreach (XmlNode sub in oNodes)
				{
					if (sub != null && sub.Attributes != null)
					{
						if (sub.Attributes.Count > 0)
						{
							Option option = new Option
							                	{
							                		Name = sub.Name,
													Value = CryptoUserData.DecryptTripleDES(sub.Attributes["value"].Value)
							                	};
							options.Add(option);
						}
						if (sub.HasChildNodes)
						{
							GetSubNodes(options, sub);
						}
					}
				}
			}
			catch (XmlException ex)
			{
				Trace.WriteLine(null, TraceLevel.Error, ex, "GetSubNodes");
			}
		}

		internal void SaveSettings(OptionCollection options)
		{
			XmlDocument doc = new XmlDocument();
			try
			{
				lock (_saveLockObject)
				{
					Trace.WriteLine(null, TraceLevel.Info, "SaveSettings ->");
					if (File.Exists(ConfigUserDataPath + ConfigUserFile))
					{
						try
						{
							// Clears attributes such as read-only so the later Save can overwrite
							// the file.
							File.SetAttributes(ConfigUserDataPath + ConfigUserFile, FileAttributes.Normal);
						}
						catch (ArgumentException ex)
						{
							Trace.WriteLine(null, TraceLevel.Error, ex, "SaveSettings");
						}
					}
					CreateBasisConfigFile(doc);
					doc.Load(ConfigUserDataPath + ConfigUserFile);
					Trace.WriteLine(null, TraceLevel.Info, string.Format("Die Datei {0} wurde gefunden und geladen", ConfigUserFile));
					XmlNode node = doc.SelectSingleNode("//licenses/" + AppName.Replace(" ", string.Empty));
					if (node == null)
					{
						XmlNode parent = WriteNode(doc, doc, "licenses");
						node = WriteNode(doc, parent, AppName.Replace(" ", string.Empty));
					}
					foreach (Option option in options)
					{
						// WriteNode reuses an existing child with the same name, so saved options
						// are updated in place and options absent from the collection stay in the
						// file.
						XmlNode subNode = WriteNode(doc, node, option.Name);
						WriteAttribute(doc, subNode, "value", CryptoUserData.EncryptTripleDES(option.Value));
					}
					SaveKeyCopy(options["registercode"]);
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(null, TraceLevel.Error, ex, "SaveSettings");
			}
			finally
			{
				// Runs even when an earlier step threw, so whatever doc holds at that point is
				// written to disk.
				lock (_saveLockObject)
				{
					try
					{
						doc.Save(ConfigUserDataPath + ConfigUserFile);
					}
					catch (XmlException ex)
					{
						Trace.WriteLine(null, TraceLevel.Error, ex, "SaveSettings");
					}
				}
			}
			Trace.WriteLine(null, TraceLevel.Info, "SaveSettings <-");
		}

		/// <summary>
		/// Without objectID the loop does not break, so the last child with a matching name is
		/// returned; with two &lt;a&gt; children, the second one comes back. With objectID, the
		/// first child whose "id" attribute matches wins. The value is applied only to a newly
		/// created element.
		/// </summary>
		private static XmlNode WriteNode(XmlDocument doc, XmlNode parent, string name, string value = null, string objectID = null)
		{
			XmlNode subNode = null;

			if (parent.HasChildNodes)
			{
				for (int i = 0; i < parent.ChildNodes.Count; i++)
				{
					if (parent.ChildNodes[i].Name == name)
					{
						subNode = parent.ChildNodes[i];
						if(objectID != null && subNode != null && subNode.Attributes != null)
						{
							if (subNode.Attributes["id"].Value == objectID)
							{
								break;
							}
							subNode = null;
						}
					}
				}
			}
			if (subNode == null)
			{
				subNode = doc.CreateElement(name);
				if (value != null)
					subNode.InnerText = value;
				parent.AppendChild(subNode);
			}
			return subNode;
		}

		/// <summary>
		/// Adds the attribute or overwrites its value; a node without an attribute collection, such
		/// as the document itself, is skipped.
		/// </summary>
		private static void WriteAttribute(XmlDocument doc, XmlNode node, string name, string value)
		{
			if (node == null || node.Attributes == null)
				return;

			if (node.Attributes[name] == null)
			{
				XmlAttribute lastName = doc.CreateAttribute(name);
				lastName.Value = value;
				node.Attributes.SetNamedItem(lastName);
			}
			else
			{
				node.Attributes[name].Value = value;
			}
		}

		private void CreateBasisConfigFile(XmlDocument doc)
		{
			try
			{
				Trace.WriteLine(null, TraceLevel.Info, "CreateBasisConfigFile ->");
				lock (_saveLockObject)
				{
					if (!Directory.Exists(ConfigUserDataPath))
					{
						Directory.CreateDirectory(ConfigUserDataPath);
						Trace.WriteLine(null, TraceLevel.Verbose, "Der Ordner wurde angelegt");
					}
					// Only a missing file gets the skeleton <licenses><AppName/></licenses>; an
					// existing file is left untouched.
					if (!File.Exists(ConfigUserDataPath + ConfigUserFile))
					{
						XmlNode parent = WriteNode(doc, doc, "licenses");
						WriteNode(doc, parent, AppName.Replace(" ", string.Empty));
						doc.Save(ConfigUserDataPath + ConfigUserFile);
					}
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(null, TraceLevel.Error, ex, "CreateBasisConfigFile");
			}
			Trace.WriteLine(null, TraceLevel.Info, "CreateBasisConfigFile <-");
		}

		private static void SaveKeyCopy(string licenseKey)
		{
			try
			{
				// Failures are only traced, so saving the options still completes.
				LicenseChecker.CreateCopy(licenseKey);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(null, TraceLevel.Error, ex, "SaveKeyCopy");
			}
		}

		/// <summary>
		/// Returns the configured folder with a trailing backslash only when licensespath.xml
		/// exists, contains config/licensespath, and that folder exists; every other case,
		/// including any exception, yields null.
		/// </summary>
		private string IsAlternateLicensePath()
		{
			try
			{
				string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
				if (path != null && !path.EndsWith("\\"))
					path = path + "\\";

				if (File.Exists(path + ALTERNATEPATHFILE))
				{
					XmlDocument doc = new XmlDocument();
					doc.Load(path + ALTERNATEPATHFILE);
					XmlNode node = doc.SelectSingleNode("//config/licensespath");
					if (node == null)
						return null;
					var nextPath = node.InnerText;
					if (!nextPath.EndsWith("\\"))
						nextPath = nextPath + "\\";
					if (Directory.Exists(nextPath))
					{
						UseAlternateLicensePath = true;
						return nextPath;
					}
					return null;
				}
				return null;

			}
			catch{}
			return null;
		}

		#endregion
	}
}
