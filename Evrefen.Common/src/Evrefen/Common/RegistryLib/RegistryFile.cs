using System;
using System.Text;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;

using Evrefen.Common.GetLicense;

namespace Evrefen.Common.RegistryLib
{
    /// <summary>
    /// Die Klasse <see cref="RegistryFile"/> erstellt Sicherungsdateien von Registryschlüsseln bzw. ganzen Registryzweigen.
    /// </summary>
    [LicenseProvider(typeof(EvrefenLicenseProvider))]
    public class RegistryFile : IDisposable
    {
        #region private-Felder
        /// <summary>
        /// Validated in the public constructors and handed to helpers created later; released in
        /// Dispose.
        /// </summary>
        private EvrefenLicense _license;
		private RegistryFunctions _regfunc;
		private Windows _os;
		private string _backuppath = null;
		private string _filename = null;
		private bool _disposed = false;
		private RegKey _regkey = null;
		private IList<RegKey> _regkeyList;
		private bool _overridefile;
        #endregion
        #region private Properties
        /// <summary>
        /// Created on first use with the license of this instance.
        /// </summary>
        private RegistryFunctions RegFunction
        {
			get 
			{
				if (_regfunc == null) 
				{
					_regfunc = new RegistryFunctions(_license);
				}
				return _regfunc;
			}
        }
        private Windows OS
        {
			get 
			{
				if (_os == null)
					_os = new Windows();
				return _os;
			}
        }
        #endregion
        #region internal Properties
        /// <summary>
        /// Der Pfad, unter dem das *.reg-File gespeichert wird.
        /// </summary>
        internal string BackupPath
        {
            // Null falls back to the temporary folder. The folder is created on every read if it
            // is missing, so reading this property can throw for a path that cannot be created.
            get 
            {
                if (_backuppath != null) 
                {
                    // Appends a backslash when the path does not end with one.
                    if (!_backuppath.EndsWith("\\"))
						_backuppath += "\\";
                }
				else
					_backuppath = System.IO.Path.GetTempPath() + "\\";
				if (!Directory.Exists(_backuppath))
					Directory.CreateDirectory(_backuppath);
				return _backuppath;
            }
            set{ _backuppath = value;}
        }
        /// <summary>
        /// Der Dateiname des *.reg-Files.
        /// Ist kein Dateiname gesetzt, wird ein Name aus Datum und Uhrzeit erstellt.
        /// </summary>
        internal string FileName
        {
            // The generated name is cached in _filename, so later reads return the same name until
            // it is set again. Example: month 3, day 5, time 9:07:03 gives
            // Backup_YYYY0305_090703.reg.
            get 
            {
                StringBuilder filename = null;
				if (_filename == null) 
				{
					filename = new StringBuilder();
					// Zusammensetzen des Dateinamnes aus dem Datum und der Uhrzeit
					filename.Append("Backup_");
					// The date parts come from DateTime.Today and the time parts from
					// DateTime.Now, each read separately.
					filename.Append(DateTime.Today.Year);
					if (DateTime.Today.Month < 10) 
						filename.AppendFormat("0{0}", DateTime.Today.Month.ToString());
					else
						filename.Append(DateTime.Today.Month);
					if (DateTime.Today.Day < 10) 
						filename.AppendFormat("0{0}", DateTime.Today.Day.ToString());
					else
						filename.Append(DateTime.Today.Day);
					filename.Append("_");
					if (DateTime.Now.Hour < 10)
						filename.AppendFormat("0{0}", DateTime.Now.Hour.ToString());
					else
						filename.Append(DateTime.Now.Hour);
					if (DateTime.Now.Minute < 10)
						filename.AppendFormat("0{0}", DateTime.Now.Minute.ToString());
					else
						filename.Append(DateTime.Now.Minute);
					if (DateTime.Now.Second < 10)
						filename.AppendFormat("0{0}", DateTime.Now.Second.ToString());
					else
						filename.Append(DateTime.Now.Second);
					filename.Append(".reg");
					_filename = filename.ToString();
					filename.Remove(0, filename.Length);
				}
				return _filename; // es wird ein Windows gemäßer Dateiname erstellt
            } 
            set // Dateiname aus Übergabewert
            {
                // Colons and backslashes become hyphens, so a full path passed here ends up as one
                // file name and never as a folder.
                if (value != null)
                    _filename = value.Replace(':', '-').Replace('\\', '-');
                else
                    _filename = value;
            }
        }
		/// <summary>
		/// Ruft das Objekt für die Schlüsselangaben ab oder legt dieses fest.
		/// Ist das Objekt null, wird ein neues Objekt für die Schlüsselangaben erzeugt.
		/// </summary>
		private RegKey RegKey
		{
			get
			{
				if (_regkey == null)
					_regkey = new RegKey();
				return _regkey;
			}
			set{_regkey = value;}
		}
		/// <summary>
		/// Gibt eine Liste der zu exportierenden Schlüssel zurück bzw. übernimmt eine
		/// Liste von Schlüsselwerten.
		/// </summary>
		internal IList<RegKey> RegKeyList
		{
			get {
                // Created on first read with this instance's license; the setter may replace it
                // with any IList.
                if (_regkeyList == null)
                    _regkeyList = new RegKeyList(_license);
				return _regkeyList;
			}
			set{_regkeyList = value;}
		}
		#endregion
		#region Konstruktoren
		/// <summary>
		/// Erstellt ein neues Objekt der Klasse <see cref="RegistryFile"/>.
		/// </summary>
		public RegistryFile()
		{
            // The "as" cast leaves _license null if the provider returns another license type.
            _license = LicenseManager.Validate(this.GetType(), this) as EvrefenLicense;
		}
		/// <summary>
		/// Erstellt ein neues Objekt der Klasse <see cref="RegistryFile"/> mit den
		/// der alternativen Angabe von Pfad und Dateiname.
		/// </summary>
		/// <param name="backupPath">Der Pfad unter welchem die Sicherungsdateien abgelegt
		/// werden. Darf nicht <c>null</c> sein.
		/// </param>
		/// <param name="fileName">Der Dateiname der Sicherungsdatei.</param>
		public RegistryFile(string backupPath, string fileName)
		{
            _license = LicenseManager.Validate(this.GetType(), this) as EvrefenLicense;
            if (backupPath == null)
				throw new NullReferenceException("Der Parameter für den Backpfad darf nicht null sein.");
			else if (this.FileName == null)
				throw new NullReferenceException("Der Parameter für die Sicherungsdatei darf nicht null sein.");
			// Checks only the last character: if it is a backslash the path is kept, otherwise one
			// is appended.
			if (backupPath.LastIndexOf('\\', (backupPath.Length - 1), 1) != -1)
				this.BackupPath = backupPath;
			else
				this.BackupPath = backupPath + '\\';
			// Set through the property so that colons and backslashes in the name are replaced.
			this.FileName = fileName;
		}
        /// <summary>
        /// Skips LicenseManager validation and uses the license of the caller.
        /// </summary>
        internal RegistryFile(EvrefenLicense license)
        {
            _license = license;
        }
        /// <summary>
		/// Erstellt ein neues Objekt der Klasse <see cref="RegistryFile"/> mit der
		/// alternativen Angabe mit dem Pfad und der Sicherungsdatei.
		/// </summary>
		/// <param name="backupFilePath">Der Pfad und der Dateiname der Sicherungsdatei.
		/// </param>
		public RegistryFile(string backupFilePath)
		{
            _license = LicenseManager.Validate(this.GetType(), this) as EvrefenLicense;
			if (backupFilePath == null)
				throw new NullReferenceException("Der Parameter für die Sicherungsdatei darf nicht null sein.");
			// Splits at the last backslash: everything up to and including it is the folder, the
			// rest is the file name. Example: C:\Bak\a.reg gives C:\Bak\ and a.reg.
			this.BackupPath = backupFilePath.Substring(0, backupFilePath.LastIndexOf('\\') + 1);
			this.FileName = backupFilePath.Substring(backupFilePath.LastIndexOf('\\') + 1);
		}
        #endregion
        #region void Finalize()
        /// <summary>
        /// Gibt von <see cref="RegistryFile"/> genutzte Ressourcen frei bevor diese dem Garbage-Collector zum 
        /// Entfernen freigegeben werden.
        /// </summary>
        ~RegistryFile()
        {
            this.Dispose();
        }
        #endregion
        #region void Dispose()
        /// <summary>
        /// Guarded by _disposed, so repeated calls do nothing; SuppressFinalize keeps the finalizer
        /// from calling it again.
        /// </summary>
        public void Dispose()
        {
            if (!this._disposed)
            {
                if (_license != null)
                {
                    _license.Dispose();
                    _license = null;
                }
                _license = null;
                if (_regfunc != null)
                {
                    _regfunc.Dispose();
                    _regfunc = null;
                }
                _os = null;
                // Only clears the fields; the getters would build a temp path and a new
                // time-stamped name if read again.
                this.BackupPath = null;
                this.FileName = null;
                this._disposed = true;
                GC.SuppressFinalize(this);
            }
        }
        #endregion
        #region internal bool Export()
        /// <summary>
        /// Exportiert die Registry. Ist ein <c>true</c> im Property <see cref="RegistryBackup.OverrideFiles"/> 
        /// gesetzt, wird die Sicherungsdatei sowohl überschrieben, sofern die Datei bereits vorhanden ist.
        /// <c>True</c>, wenn der Vorgang erfolgreich war, <c>false</c> im Fehlerfall.
        /// </summary>
        internal bool Export()
        {
            // Writes every entry of RegKeyList into one file. Returns true only if the file exists
            // afterwards; every exception is traced and turned into false.
            StreamWriter sw = null;
			RegistryFunctions func = new RegistryFunctions();
			byte column = 0;
            bool fileExist = false;
			string mainKey = string.Empty; // die letzte Schlüsselangabe, bevor der Stream aktualisiert wird
            byte[] bytes = null;
			try
			{
                Trace.WriteLine(null, TraceLevel.Info, "Export ->");
                // wenn das ein 64-Bit-System ist, dann den Dateisystemumlenkungsschutz abschalten
                // damit alle Schlüssel exportiert werden können
                WindowsAPI.Disable64BitFsRedirection();
                // With overriding off, "(1)" is inserted before the extension, e.g. Backup_x.reg
                // becomes Backup_x(1).reg. This changes _filename itself, so a second call on the
                // same object gives Backup_x(1)(1).reg.
                if (!this._overridefile)
				{   // wenn die Datei überschrieben werden kann dann braucht nichts getan werden
					// ist das *.reg-File vorhanden muss die Datei mit dem Attribut
					// Normal gesetzt werden, sonst kann die Datei nicht erstellt 
					// werden.
					FileInfo fileInfo = new FileInfo(this.BackupPath + this.FileName);
					if (fileInfo.Exists)
					{
						Trace.WriteLine(null, TraceLevel.Verbose, string.Format("{0} existiert -> Var=null", this.FileName), "Export");
                        // Clears attributes such as read-only before the file is written.
                        fileInfo.Attributes = FileAttributes.Normal;
					}
					// der Dateiname wird markiert um die nächste Datei nicht zu überschreiben
					_filename = string.Format("{0}(1){1}", fileInfo.Name.Replace(fileInfo.Extension, null), fileInfo.Extension);
				}
				// den Exportstream erstellen
				sw = new StreamWriter(this.BackupPath + this.FileName, false, Encoding.Unicode);
				// Encoding.Unicode writes UTF-16 with a byte order mark, which the Version 5.00
				// header needs. Windows major version 5 and later get that header, older systems
				// get REGEDIT4. Lines starting with ";" are comments in a .reg file.
				if (sw != null)
				{
					// Header schreiben
					if (this.OS.WindowsVersionShort.Major >= 5)
						sw.WriteLine("Windows Registry Editor Version 5.00");
					else
						sw.WriteLine("REGEDIT4");
					// weiter Informationen folgen auf einer neuen Zeile
					sw.WriteLine(string.Empty);
					// Daten für Logdatei
					sw.WriteLine("; erstellt am: " + DateTime.Now.ToString(System.Globalization.CultureInfo.CurrentCulture));
					sw.WriteLine("; erstellt von: " + Environment.UserName + " Computername: " + Environment.MachineName);
                    sw.WriteLine("; Betriebssystem: " + this.OS.WindowsNamePlusServicePack);
					sw.WriteLine("; erstellt mit: " +
						Assembly.GetEntryAssembly().GetName().Name + " Version " +
						Assembly.GetEntryAssembly().GetName().Version.ToString());
					sw.WriteLine(string.Empty);
					Trace.WriteLine(null, TraceLevel.Info, "Header written");

					// Entries are grouped only by order: a new [key] header is written whenever
					// main and subkey differ from the entry before, so an unsorted list repeats
					// headers.
					foreach (RegKey regKey in this.RegKeyList)
					{   // alle Registry-Angaben in der Datei sichern
						try
						{
							if (mainKey.CompareTo(string.Format("[{0}\\{1}]", regKey.MainKey.Name, regKey.SubKey)) != 0)
							{   // sind Haupt und Unterschlüssel gleich dann kann der Wert einfach geschrieben werden
								// anderenfalls muss nochmals der Haupt- und Unterschlüssel geschrieben werden
								mainKey = string.Format("[{0}\\{1}]", regKey.MainKey.Name, regKey.SubKey); // Key zwischenspeichern
								// eingezogene Zeile für Sicherheit
								sw.WriteLine(string.Empty);
								sw.WriteLine(mainKey);
							}
							// An entry with neither name nor value produces only the key header.
							if (regKey.KeyName == null && regKey.KeyValue == null)
							{   // Zeilen wie [HKEY_LOCAL_MACHINE] können überlesen werden
                                continue;
							}
							else if (string.IsNullOrEmpty(regKey.KeyName) && regKey.KeyValue != null)
                            {
                                // An empty value name stands for the default value, written as
                                // "@".
                                if (String.Equals(regKey.KeyValue.ToString(), string.Empty))
                                {
                                    sw.WriteLine(@"@=""""");
                                    continue;
                                }
                                else
                                    sw.Write(@"@=");
                            }
							else if (!string.IsNullOrEmpty(regKey.KeyName) && regKey.KeyValue == null)
                            {
                                // Backslashes in value names are doubled, as the .reg format
                                // requires inside quotes.
                                sw.WriteLine(string.Format(@"""{0}""=""""", regKey.KeyName.Replace(@"\", @"\\")));
                                continue;
                            }
							else if (!string.IsNullOrEmpty(regKey.KeyName) && String.Equals(regKey.KeyValue.ToString(), string.Empty))
                            {
                                sw.WriteLine(string.Format(@"""{0}""=""""", regKey.KeyName.Replace(@"\", @"\\")));
                                continue;
                            }
							else if (!string.IsNullOrEmpty(regKey.KeyName) && !string.Equals(regKey.KeyValue.ToString(), string.Empty))
								sw.Write(@"""" + regKey.KeyName.Replace(@"\", @"\\") + @""""+ '=');
							// The value type is chosen by KeyType, and the first matching branch
							// wins.
							if (regKey.KeyType == typeof(byte[]))
							{   // binäre Werte
								if (regKey.KeyValue != null)
								{
									int i = 0;
									sw.Write("hex:");
                                    bytes = (Byte[])regKey.KeyValue;
									foreach(byte b in bytes)
									{   // in einem für MS lesbaren Format mit Hochkomma schreiben
										i++;
										// Each byte is written as two upper-case hex digits,
										// separated by commas; once the column counter reaches 25,
										// a ",\" continuation and a two-space indent start the
										// next line.
										if (column < 25)
										{
											if (column == 0 && b > 15)
												sw.Write("{0:X}", b);
											else if (column == 0)
												sw.Write("0{0:X}", b);
											else if (b < 16)
												sw.Write(",0{0:X}", b);
											else 
												sw.Write(",{0:X}", b);
											column++;
										}
										else
										{   // die 24 Paare dürfen nicht überschritten werden
											if (b < 16)
												sw.Write(",0{0:X}", b);
											else 
												sw.Write(",{0:X}", b);
											// wenn das nächste Byte noch exisitier eine neue Zeile
											// beginnen
											if (i < bytes.Length)
											{   // Zeilenfortsetzung wie bei RegEdit mit \
												sw.Write(",\\");
                                                sw.WriteLine((string)null);
												sw.Write("  ");
												column = 0; 
											}
											if (bytes.Length == 26)
												break;
										}
									}
                                    sw.WriteLine((string)null);
                                    // column is shared by all values, so it must be reset after
                                    // each one.
                                    column = 0; // Zeilen darf 24 Paare enthalten
                                }
								else // keine Daten in values
									sw.WriteLine(string.Empty);
							}
							else if (regKey.KeyType == typeof(Int32) || regKey.KeyType == typeof(UInt32))
							{   // 32-Bit Werte
								if (regKey.KeyValue != null)
                                {
                                    string keyValue = null;
                                    // ToString("X") on an Int32 gives the two's complement form,
                                    // e.g. -1 becomes FFFFFFFF.
                                    if (regKey.KeyType == typeof(Int32))
                                        keyValue = Convert.ToInt32(regKey.KeyValue).ToString("X");
                                    else
                                        keyValue = Convert.ToUInt32(regKey.KeyValue).ToString("X");
									sw.WriteLine(Convert2DWord(keyValue));
                                }
								else // keine Daten in values
									sw.WriteLine("dword:");
							}
							else if (regKey.KeyType == typeof(Int64) || regKey.KeyType == typeof(UInt64))
							{   // 64-Bit Werte
								if (regKey.KeyValue != null)
								{
									if (regKey.KeyType == typeof(Int64))
										bytes = BitConverter.GetBytes(Convert.ToInt64(regKey.KeyValue));
									else
										bytes = BitConverter.GetBytes(Convert.ToUInt64(regKey.KeyValue));
									sw.WriteLine("hex(b):" + BitConverter.ToString(bytes).Replace('-', ','));
								}
								else // keine Daten in values
									sw.WriteLine("hex(b):");
							}
							else if (regKey.KeyType == typeof(string[]))
							{   // mehrzeilig
								if (regKey.KeyValue != null)
								{
                                    int i = 0; // welches Byte bearbeitet wird
									// The UTF-16 bytes of all strings, each followed by a null
									// character and closed by a further one, are written as hex(7).
									// RegKey holds a value read from the registry as one joined
									// string, which is written as a single string.
									sw.Write("hex(7):");
									StringBuilder multiSz = new StringBuilder();
									foreach(string multiTxt in regKey.KeyValue as string[] ?? new[] { regKey.KeyValue.ToString() })
										multiSz.Append(multiTxt).Append('\0');
									multiSz.Append('\0');
									{   // encode text in bytes
										bytes = Encoding.Unicode.GetBytes(multiSz.ToString());
										foreach(byte b in bytes)
										{   // in einem für MS lesbaren Format mit Hochkomma schreiben
											i++;
											if (column < 25)
											{
												if (column == 0 && b > 15)
													sw.Write("{0:X}", b);
												else if (column == 0)
													sw.Write("0{0:X}", b);
												else if (b < 16)
													sw.Write(",0{0:X}", b);
												else 
													sw.Write(",{0:X}", b);
												column++;
											}
											else
											{   // die 24 Bytepaare dürfen nicht überschritten werden
												if (b < 16)
													sw.Write(",0{0:X}", b);
												else 
													sw.Write(",{0:X}", b);
												// wenn das nächste Byte noch exisistiert auf
												// einer neuen Zeile beginnen
												if (i < bytes.Length)
												{   // Zeilenfortsetzung wie bei RegEdit mit \
													sw.Write(",\\");
                                                    sw.WriteLine((string)null);
													sw.Write("  ");
													column = 0; 
												}
												if (bytes.Length == 26)
													break;
											}
										}
									}
                                    sw.WriteLine((string)null);
                                    column = 0; // Zeilen darf 24 Paare enthalten
                                }
								else // keine Daten in values
									sw.WriteLine(string.Empty);
							}
							else if (regKey.KeyType == typeof(object))
							{   // expendable string
								if (regKey.KeyValue != null)
								{
									int i = 0; // welches Byte bearbeitet wird
									sw.Write("hex(2):");
									foreach(string expString in (string[])regKey.KeyValue)
									{   // encode text in bytes
										bytes = Encoding.Unicode.GetBytes(expString);
										foreach(byte b in bytes)
										{   // in einem für MS lesbaren Format mit Hochkomma schreiben
											i++;
											if (column < 25)
											{
												if (column == 0 && b > 15)
													sw.Write("{0:X}", b);
												else if (column == 0)
													sw.Write("0{0:X}", b);
												else if (b < 16)
													sw.Write(",0{0:X}", b);
												else 
													sw.Write(",{0:X}", b);
												column++;
											}
											else
											{   // die 24 Bytepaare dürfen nicht überschritten werden
												if (b < 16)
													sw.Write(",0{0:X}", b);
												else 
													sw.Write(",{0:X}", b);
												// wenn das nächste Byte noch exisistiert auf
												// einer neuen Zeile beginnen
												if (i < bytes.Length)
												{   // Zeilenfortsetzung wie bei RegEdit mit \
													sw.Write(",\\");
                                                    sw.WriteLine((string)null);
													sw.Write("  ");
													column = 0; 
												}
												if (bytes.Length == 26)
													break;
											}
										}
									}
                                    sw.WriteLine((string)null);
                                    column = 0; // Zeilen darf 24 Paare enthalten
                                }
								else // keine Daten in values
									sw.WriteLine(string.Empty);
							}
							else
							{   // char* muss von " in \" umgewandelt werden
								if (regKey.KeyValue != null)
								{   // Umgebungsvariablen müssen in den Hexcode umgewandelt werden
									// An expandable string (ValueType ExpandString) is written as
									// hex(2) with its closing null character, any other string as a
									// quoted string.
									if (regKey.ValueType == RegistryValueKind.ExpandString)
									{   // Zeichenketten mit Umgebungsvariablen werden als hex(2) geschrieben
										int i = 0;
										sw.Write("hex(2):");
										bytes = Encoding.Unicode.GetBytes(regKey.KeyValue.ToString() + '\0');
										foreach(byte b in bytes)
										{   // in einem für MS lesbaren Format mit Hochkomma schreiben
											i++;
											if (column < 25)
											{
												if (column == 0 && b > 15)
													sw.Write("{0:X}", b);
												else if (column == 0)
													sw.Write("0{0:X}", b);
												else if (b < 16)
													sw.Write(",0{0:X}", b);
												else 
													sw.Write(",{0:X}", b);
												column++;
											}
											else
											{   // die 24 Bytepaare dürfen nicht überschritten werden
												if (b < 16)
													sw.Write(",0{0:X}", b);
												else 
													sw.Write(",{0:X}", b);
												// wenn das nächste Byte noch exisistiert auf
												// einer neuen Zeile beginnen
												if (i < bytes.Length)
												{   // Zeilenfortsetzung wie bei RegEdit mit \
													sw.Write(",\\");
                                                    sw.WriteLine((string)null);
													sw.Write("  ");
													column = 0; 
												}
												if (bytes.Length == 26)
													break;
											}
										}
										column = 0; // Zeilen darf 24 Paare enthalten
									}
									else
										sw.Write(@"""" + regKey.KeyValue.ToString().Replace(@"\", @"\\").Replace(@"""", @"\""") + @"""");
                                }
                                sw.WriteLine((string)null);
                            }
						}
						catch (Exception exc)
						{
							Trace.WriteLine(null, TraceLevel.Verbose,
								string.Format("fehlerhafter Eintrag:\n\t{0}\t{1}\t{2}={3}\t{4}", regKey.MainKey, regKey.SubKey, regKey.KeyName, regKey.KeyValue, regKey.ValueType));
							// The rethrow ends the whole export in the outer catch, which returns
							// false.
							throw exc;
						}
					}
                }
				Trace.WriteLine(null, TraceLevel.Verbose, "Exportieren der Schlüssel abgeschlossen", "Export");
				// Stream schließen
                if (sw != null)
				    sw.Close();
				Trace.WriteLine(null, TraceLevel.Verbose, "Stream geschlossen", "Export");
				// liegt die Sicherungsdatei vor?
                if (File.Exists(this.BackupPath + this.FileName))
                {
                    fileExist = true;
                }
                else
                {
                    fileExist = false;
                }
                Trace.WriteLine(null, TraceLevel.Verbose, string.Format("Datei {0} exist={1}", this.FileName, fileExist), "Export");
                Trace.WriteLine(null, TraceLevel.Info, "Export <-");
			}
            catch (IOException ioExc)
            {   // IO-Fehler gefangen
                Trace.WriteLine(null, TraceLevel.Info, ioExc, "Export");
            }
			catch (Exception exc)
			{
				Trace.WriteLine(null, TraceLevel.Info, exc, "Export");
			}
			finally
			{
				// Stream schließen, auch im Fehlerfall
				if (sw != null)
					sw.Close();
				// wieder auf 64-Bit-System den Dateisystemumlegungsschutz aktivieren
				WindowsAPI.Revert64BitFsRedirection();
			}
            return fileExist;
        }
        #endregion
        #region public bool Export(RegistryKey, string)
        /// <summary>
        /// Exportiert einen Unterschlüssel und alle vorhandenen Werte einer Registry. Wird für <c>mainKey</c> 
        /// oder <c>subKey</c> der Wert null übergeben kann die Sicherung nicht vorgenommen werden.
        /// </summary>
        /// <param name="mainKey">Der <see cref="RegistryKey"/>-Schlüssel.</param>
        /// <param name="subKey">Der Unterschlüssel.</param>
        /// <returns><c>true</c>, wenn der Vorgang erfolgreich war, sonst <c>false</c>.</returns>
        public bool Export(RegistryKey mainKey, string subKey)
        {
            // Replaces RegKeyList with all values read from the key.
            bool backup = false;
			// bevor der Export erstellt wird Prüfung auf null          
			try
            {
                Trace.WriteLine(null, TraceLevel.Info, "Export1 ->");
				if (mainKey == null)
				{
					Trace.WriteLine(null, TraceLevel.Verbose, "Mainkey=null", "Export");
					return backup; // false
				}
				else if (subKey == null)
				{
					Trace.WriteLine(null, TraceLevel.Verbose, "Subkey=null", "Export");
					return backup; // false
				}
                Trace.WriteLine(null, TraceLevel.Verbose, "MainKey: " + mainKey.Name + " subkey: " + subKey, "Export");
				// die Werte für den Unterschlüssel-Schlüssel lesen 
				this.RegKeyList = this.RegFunction.GetRegistryValues(mainKey, subKey, true, true, null);
				// in die Backupdatei exportieren
				backup = this.Export();
                Trace.WriteLine(null, TraceLevel.Info, "Export1 <-");
			}
			catch (Exception exc)
			{
                Trace.WriteLine(null, TraceLevel.Info, exc, "Export1");
				backup = false;
			}
			return backup;
        }
        #endregion
        #region public bool Export(RegistryKey, string, string)
        /// <summary>
        /// Exportiert ein Wert des Unterschlüssels einer Registry. Wird für <c>mainKey</c> oder <c>subKey</c>
        /// der Wert null übergeben kann die Sicherung nicht vorgenommen werden.
        /// </summary>
        /// <param name="mainKey">Der <see cref="RegistryKey"/>-Schlüssel.</param>
        /// <param name="subKey">Der Unterschlüssel.</param>
        /// <param name="valueName">Der zu exportierende Wert.</param>
        /// <returns><c>true</c>, wenn der Vorgang erfolgreich war, sonst <c>false</c>.</returns>
        public bool Export(RegistryKey mainKey, string subKey, string valueName)
        {
			// die Variablen mit null belegen
			RegKey regkey = null;
			object value = null;
            bool success = false;
			try
			{
                Trace.WriteLine(null, TraceLevel.Info, "Export2 ->");
				if (mainKey == null)
				{
					Trace.WriteLine(null, TraceLevel.Verbose, "Mainkey=null", "Export");
					return success; // false
				}
				else if (subKey == null)
				{
					Trace.WriteLine(null, TraceLevel.Verbose, "Subkey=null", "Export");
					return success; // false
				}
                Trace.WriteLine(null, TraceLevel.Verbose, "MainKey: " + mainKey.Name + " subkey: " + subKey + " valueName: " + valueName, "Export");
				// den Wert der Registry von der Registry lesen
				bool isRCorrectRKV = true;
				// A null result means no value was read; no file is written and the method returns
				// false.
				value = this.RegFunction.GetRegistryValue(mainKey, subKey, valueName, true, out isRCorrectRKV);
                Trace.WriteLine(null, TraceLevel.Verbose, "aus Registry gelesen", "Export");
				if (value != null)
				{   // RegKey-Objekt mit Werten belegen
					regkey = new RegKey();
					regkey.MainKey = mainKey;
					regkey.SubKey = subKey;
					regkey.KeyName = valueName;
					regkey.KeyType = value.GetType();
					regkey.KeyValue = value;
                    Trace.WriteLine(null, TraceLevel.Verbose, "RegKey erstellt", "Export");
					// RegKey an Liste anhängen
					this.RegKeyList.Add(regkey);
					// die Registry exportieren
					success = this.Export();
				}
				else if (isRCorrectRKV)
                {
					success = false;
                }
                Trace.WriteLine(null, TraceLevel.Info, "Export2 <-");
			}
			catch (Exception exc)
			{
                Trace.WriteLine(null, TraceLevel.Info, exc, "Export2");
				success = false;
			}
			return success;
        }
        #endregion
        #region public bool Export(RegistryKey mainKey, string subKey, string valueName, bool overrideFile)
        /// <summary>
        /// Exportiert ein Wert des Unterschlüssels einer Registry. Wird für <c>mainKey</c> oder <c>subKey</c>
        /// der Wert null übergeben kann die Sicherung nicht vorgenommen werden.
        /// </summary>
        /// <param name="mainKey">Der <see cref="RegistryKey"/>-Schlüssel.</param>
        /// <param name="subKey">Der Unterschlüssel.</param>
        /// <param name="valueName">Der zu exportierende Wert.</param>
        /// <param name="overrideFile">Setzt fest, dass die Sicherungsdatei überschrieben wird. Ist der 
        /// Wert <c>false</c>, wird die Datei mit dem Namenszusatz "(1)" abgelegt.</param>
        /// <returns><c>true</c>, wenn der Vorgang erfolgreich war, sonst <c>false</c>.</returns>
        public bool Export(RegistryKey mainKey, string subKey, string valueName, bool overrideFile)
        {
			// die Variablen mit null belegen
			RegKey regkey = null;
			object value = null;
            bool success = false;
			try
			{
                Trace.WriteLine(null, TraceLevel.Info, "Export3 ->");
				if (mainKey == null)
				{
					Trace.WriteLine(null, TraceLevel.Verbose, "Mainkey=null", "Export");
					return success; // false
				}
				else if (subKey == null)
				{
					Trace.WriteLine(null, TraceLevel.Verbose, "Subkey=null", "Export");
					return success; // false
				}
				// The flag stays on the instance and applies to later Export calls as well.
				this._overridefile = overrideFile;
                Trace.WriteLine(null, TraceLevel.Verbose, "MainKey: " + mainKey.Name + " subkey: " + subKey + " valueName: " + valueName, "Export");
                Trace.WriteLine(null, TraceLevel.Verbose, "Override:" + overrideFile, "Export");
				// den Wert der Registry von der Registry lesen
				bool isRCorrectRKV = true;
				value = this.RegFunction.GetRegistryValue(mainKey, subKey, valueName, true, out isRCorrectRKV);
                Trace.WriteLine(null, TraceLevel.Verbose, "aus Registry gelesen", "Export");
				if (value != null)
				{   // RegKey-Objekt mit Werten belegen
					regkey = new RegKey();
					regkey.MainKey = mainKey;
					regkey.SubKey = subKey;
					regkey.KeyName = valueName;
					regkey.KeyType = value.GetType();
					regkey.KeyValue = value;
                    Trace.WriteLine(null, TraceLevel.Verbose, "RegKey erstellt", "Export");
					// RegKey an Liste anhängen
					this.RegKeyList.Add(regkey);
					// die Registry exportieren
					success = this.Export();
				}
				else if (isRCorrectRKV)
					success = false;
                Trace.WriteLine(null, TraceLevel.Info, "Export3 <-");
			}
			catch (Exception exc)
			{
                Trace.WriteLine(null, TraceLevel.Info, exc, "Export3");
				success = false;
			}
			return success;
        }
        #endregion
        #region public bool Export(RegKey regKey)
        /// <summary>
        /// Exportiert einen Wert, der in einem <see cref="RegKey"/>-Objekt angegeben ist.
        /// </summary>
        /// <param name="regKey">Ein <see cref="RegKey"/>-Objekt welches den Registrywert beinhaltet.</param>
        /// <returns><c>true</c>, wenn der Vorgang erfolgreich war, sonst <c>false</c>.</returns>
        public bool Export(RegKey regKey)
        {
            bool success = false;
			try
			{
                Trace.WriteLine(null, TraceLevel.Info, "Export4 ->");
				// Adds to the existing list, so entries from earlier calls on the same instance
				// are exported again.
				this.RegKeyList.Add(regKey);
				success = this.Export();
                Trace.WriteLine(null, TraceLevel.Info, "Export4 <-");
			}
			catch (Exception exc)
			{
                Trace.WriteLine(null, TraceLevel.Info, exc, "Export4");
				success = false;
			}
			return success;
        }
        #endregion
        #region public bool Export(RegKey regKey, bool overrideFile)
        /// <summary>
        /// Exportiert einen Wert, der in einem <see cref="RegKey"/>-Objekt angegeben ist.
        /// </summary>
        /// <param name="regKey">Ein <see cref="RegKey"/>-Objekt welches den Registrywert beinhaltet.</param>
        /// <param name="overrideFile">Setzt fest, dass die Sicherungsdatei überschrieben wird. Ist der 
        /// Wert <c>false</c>, wird die Datei mit dem Namenszusatz "(1)" abgelegt.</param>
        /// <returns><c>true</c>, wenn der Vorgang erfolgreich war, sonst <c>false</c>.</returns>
        public bool Export(RegKey regKey, bool overrideFile)
        {
            bool success = false;
			try
			{
                Trace.WriteLine(null, TraceLevel.Info, "Export5 ->");
				this._overridefile = overrideFile;
				this.RegKeyList.Add(regKey);
				success = this.Export();
                Trace.WriteLine(null, TraceLevel.Info, "Export5 <-");
			}
			catch (Exception exc)
			{
                Trace.WriteLine(null, TraceLevel.Info, exc, "Export5");
				success = false;
			}
			return success;
        }
        #endregion
        #region public bool Export(IList<RegKey> regKeyList)
        /// <summary>
        /// Exportiert alle Werte einer Liste von <see cref="RegKey"/>-Objekten.
        /// </summary>
        /// <param name="regKeyList">Eine List mit <see cref="RegKey"/>-Objekten welche die Registrywerte beinhalten.</param>
        /// <returns><c>true</c>, wenn der Vorgang erfolgreich war, sonst <c>false</c>.</returns>
        public bool Export(IList<RegKey> regKeyList)
        {
            bool success = false;
			try
			{
                Trace.WriteLine(null, TraceLevel.Info, "Export6 ->");
				// Replaces the list; the caller's list object is used directly.
				this.RegKeyList = regKeyList;
				success = this.Export();
                Trace.WriteLine(null, TraceLevel.Info, "Export6 <-");
			}
			catch (Exception exc)
			{
                Trace.WriteLine(null, TraceLevel.Info, exc, "Export6");
				success = false;
			}
			return success;
        }
        #endregion
        #region public bool Export(IList<RegKey> regKeyList, bool overrideFile)
        /// <summary>
        /// Exportiert alle Werte einer Liste von <see cref="RegKey"/>-Objekten.
        /// </summary>
        /// <param name="regKeyList">Eine List mit <see cref="RegKey"/>-Objekten welche die Registrywerte beinhalten.</param>
        /// <param name="overrideFile">Setzt fest, dass die Sicherungsdatei überschrieben wird. Ist der 
        /// Wert <c>false</c>, wird die Datei mit dem Namenszusatz "(1)" abgelegt.</param>
        /// <returns><c>true</c>, wenn der Vorgang erfolgreich war, sonst <c>false</c>.</returns>
        public bool Export(IList<RegKey> regKeyList, bool overrideFile)
        {
            bool success = false;
			try
			{
                Trace.WriteLine(null, TraceLevel.Info, "Export7 ->");
				this._overridefile = overrideFile;
				this.RegKeyList = regKeyList;
				success = this.Export();
                Trace.WriteLine(null, TraceLevel.Info, "Export7 <-");
			}
			catch (Exception exc)
			{
                Trace.WriteLine(null, TraceLevel.Info, exc, "Export7");
				success = false;
			}
			return success;
        }
        #endregion
        #region Hilfsfunktionen
		/// <summary>
		/// Wandelt einen String in ein 8-Stelliges RegFile Dword-Format um.
		/// </summary>
		/// <param name="value">Der zu wandelnde Wert.</param>
		/// <returns>Der 8-stellige DWord-Wert</returns>
		private string Convert2DWord(string value)
		{
            // Pads the hex text to 8 digits, e.g. "1F" gives dword:0000001F; text of 8 or more
            // characters is kept unchanged.
            string regDWord = string.Empty;
			switch (value.Length) 
			{
				case 1:
					regDWord = "dword:0000000" + value;
					break;
				case 2:
					regDWord = "dword:000000" + value;
					break;
				case 3:
					regDWord = "dword:00000" + value;
					break;
				case 4:
					regDWord = "dword:0000" + value;
					break;
				case 5:
					regDWord = "dword:000" + value;
					break;
				case 6:
					regDWord = "dword:00" + value;
					break;
				case 7:
					regDWord = "dword:0" + value;
					break;
				default:
					regDWord = "dword:" + value;
					break;
			}
			return regDWord;
		}
        #endregion
    }
}
