using System;
using System.Text;
using System.IO;
using System.Security.Permissions;
using System.Xml;
using System.Reflection;

namespace Evrefen.Common.Logging
{
	/// <summary>
	/// This class is used to configure the logging procedure.
	/// </summary>
	public class LogConfig
	{
		private string _settingsfile = null;
		private string _logpath = null;
		private string _logfilename = null;
		private Level _level;
		private Encoding _encodtype;
		private string _layout;
		private IExceptionChecker _checker;
		private const string PROTOKOLLFILE = "protokoll.txt";
		private const string PROTOKOLLCONFIG = "protokoll.xml";

		public string LogSettingsFilePath
		{
			// Concatenated without a separator, so LogSettingsFile must be a bare file name;
			// LogPath already ends in a backslash.
			get{return this.LogPath + this.LogSettingsFile;}
		}
		/// <summary>
		/// sets or gets the path of the logging files.
		/// </summary>
		public string LogPath
		{
			get
			{
				// An unset path falls back to the user's documents folder. ReadConfig notes the
				// raw field before it reads this getter, so an explicit logpath entry in the file
				// applies while no path has been set or read before ReadConfig runs.
				if (this._logpath == null)
				{
					this._logpath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				}
				// The trailing backslash is appended to the stored field, so "C:\logs" becomes
				// "C:\logs\" and later reads return the same value.
				if(!this._logpath.EndsWith(@"\"))
				{
					this._logpath += @"\";
				}
				return this._logpath;
			}
			set
			{
				this._logpath = value;
			}
		}
		/// <summary>
		/// sets or gets the filename of the output file
		/// </summary>
		public string LogFile
		{
			get
			{
				// A null or empty name is replaced by protokoll.txt and stored, so the field is
				// never empty after this getter runs.
				if(this._logfilename == null || this._logfilename.Equals(String.Empty))
				{
					this._logfilename = PROTOKOLLFILE;
				}
				return this._logfilename;
			}
			set{this._logfilename = value;}
		}
		/// <summary>
		/// gets the path and the filename of the logging file
		/// </summary>
		public string LogFilePath
		{
			// This reads the raw field, not LogFile, so it yields only the folder if neither
			// LogFile nor ReadConfig has set a name yet.
			get{return this.LogPath + this._logfilename;}
		}
		/// <summary>
		/// sets or gets the name of the configuration file
		/// </summary>
		public string LogSettingsFile
		{
			get
			{
				if(this._settingsfile == null)
				{
					this._settingsfile = PROTOKOLLCONFIG;
				}
				return this._settingsfile;
			}
			set{this._settingsfile = value;}
		}
		/// <summary>
		/// gets the logging level of the output file.
		/// </summary>
		public Level LogLevel
		{
			get{return this._level;}
		}
		/// <summary>
		/// gets the type of encoding
		/// </summary>
		public Encoding FileEncoding
		{
			get{return this._encodtype;}
			set{this._encodtype = value;}
		}
		/// <summary>
		/// gets or sets the output layout of the logging procedure.
		/// </summary>
		public string OutLayout
		{
			get{return this._layout;}
			set{this._layout = value;}
		}
		/// <summary>
		/// gets or sets the exception checker class to find out if an exection should be displayed to the user.
		/// </summary>
		public IExceptionChecker ExceptionChecker
		{
			get{return this._checker;}
			set{this._checker = value;}
		}
		/// <summary>
		/// initializes the class.
		/// </summary>
		public LogConfig()
		{
		}
		/// <summary>
		/// Loads the settings file and sets level, encoding and layout on every call. File name and
		/// path are taken from the file only when they are still null, so values set by the caller
		/// win.
		/// </summary>
		internal void ReadConfig()
		{
			XmlDocument doc = null;
			XmlNode node = null;
			bool pathunset = this._logpath == null;
					
			try
			{
				doc = new XmlDocument();
				// No resolver, so external entities and DTDs in the settings file are never
				// fetched.
				doc.XmlResolver = null;
				lock(doc)
				{
					// The default file is written first, so the Load below always has a file to
					// read when the resource exists.
					if (!File.Exists(this.LogSettingsFilePath))
					{
						this.CreateLoggingFile();
					}
					doc.Load(LogSettingsFilePath);
					if (doc != null)
					{					
						node = doc.SelectSingleNode("//configuration/level");
						if (node != null)
						{
							// The match ignores case; "Debug" and "DEBUG" both select Level.DEBUG.
							// A level node without a value attribute throws here.
							if(node.Attributes["value"].Value.Equals("debug", StringComparison.InvariantCultureIgnoreCase))
							{
						
								this._level = Level.DEBUG;
							}
							else if(node.Attributes["value"].Value.Equals("info", StringComparison.InvariantCultureIgnoreCase))
							{
						
								this._level = Level.INFO;
							}
							else if(node.Attributes["value"].Value.Equals("warn", StringComparison.InvariantCultureIgnoreCase))
							{
						
								this._level = Level.WARN;
							}
							else if(node.Attributes["value"].Value.Equals("error", StringComparison.InvariantCultureIgnoreCase))
							{
						
								this._level = Level.ERROR;
							}
							else if(node.Attributes["value"].Value.Equals("fatal", StringComparison.InvariantCultureIgnoreCase))
							{
						
								this._level = Level.FATAL;
							}
							else
							{
								// Unknown values and a missing node both fall back to WARN.
								this._level = Level.WARN;
							}
						}
						else
						{
							this._level = Level.WARN;
						}
				
						node = doc.SelectSingleNode("//configuration/encoding");
						if (node != null)
						{
							if(node.Attributes["value"].Value.Equals("utf7", StringComparison.InvariantCultureIgnoreCase))
							{
						
								this._encodtype = Encoding.UTF7;
							}
							else if(node.Attributes["value"].Value.Equals("utf8", StringComparison.InvariantCultureIgnoreCase))
							{
								this._encodtype = Encoding.UTF8;
							}
							else if(node.Attributes["value"].Value.Equals("ascii", StringComparison.InvariantCultureIgnoreCase))
							{
								this._encodtype = Encoding.ASCII;
							}
							else if(node.Attributes["value"].Value.Equals("unicode", StringComparison.InvariantCultureIgnoreCase))
							{
								this._encodtype = Encoding.Unicode;
							}
							else
							{
								// Unknown or missing encodings fall back to UTF8.
								this._encodtype = Encoding.UTF8;
							}
						}
						else
						{
							this._encodtype = Encoding.UTF8;
						}

						node = doc.SelectSingleNode("//configuration/layout");
						if (node != null)
						
							this._layout = node.Attributes["value"].Value.ToLower();
						
						else
							this._layout = "%d [%t] %-5p %c [%x] - %m%n";

						// The logfile value is lowercased as well.
						if(this._logfilename == null)
						{
							node = doc.SelectSingleNode("//configuration/logfile");
							if (node != null)
							
								this._logfilename = node.Attributes["value"].Value.ToLower();
							
							else
								this._logfilename = PROTOKOLLFILE;
						}

						if(pathunset)
						{
							node = doc.SelectSingleNode("//configuration/logpath");
							if (node != null)
							
							this._logpath = node.Attributes["value"].Value.ToLower();
						
							else
								this._logpath = new Computerinfo().GetTempPath();							
						}
					}
					node = null;
				}
			}
			catch(Exception exc)
			{
				// Only the message and the inner exception are kept, so the original exception
				// type and stack trace are lost to the caller.
				throw new Exception(exc.Message, exc.InnerException);
			}
		}
		/// <summary>
		/// sets the logging level.
		/// </summary>
		/// <param name="level">one of the values of the logger.Level enum</param>
		public void SetLogLevel(Level level)
		{
			XmlDocument doc = null;
			XmlNode node = null;
					
			try
			{
				doc = new XmlDocument();
				doc.XmlResolver = null;
				lock(doc)
				{
					if (!File.Exists(this.LogSettingsFilePath))
					{
						this.CreateLoggingFile();
					}
					// Clears attributes such as read-only, so the Save below can overwrite the
					// file.
					File.SetAttributes(LogSettingsFilePath, FileAttributes.Normal);
					doc.Load(this.LogSettingsFilePath);
					if (doc != null)
					{					
						node = doc.SelectSingleNode("//configuration/level");
						if (node != null)
						{
							// The value is written as the enum name, e.g. "ERROR"; ReadConfig
							// compares ignoring case, so it reads back.
							this.WriteAttribute(doc, node, "value", level.ToString());
						}
						// The in-memory level changes even when the file has no level node, so the
						// file and this instance can then disagree.
						this._level = level;
					}
					doc.Save(this.LogSettingsFilePath);
					node = null;
				}
			}
			catch(Exception exc)
			{
				throw new Exception(exc.Message, exc.InnerException);
			}
		}
		/// <summary>
		/// Copies the embedded protokoll.xml resource line by line into the settings file. If the
		/// resource is missing, nothing is written.
		/// </summary>
		private void CreateLoggingFile()
		{	
			Assembly assm = null;
			Stream stream = null;
			StreamWriter writer = null;
			StreamReader reader = null;
			try
			{
				if (!File.Exists(this.LogSettingsFilePath))
				{
					assm = Assembly.GetExecutingAssembly();
					// The resource name must match the default namespace and folder of the
					// embedded file.
					stream = assm.GetManifestResourceStream("Evrefen.Common.Resources.protokoll.xml");
					if(stream != null)
					{
						if(!Directory.Exists(this.LogPath))
						{
							Directory.CreateDirectory(this.LogPath);
						}
						lock(this)
						{
							// AppendText adds to an existing file. The File.Exists check above is
							// what keeps the defaults from being written twice.
							writer = File.AppendText(this.LogSettingsFilePath);
							reader = new StreamReader(stream);
							while(reader.Peek() != -1)
							{
								writer.WriteLine(reader.ReadLine());
							}
							reader.Close();
							reader = null;
							writer.Close();
							writer = null;
						}
					}
				}
			}
			catch(Exception exc)
			{
				throw new FileLoadException(exc.Message, LogSettingsFilePath, exc.InnerException);
			}
			finally
			{
				if (stream != null) 
				{
					stream.Close();
					stream = null;
				}
				if (reader !=null)
				{
					reader.Close();
					reader = null;
				}
				if (writer != null)
				{
					writer.Close();
					writer = null;
				}
			}
		}
		/// <summary>
		/// Adds the attribute when it is missing, otherwise overwrites its value. Returns the same
		/// node.
		/// </summary>
		private XmlNode WriteAttribute(XmlDocument doc, XmlNode node, string name, string value) 
		{
			XmlAttribute att=null;
			if(node.Attributes[name]==null) 
			{
				att = doc.CreateAttribute(name);
				if(att!=null)
					att.Value = value;
				if(node!=null)
					node.Attributes.SetNamedItem(att);
			}
			else 
			{
				node.Attributes[name].Value = value;
			}
			return node;
		}
	}
}
