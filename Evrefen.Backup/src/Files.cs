/*
 * Manages the files in one backup folder: it lists them, deletes those older than a given number
 * of days, reports their size, type and date, opens them, imports .reg files through regedit,
 * copies dropped files in and renames them. BackupPath is joined to bare file names by plain
 * string concatenation, so it has to end in a directory separator. The folder listing is cached in
 * _filesarray, which Search fills and FilesArray reads; FilesArray runs Search itself when the
 * cache is empty. Helpers for deletion, file facts and registry lookups are built lazily by
 * private properties whose setters dispose them when set to null, and Dispose relies on that.
 * Nearly every method catches and logs its own exceptions, so failures show up only as null, zero,
 * false or MinValue results.
 */
using System;
using System.IO;
using Evrefen.Common.Logging;
using Evrefen.Common.RegistryLib;

namespace Evrefen.Backup
{
    [System.ComponentModel.LicenseProvider(typeof(Evrefen.Common.GetLicense.EvrefenLicenseProvider))]
    public class Files : System.IDisposable
    {
        private Log logger;

        /// <summary>
        /// Backing fields for the lazy helper properties further down; read them through those
        /// properties so an instance is created on demand.
        /// </summary>
        private FileOperations _fileop;
        private Evrefen.Common.FileFunctions _filefunc;
        private RegistryFunctions _registry;
        private Evrefen.Common.Processing _process;
        /// <summary>
        /// Holds the result of the last successful Directory.GetFiles. It stays null until a
        /// listing succeeds and is left unchanged when Search creates a missing folder instead of
        /// listing it.
        /// </summary>
        private string[] _filesarray;

        /// <summary>
        /// Only stores the options; nothing touches the file system until a method is called.
        /// </summary>
        public Files(bool del2RecycleBin, string BackupPath)
        {
            this.logger = LogManager.GetLogger(typeof(Files));
            this.Del2RecycleBin = del2RecycleBin;
            this.BackupPath = BackupPath;
        }

        // internals

        internal string[] Search()
        {
            // Refreshes the cached listing. A null BackupPath yields an empty array without
            // touching the cache. A missing folder is created but not listed, so the call returns
            // whatever the cache held before, which is null on a fresh instance; the next call
            // lists the now empty folder and returns an empty array.
            try
            {
                logger.Info("Search ->");
                if (this.BackupPath == null)
                {
                    return new string[0];
                }

                if (Directory.Exists(this.BackupPath))
                {
                    this.FilesArray = Directory.GetFiles(this.BackupPath);
                }
                else
                {
                    Directory.CreateDirectory(this.BackupPath);
                }

                logger.Info("Dateiliste eingelesen");
            }
            catch (FileNotFoundException ex) { logger.Warn("Search", ex); }
            catch (NullReferenceException ex) { logger.Warn("Search", ex); }
            catch (DirectoryNotFoundException ex) { logger.Warn("Search", ex); }
            catch (Exception ex) { logger.Error("Search", ex); }
            finally { logger.Info("Search <-"); }

            // Returns the field, not FilesArray, because the FilesArray getter calls Search when
            // the cache is null and would recurse here.
            return this._filesarray;
        }


        /// <summary>
        /// Deletes each file in the folder whose age in whole days reaches delAfterDays. It deletes
        /// through oFileOp, so the recycle-bin choice made in the constructor applies.
        /// </summary>
        public void DeleteAfterDays(int delAfterDays)
        {
            try
            {
                // Search runs first so the deletions act on a fresh listing rather than an old
                // cached one.
                Search();
                logger.Debug("DeleteAfterDays nach: " + delAfterDays.ToString());
                // Trace for a folder that did not exist: Search creates it and leaves the cache
                // null, then this getter sees null, runs Search again, lists the empty folder and
                // returns an empty array, so the loop does nothing. The early return is taken only
                // when BackupPath is null.
                if (FilesArray == null) return;

                // The catches sit outside the loop, so an exception on any one file ends the whole
                // pass.
                foreach (string datei in FilesArray)
                {
                    // Age is measured from midnight today, not from now, and TimeSpan.Days
                    // truncates toward zero. A file written three days ago at 10:00 is 2 days 14
                    // hours old, so Days is 2 and the file survives delAfterDays = 3. A file
                    // written earlier today gives a span of minus a few hours with Days 0, so
                    // delAfterDays = 0 or less matches it too.
                    TimeSpan erg = System.DateTime.Today.Subtract(System.IO.File.GetLastWriteTime(datei));

                    if (erg.Days >= delAfterDays)
                    {
                        oFileOp.Delete(datei);
                        logger.Debug("DeleteAfterDays lösche: " + datei + " : Alter " + erg.Days.ToString());
                    }
                }
            }
            catch (FileNotFoundException ex) { logger.Warn("DeleteAfterDays", ex); }
            catch (NullReferenceException ex) { logger.Warn("DeleteAfterDays", ex); }
            catch (DirectoryNotFoundException ex) { logger.Warn("DeleteAfterDays", ex); }
            catch (Exception ex) { logger.Error("DeleteAfterDays", ex); }
        }

        /// <summary>
        /// Builds a size label from the byte count and a localized unit string, 10091 or 10092.
        /// Traces: 50 bytes gives 0, 500 gives 1, 5,000 gives 5000/1024 = 4, 9,999,999 gives 9765,
        /// and 20,480,000 gives 20,480,000/1,024,000 = 20 with unit 10092. Integer division rounds
        /// down each time, and a failure leaves the result null.
        /// </summary>
        internal string GetFormatedFileSize(string File)
        {
            string ret = null;
            long Length = 0;
            try
            {
                Length = oFileFunctions.FileLength(File);
                //Construct size attribute
                if (Length < 100)
                {
                    ret = string.Format("0 {0}", Evrefen.Common.Language.GetString(10091)); //kb
                }
                else if (Length < 1000)
                {
                    ret = string.Format("1 {0}", Evrefen.Common.Language.GetString(10091)); //kb
                }
                else if (Length < 10000000)
                {
                    //Length in Kilobytes
                    Length = Length / 1024;
                    ret = string.Format("{0} {1}", Length.ToString("d"), Evrefen.Common.Language.GetString(10091)); //kb
                }
                else
                {
                    //Length in MB
                    Length = Length / 1024000;
                    ret = string.Format("{0} {1}", Length.ToString("d"), Evrefen.Common.Language.GetString(10092)); //mb
                }
            }
            catch (System.Exception err)
            {
                logger.Info("GetFormatedFileSize", err);
            }
            return ret;
        }

        /// <summary>
        /// Returns the raw byte count. A failed lookup is logged and returns 0, which callers
        /// cannot tell apart from an empty file.
        /// </summary>
        internal long GetUnFormatedFileSize(string File)
        {
            long ret = 0;

            try
            {
                ret=oFileFunctions.FileLength(File);

            }
            catch (System.Exception err)
            {
                logger.Info("GetFormatedFileSize", err);
            }
            return ret;
        }

        /// <summary>
        /// Returns a display name for the file type. The extension is the text after the last dot,
        /// so "C:\b\x.reg" gives "reg". For a path with no dot, Split returns the whole path, and
        /// the length check turns that into an empty extension.
        /// </summary>
        internal string GetFileType(string filePath)
        {
            object retObj = null;
            string fileext = null;
            string[] strarray = null;
            string ret = null;

            try
            {
                strarray = filePath.Split('.');
                fileext = (string)strarray.GetValue(strarray.GetUpperBound(0));

                if (fileext.Length == filePath.Length)
                {
                    fileext = "";
                }

                // Two lookups under HKEY_CLASSES_ROOT: the default value of the key named after
                // the extension, such as ".reg", gives a class name, and the default value of that
                // class key gives the description returned. If the second lookup yields null,
                // ToString throws, the exception is logged and the result is null.
                retObj = oRegistry.GetRegistryValue(Microsoft.Win32.Registry.ClassesRoot, "." + fileext, null);

                if (retObj != null)
                {
                    retObj = oRegistry.GetRegistryValue(Microsoft.Win32.Registry.ClassesRoot, retObj.ToString(), null);
                    ret = retObj.ToString();
                }
                else
                {
                    // Without a registry entry the label is built locally: "REG-Datei" for
                    // extension reg, or an empty string when there is no extension.
                    if (fileext.CompareTo("") != 0)
                    {
                        ret = fileext.ToUpper() + "-Datei";
                    }
                    else
                    {
                        ret = fileext.ToUpper();
                    }
                }
                logger.Debug("Typ: " + ret);
            }
            catch (System.Exception err)
            {
                logger.Info("GetFileType", err);
            }

            return ret;
        }

        /// <summary>
        /// Reads the last access time, not the last write time that DeleteAfterDays uses;
        /// DateTime.MinValue marks a failed lookup.
        /// </summary>
        internal System.DateTime GetFileDate(string File)
        {
            System.DateTime ret = System.DateTime.MinValue;
            try
            {
                ret=oFileFunctions.FileLastAccessTime(File);
            }
            catch (System.Exception err)
            {
                logger.Info("GetFileType", err);
            }

            return ret;
        }

        /// <summary>
        /// Hands the file to the shell. Any path containing ".reg" anywhere, such as "x.reg.bak",
        /// gets the Edit verb; all other paths use Open.
        /// </summary>
        internal void OpenFile(string File)
        {
            try
            {
                System.Diagnostics.ProcessStartInfo pi = new System.Diagnostics.ProcessStartInfo(File);
                pi.UseShellExecute = true;

                if (File.LastIndexOf(".reg") != -1)
                {
                    pi.Verb = "Edit";
                }
                else
                {
                    pi.Verb = "Open";
                }
                Evrefen.Common.Processing.ProgramStart(pi);
            }
            catch (System.Exception err)
            {
                logger.Info("OpenFile", err);
            }
        }
        /// <summary>
        /// Imports a .reg file silently by running regedit.exe /s from the Windows folder and
        /// blocking until it exits. It uses the same contains-".reg" rule as OpenFile.
        /// CheckEncoding first rewrites the file as UTF-16, so the import also changes the file on
        /// disk. True means regedit ran and exited; its exit code is not checked.
        /// </summary>
        internal bool ReDoFile(string filePath)
        {
            string[] arguments = new string[] { "/s", filePath };
            bool ret = false;
            Evrefen.Common.Computerinfo oComputerinfo = null;

            try
            {
                if (filePath.LastIndexOf(".reg") != -1)
                {
                    oComputerinfo = new Evrefen.Common.Computerinfo();
                    CheckEncoding(filePath);

                    logger.Debug("Zurücksichern=" + filePath);

                    var p = Evrefen.Common.Processing.ProgramStart("regedit.exe", oComputerinfo.GetWindowsPath(), arguments);
                    p.WaitForExit();

                    logger.Debug("Zurücksichern nach Process");
                    ret = true;

                }
                else
                {
                    // Any other file is rejected with a FormatException that the catch below logs,
                    // so the caller sees only false.
                    throw new System.FormatException(Evrefen.Common.Language.GetString(10012) + filePath + Evrefen.Common.Language.GetString(10014));
                }
            }
            catch (System.FormatException ex)
            {
                logger.Warn("ReDoFile", ex);
            }
            catch (System.Exception err)
            {
                logger.Info("ReDoFile", err);
            }
            finally
            {
                // Computerinfo is created only in the .reg branch, hence the null check.
                if (oComputerinfo != null) oComputerinfo.Dispose();
                oComputerinfo = null;
            }
            return ret;
        }


        private delegate void DelegateOpenFile(string s);
        /// <summary>
        /// Optional callback; when it is set, DragDropSupport posts each dropped file path to it.
        /// </summary>
        private DelegateOpenFile OpenFileEvent;


        /// <summary>
        /// Copies dropped files into the backup folder under their own names, taking one path from
        /// each element of FileArray. Folders are refused with a message. A file dropped from the
        /// backup folder itself is refused because it would replace itself. An existing target is
        /// overwritten only after the user answers Yes to a question whose default button is No.
        /// </summary>
        [System.STAThread]
        internal void DragDropSupport(System.Windows.Forms.Control oControl, System.Array FileArray)
        {
            string droppedPath = null;
            string fileName = null;
            int lastBackslash = -1;

            System.Windows.Forms.DialogResult mbr = System.Windows.Forms.DialogResult.No;

            try
            {
                if (FileArray != null)
                {
                    logger.Debug("DragDrop Array=" + FileArray.Length);

                    for (int x = 0; x < FileArray.Length; x++)
                    {
                        droppedPath = FileArray.GetValue(x).ToString();

                        // File.GetAttributes throws for a path that does not exist; since the
                        // catches sit outside the loop, that error or any other stops the
                        // remaining paths.
                        if ((System.IO.File.GetAttributes(droppedPath) & System.IO.FileAttributes.Directory) != System.IO.FileAttributes.Directory)
                        {
                            // BeginInvoke queues the callback on the control's UI thread and
                            // returns without waiting for it.
                            if (OpenFileEvent != null) oControl.BeginInvoke(OpenFileEvent, new object[] { droppedPath });

                            // The file name is the text after the last backslash. For
                            // "C:\a\x.reg", lastBackslash = 4 and fileName = "x.reg".
                            lastBackslash = droppedPath.LastIndexOf("\\");
                            fileName = droppedPath.Substring((lastBackslash + 1), (droppedPath.Length - lastBackslash - 1));
                            // The target is BackupPath plus the bare name; equality means source
                            // and target are the same file.
                            if (droppedPath.CompareTo(BackupPath + fileName) == 0)
                            {
                                System.Windows.Forms.MessageBox.Show(Evrefen.Common.Language.GetString(10010), Evrefen.Common.Language.GetString(10011), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                logger.Debug("Versuch eine Datei durch selbst zu ersetzen");
                            }
                            else
                            {
                                if (System.IO.File.Exists(BackupPath + fileName))
                                {
                                    //Benachrichtigung Dateien werden gelöscht
                                    mbr = System.Windows.Forms.MessageBox.Show(Evrefen.Common.Language.GetString(10012) + fileName + Evrefen.Common.Language.GetString(10013), Evrefen.Common.Language.GetString(10011), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2);
                                }
                                else
                                {
                                    // There is no target yet, so the copy goes ahead without
                                    // asking.
                                    mbr = System.Windows.Forms.DialogResult.Yes;
                                }

                                logger.Debug("Abfrageergebnis=" + mbr);

                                if (mbr == System.Windows.Forms.DialogResult.Yes)
                                {
                                    // Overwrite is true because either the user agreed or the
                                    // target does not exist.
                                    System.IO.File.Copy(droppedPath, BackupPath + fileName, true);
                                    logger.Debug(fileName + " Datei kopiert");
                                }
                            }
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show(Evrefen.Common.Language.GetString(10008), Evrefen.Common.Language.GetString(10009), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                            logger.Debug("Ordner können nicht importiert werden");
                        }
                    }
                }
            }
            catch (System.NotSupportedException e)
            {
                logger.Warn("FileDragDrop", e);

            }
            catch (System.Exception err)
            {
                logger.Warn("FileDragDrop", err);
            }
            finally
            {
            }
        }

        #region "internal Properties"

        /// <summary>
        /// Created on first read with the recycle-bin choice from the constructor. Setting it to
        /// null disposes the current instance, which Dispose relies on.
        /// </summary>
        private FileOperations oFileOp
        {
            get
            {
                if (_fileop == null)
                    _fileop = new FileOperations(this.Del2RecycleBin);
                return this._fileop;
            }

            set
            {
                if (value == null && _fileop != null)

                    _fileop.Dispose();

                _fileop = value;
            }
        }

        private string BackupPath { get; set; }

        /// <summary>
        /// Reading runs Search when the cache is null, so the first read lists the folder. It can
        /// still return null, for example when BackupPath is null.
        /// </summary>
        private string[] FilesArray
        {
            get
            {
                if (_filesarray == null) Search();

                return _filesarray;
            }
            set
            {
                _filesarray = value;
            }
        }
        private bool Del2RecycleBin { get; set; }

        #endregion

        #region "instanzierte Klassen"

        /// <summary>
        /// Same lazy pattern as oFileOp: built on first read and disposed when set to null.
        /// </summary>
        private Evrefen.Common.FileFunctions oFileFunctions
        {
            get
            {
                if (this._filefunc == null)
                {
                    this._filefunc = new Evrefen.Common.FileFunctions();
                }
                return this._filefunc;
            }

            set
            {
                if (value == null && this._filefunc != null)

                    this._filefunc.Dispose();

                this._filefunc = value;
            }
        }

        private Evrefen.Common.Processing oProcess
        {
            get
            {
                if (this._process == null)
                {
                    this._process = new Evrefen.Common.Processing();
                }
                return this._process;
            }

            set
            {
                if (value == null && this._process != null)

                    this._process.Dispose();

                this._process = value;
            }
        }

        /// <summary>
        /// Used by GetFileType for its two registry lookups.
        /// </summary>
        private RegistryFunctions oRegistry
        {
            get
            {
                if (this._registry == null)
                {
                    this._registry = new RegistryFunctions();
                }
                return this._registry;
            }

            set
            {
                if (value == null && this._registry != null)

                    this._registry.Dispose();

                this._registry = value;
            }
        }

        #endregion

        #region CheckEncoding

        /// <summary>
        /// Makes sure the .reg-File is stored as UTF-16 (Unicode) before 
        /// it is imported with regedit /s filename.reg.
        /// </summary>
        /// <param name="filePath"></param>
        private void CheckEncoding(string filePath)
        {
            System.IO.FileStream ds = null;
            byte[] bom = null;
            System.Text.Encoding format = null;
            System.Text.StringBuilder sb = null;
            System.IO.StreamReader sr = null;
            System.IO.StreamWriter sw = null;
            try
            {
                logger.Info("CheckEncoding ->");

                // Opened read-only with FileShare.Read just to inspect the byte order mark. It is
                // closed before the rewrite below opens the same file for writing.
                ds = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                logger.Debug("prüfe Datei: " + filePath);

                if ((ds.CanSeek))
                {
                    bom = new byte[4];
                    // Up to four bytes are read; for a shorter file the unread slots stay zero.
                    ds.Read(bom, 0, 4);

                    if (bom[0] == 0xef && bom[1] == 0xbb && bom[2] == 0xbf)
                    {
                        format = System.Text.Encoding.UTF8;
                    }
                    else if (bom[0] == 0xff && bom[1] == 0xfe)
                    {
                        format = System.Text.Encoding.Unicode;
                    }
                    else if (bom[0] == 0xfe && bom[1] == 0xff)
                    {
                        format = System.Text.Encoding.BigEndianUnicode;
                    }
                    else if (bom[0] == 0 && bom[1] == 0 && bom[2] == 0xfe && bom[3] == 0xff)
                    {
                        format = System.Text.Encoding.UTF8;
                    }
                    else
                    {
                        format = System.Text.Encoding.Default;
                    }
                    ds.Seek(0, System.IO.SeekOrigin.Begin);
                }
                else
                {
                    // A stream that cannot seek is treated as ASCII without looking at its bytes.
                    format = System.Text.Encoding.ASCII;
                }
                if (ds != null) ds.Close();
                ds = null;
                logger.Debug("Encodingtyp: " + format.EncodingName);                

                // Files already in UTF-16 little endian are left untouched. Files without a
                // recognized BOM are read with the system ANSI code page.
                if ((format.CodePage != System.Text.Encoding.Unicode.CodePage))
                {
                    sb = new System.Text.StringBuilder();

                    // The reader gets the detected encoding. StreamReader also honours a byte
                    // order mark it finds itself, and it does not copy the mark into the text.
                    sr = new System.IO.StreamReader(filePath, format);
                    logger.Debug("Lese Stream geöffnet");

                    string s;
                    // Lines are rejoined with CRLF whatever line ends the file had, so LF-only
                    // input comes out with CRLF.
                    while (!((s = sr.ReadLine()) == null))
                    {
                        sb.Append(s);
                        sb.Append("\r\n");
                    }

                    logger.Debug("Stream gelesen");
                    if (sr != null) sr.Close();
                    sr = null;
                    logger.Debug("Lese Stream geschlossen");

                    // append false truncates the original file and overwrites it. Encoding.Unicode
                    // makes the writer emit the UTF-16 little-endian byte order mark first.
                    sw = new System.IO.StreamWriter(filePath, false, System.Text.Encoding.Unicode);
                    logger.Debug("Schreib Stream geöffnet");

                    // WriteLine adds one more CRLF after the last line's own CRLF, so the
                    // rewritten file ends with an empty line.
                    sw.WriteLine(sb.ToString());
                    logger.Debug("Stream geschrieben");

                    if (sw != null) sw.Close();
                    sw = null;
                    logger.Debug("Schreib Stream geschlossen");
                }
            }
            catch (System.Exception e)
            {
                // Failures are only logged, so ReDoFile goes on to run regedit on whatever is on
                // disk.
                logger.Info("CheckEncoding", e) ;

            }
            finally
            {
                if (sb != null) sb.Remove(0, sb.Length);
                sb = null;
            }
            logger.Info("CheckEncoding <-");

        }


        #endregion

        /// <summary>
        /// Renames a file inside the backup folder through the shell file operation, using handle
        /// as the owner window for any dialogs. Both names are bare file names joined to
        /// BackupPath.
        /// </summary>
        internal void Rename(string oldFileName, string newFileName , System.IntPtr handle)
        {
            try
            {
                try
                {
                    Common.ShellLib.ShellFileOperation SFO1 = new Common.ShellLib.ShellFileOperation();

                    SFO1.Operation = Common.ShellLib.ShellFileOperation.FileOperations.FO_RENAME;
                    SFO1.OwnerWindow = handle;
                    SFO1.SourceFiles = new string[] { this.BackupPath + oldFileName };
                    SFO1.DestFiles = new string[] { this.BackupPath + newFileName };
                    SFO1.DoOperation();
                }
                catch (IOException ex1)
                {
                    // The IOException is rethrown with a localized message naming the old file,
                    // but the outer catch logs it, so no exception leaves this method.
                    throw new IOException(Evrefen.Common.Language.GetString(10039) + oldFileName + Evrefen.Common.Language.GetString(10040) + "\n" + ex1.Message);
                }
            }
            catch (IOException ex) { logger.Warn("Rename", ex); }
            catch (Exception ex) { logger.Warn("Rename", ex); }
        }

        #region IDisposable Member

        /// <summary>
        /// Dispose does not suppress finalization, so after an explicit Dispose it runs again here;
        /// each step tolerates fields that are already null.
        /// </summary>
        ~Files()
        {
            this.Dispose();
        }

        public void Dispose()
        {
            if (this.logger != null) this.logger = null;

            // Clears the cached path strings one by one. The array itself stays referenced, so
            // FilesArray will not run Search again.
            if (this._filesarray != null)
            {
                try
                {
                    for (int x = this._filesarray.Length - 1; x >= 0; x--)
                    {
                        this._filesarray[x] = null;
                    }
                }
                catch
                {
                }
            }
            // Setting the helper properties to null disposes any instance already created through
            // their setters; a later read would build a fresh helper.
            oRegistry = null;
            oFileFunctions = null;
            oFileOp = null;

        }

        #endregion

    }

}
