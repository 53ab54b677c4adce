/*
 * Copies a profile's file list into a dated folder on disk on a background thread, with pause,
 * resume, stop and cleanup of partial results. Start hands work to a BackgroundWorker, which
 * resets state, checks that the drive exists and is ready, and runs CopyFiles. CopyFiles analyses
 * the files and checks free space. It then copies or zips each file under RestorePath, records
 * each result in RestoreProfile, and finally saves that profile as the restore XML beside the
 * folder. Break and Restart pause and resume through the shared IsBreak flag and CopiedIndex, and
 * Stop sets IsStopped so the copy loop deletes its output. Reset clears the cached path and
 * profile so the next run gets a new folder.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.ComponentModel;

using Evrefen.Common;
using Evrefen.Controls;
using Evrefen.SysBackup.Resources;
using Evrefen.SysBackup.Data;

using Trace = Evrefen.Common.Trace;

namespace Evrefen.SysBackup.Worker
{
    public class BackupOnDisk : AbstractWorker, IDisposable
    {
        #region Fields

        /// <summary>
        /// Built lazily by RestoreProfile and cleared by Reset; it collects the entries that are
        /// written to the restore XML.
        /// </summary>
        private Profile _restoreProfile = null;

        private string _restorePath = null;

        #endregion

        #region Properties

        /// <summary>
        /// Every read copies the settings from WorkerProfile again, sets CreateDate to now, and
        /// calls PwdGenerator.Generate to store a new EncryptedPassword. The BackupFileList
        /// collected so far survives because the same object is reused until Reset. CopyFiles reads
        /// this property several times per file.
        /// </summary>
        public override Profile RestoreProfile
        {
            get
            {
                if (_restoreProfile == null)
                {
                    _restoreProfile = new Profile();
                }

                _restoreProfile.BackupPath = WorkerProfile.BackupPath;
                _restoreProfile.Compress = WorkerProfile.Compress;
                _restoreProfile.CreateDate = DateTime.Now;
                _restoreProfile.Description = WorkerProfile.Description;
                _restoreProfile.Name = WorkerProfile.Name;
                _restoreProfile.OnlyNewOrChangedFiles = WorkerProfile.OnlyNewOrChangedFiles;
                _restoreProfile.ProfilePath = WorkerProfile.ProfilePath;
                _restoreProfile.Tag = WorkerProfile.Tag;
                _restoreProfile.Type = ProfileType.User;

                PwdGenerator.Generate();
                _restoreProfile.EncryptedPassword = PwdGenerator.EncryptedPassword;

                Trace.WriteLine(null, TraceLevel.Verbose, "Password saved");

                return _restoreProfile;
            }
        }

        /// <summary>
        /// Builds "&lt;Name&gt;&lt;DateTimeExtension&gt;.xml"; CopyFiles saves the restore profile
        /// under this name.
        /// </summary>
        public override string RestoreFile
        {
            get
            {
                return String.Format("{0}{1}.xml", WorkerProfile.Name, DateTimeExtension);
            }
        }

        /// <summary>
        /// Unlike RestorePath this is not cached, so it is rebuilt from the current profile values
        /// on each read.
        /// </summary>
        public override string RestoreFilePath
        {
            get { return String.Format("{0}{1}", Helper.CorrectPath(WorkerProfile.BackupPath), RestoreFile); }
        }

        public override string RestorePath
        {
            get 
            {
                // Cached on first read until Reset, so copying, resuming and cleanup of one run all
                // use the same folder: "<BackupPath><Name><DateTimeExtension>\".
                if (_restorePath == null)
                {
                    _restorePath = String.Format("{0}{1}{2}\\", Helper.CorrectPath(WorkerProfile.BackupPath), WorkerProfile.Name, DateTimeExtension);
                }

                return _restorePath; 
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// All state is held by the base worker; nothing extra is set up here.
        /// </summary>
        public BackupOnDisk(IFrameBase frame, Profile profile)
            : base(frame, profile)
        {
        }

        /// <summary>
        /// Runs Dispose, and so Reset, when the object is collected without being disposed.
        /// </summary>
        ~BackupOnDisk()
        {
            Dispose();
        }

        #endregion
                
        #region Public Methods

        /// <summary>
        /// Replaces the worker's profile before starting, so the run uses the passed profile.
        /// </summary>
        public void Start(Profile profile)
        {
            WorkerProfile = profile;
            Start();
        }

        /// <summary>
        /// Each call creates a new BackgroundWorker, so the copy runs off the calling thread and
        /// its outcome is reported only through the worker's events.
        /// </summary>
        public override void Start()
        {
            BackgroundWorker worker = new BackgroundWorker();

            worker.DoWork += new DoWorkEventHandler(Start);
            worker.RunWorkerAsync();            
        }

        /// <summary>
        /// Reset comes first so that the cached RestorePath and RestoreProfile from an earlier run
        /// are dropped before this run reads them. A missing or unready drive raises OnCancelled
        /// and returns before any files are touched.
        /// </summary>
        private void Start(object sender, DoWorkEventArgs e)
        {
            try
            {
                Trace.WriteLine(null, TraceLevel.Info, "Start ->");

                Reset();
                OnStarted(EventArgs.Empty);

                Message(ProtocolType.Info, String.Format(Evrefen.SysBackup.Resources.strings.DriveAnalysing, WorkerProfile.BackupDrive));
                System.Windows.Forms.Application.DoEvents();

                Trace.WriteLine(null, TraceLevel.Verbose, String.Format("Backup drive: {0}", WorkerProfile.BackupDrive));
                Trace.WriteLine(null, TraceLevel.Verbose, String.Format("backup path: {0}", RestorePath));
                Trace.WriteLine(null, TraceLevel.Verbose, String.Format("Disk size: {0}", AvailableDiskSize));
                Trace.WriteLine(null, TraceLevel.Verbose, String.Format("Disksize: {0}", FormatedAvailableDiskSize));

                Message(ProtocolType.Info, String.Format(Evrefen.SysBackup.Resources.strings.FreeDiskSpaceOnTarget, FormatedAvailableDiskSize));

                // Normalised before CopyFiles, which saves the restore XML into this path.
                WorkerProfile.BackupPath = Helper.CorrectPath(WorkerProfile.BackupPath);
                
                if (!Frame.Windows.ExistsDrive(WorkerProfile.BackupDrive))
                {
                    Message(ProtocolType.Error, Evrefen.SysBackup.Resources.strings.BackupDriveNotFound);
                    OnCancelled(EventArgs.Empty);

                    return;
                }

                if (!Frame.Windows.DriveIsReady(WorkerProfile.BackupDrive))
                {
                    Message(ProtocolType.Error, Evrefen.SysBackup.Resources.strings.BackupDriveNotReady);
                    OnCancelled(EventArgs.Empty);

                    return;
                }

                // After CopyFiles, a finished or stopped run is reset, and a paused run returns
                // with its state kept for Restart. Any other outcome raises OnFinish.
                CopyFiles();

                if (IsFinished || IsStopped)
                {
                    Reset();
                    return;
                }
                else if (IsBreak)
                {
                    return;
                }

                OnFinish(EventArgs.Empty);
            }
            catch(Exception exception)
            {
                // Any unhandled error removes the partial backup folder and restore XML before
                // reporting the critical error.
                Message(ProtocolType.Error, exception.Message);
                Trace.WriteLine(null, TraceLevel.Error, exception);

                DeleteCopiedFiles();
                OnCriticalError(new EventArgs<Exception>(exception));
            }
            finally
            {
                Trace.WriteLine(null, TraceLevel.Info, "Start <-");
            }
        }

        /// <summary>
        /// Resumes on a new BackgroundWorker without calling Reset, so the cached RestorePath,
        /// RestoreProfile and CopiedIndex carry over into CopyFiles.
        /// </summary>
        public override void Restart()
        {
            BackgroundWorker worker = new BackgroundWorker();

            worker.DoWork += new DoWorkEventHandler(Restart);
            worker.RunWorkerAsync();  
        }

        private void Restart(object sender, DoWorkEventArgs e)
        {
            try
            {
                Trace.WriteLine(null, TraceLevel.Info, "Restart ->");

                // Because IsBreak is cleared before CopyFiles, the file analysis in CopyFiles runs
                // again before the loop skips ahead to CopiedIndex.
                IsBreak = false;
                IsRunning = true;

                CopyFiles();

                if (IsFinished || IsStopped)
                {
                    Reset();
                    return;
                }
                else if (IsBreak)
                {
                    return;
                }

                OnFinish(EventArgs.Empty);
            }
            catch (Exception exception)
            {
                Message(ProtocolType.Error, exception.Message);
                Trace.WriteLine(null, TraceLevel.Error, exception);

                DeleteCopiedFiles();
                OnCriticalError(new EventArgs<Exception>(exception));
            }
            finally
            {
                Trace.WriteLine(null, TraceLevel.Info, "Restart <-");
            }
        }

        /// <summary>
        /// Toggles pause and does nothing once the run has finished. The first call sets IsBreak,
        /// so the copy loop returns at its next entry, and OnBreaked is raised. The next call
        /// clears IsBreak and resumes through Restart.
        /// </summary>
        public override void Break()
        {
            if (IsFinished)
                return;

            IsBreak = !IsBreak;
            IsRunning = false;

            if (!IsBreak)
            {
                Message(ProtocolType.Info, Evrefen.SysBackup.Resources.strings.BackupRestart);
                Restart();
            }
            else
            {
                OnBreaked(EventArgs.Empty);
            }
        }

        public override void Stop()
        {
            // Running and pause flags are cleared even when already finished. The stop flag is
            // picked up by the copy loop, which then deletes what was copied; a paused run has no
            // copy loop left, so its copies are deleted here.
            IsRunning = false;
            if (IsBreak)
                DeleteCopiedFiles();
            IsBreak = false;

            if (IsFinished)
                return;

            IsStopped = true;
            OnStopped(EventArgs.Empty);
        }

        /// <summary>
        /// Drops the cached restore profile, its file list and the cached RestorePath, so the next
        /// read builds a new folder name. The remaining flags are reset by the base class.
        /// </summary>
        public override void Reset()
        {
            if (_restoreProfile != null && _restoreProfile.BackupFileList != null)
            {
                _restoreProfile.BackupFileList.Clear();
            }

            _restoreProfile = null;
            _restorePath = null;

            base.Reset();
            GC.Collect();
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// copyedFiles counts every list entry walked and drives progress and the resume point.
        /// index counts only the files actually written and is reported in the closing message.
        /// </summary>
        private void CopyFiles()
        {
            int copyedFiles = 0;
            int index = 0;

            Trace.WriteLine(null, TraceLevel.Info, "CopyFiles ->");

            // File analysis and the option messages run only when not paused.
            if (!IsBreak)
            {
                if (WorkerProfile.Compress)
                {
                    Message(ProtocolType.OK, Evrefen.SysBackup.Resources.strings.CompressionActive);
                }

                if (WorkerProfile.OnlyNewOrChangedFiles)
                {
                    Message(ProtocolType.OK, Evrefen.SysBackup.Resources.strings.OnlyNewAndChangedFiles);
                }

                Message(ProtocolType.Info, Evrefen.SysBackup.Resources.strings.PleaseWaitForFileAnalysing);
                FindFilesToBackup(WorkerProfile.OnlyNewOrChangedFiles);
            }

            // Free space is compared with the compressed or the uncompressed total, depending on
            // the profile's Compress setting. A shortfall cancels the run before the folder is
            // created.
            if ((WorkerProfile.Compress && AvailableDiskSize < BackupSizeCompressed) ||
                (!WorkerProfile.Compress && AvailableDiskSize < BackupSize))
            {
                Message(ProtocolType.Error, Evrefen.SysBackup.Resources.strings.NotEnoughDiskSpace1);
                OnCancelled(EventArgs.Empty);

                return;
            }

            // The first read of RestorePath in a run caches the folder name used for the rest of
            // the run.
            if (!Directory.Exists(RestorePath))
            {
                Trace.WriteLine(null, TraceLevel.Verbose, String.Format("create backup path: {0}", RestorePath));
                Directory.CreateDirectory(RestorePath);
            }

            Message(ProtocolType.Info, Evrefen.SysBackup.Resources.strings.CopyingStarted);

            foreach (BackupFile backupFile in WorkerProfile.BackupFileList)
            {
                // A stop deletes everything written and returns without saving the restore XML. A
                // pause returns without saving, leaving CopiedIndex for the resume.
                if (IsStopped)
                {
                    DeleteCopiedFiles();
                    return;
                }

                if (IsBreak)
                {
                    return;
                }

                // On resume, entries are skipped while the progress count is below CopiedIndex. For
                // example, CopiedIndex 3 skips the first three entries and sets the progress count to 3.
                if (CopiedIndex > 0 && CopiedIndex > copyedFiles)
                {
                    index++;
                    copyedFiles++;
                    continue;
                }

                OnProgress(new ProcessEventArgs(++copyedFiles, WorkerProfile.BackupFileList.Count, 0));
                // The resume point is the list position: every entry walked moves it, so a resume
                // skips exactly the entries handled before the pause.
                CopiedIndex = copyedFiles;

               // Folder entries advance progress and the resume point but are never copied
               // themselves.
               if (backupFile.Type == BackupElementType.Folder)
                {
                    continue;
                }

                // Entries whose source file no longer exists are passed over silently, though they
                // still count toward progress and CopiedIndex.
                FileInfo fileInfo = new FileInfo(backupFile.Name);

                if (fileInfo.Exists)
                {
                    OnCurrentCopiedFile(new EventArgs<FileInfo>(fileInfo));
                    System.Windows.Forms.Application.DoEvents();

                    try
                    {                        
                        // The clone records the source's current write time and size; its Name is
                        // later replaced with the destination path.
                        BackupFile tmpBackupFile = (BackupFile)backupFile.Clone();

                        tmpBackupFile.LastWriteDate = fileInfo.LastWriteTime;
                        tmpBackupFile.Size = fileInfo.Length;
                        tmpBackupFile.Type = BackupElementType.File;
                        tmpBackupFile.Name = backupFile.Name;

                        // CreateAndAddTemporaryPath's result is appended to RestorePath to form
                        // the target folder, and the source file name is appended to that folder.
                        string path = RestoreProfile.CreateAndAddTemporaryPath(backupFile.Name);
                        string newDirName = RestorePath + path;

                        string newFileName = newDirName + Path.GetFileName(backupFile.Name);

                        // In incremental mode, a file counts as unchanged only when all three
                        // hold: the last backup has an entry for this source, that entry's stored
                        // copy still exists, and its recorded write time equals the source's. The
                        // old entry is then added to this restore profile instead of copying, so
                        // it points at the earlier backup's copy. index is not incremented for it.
                        if (WorkerProfile.OnlyNewOrChangedFiles && LastBackupProfile != null && LastBackupProfile.BackupFileList != null)
                        {
                            BackupFile lastBackupFile = LastBackupProfile.BackupFileList.FindByFileName(LastBackupProfile, backupFile.Name);

                            if (lastBackupFile != null &&
                                File.Exists(lastBackupFile.Name) &&                                
                                lastBackupFile.LastWriteDate == fileInfo.LastWriteTime)
                            {
                                RestoreProfile.BackupFileList.Add(lastBackupFile);
                                continue;
                            }
                            else
                            {
                                OnCurrentCopiedStatus(new StringReturnEventArgs(Evrefen.SysBackup.Resources.strings.Analysis));
                            }
                        }

                        if (!Directory.Exists(newDirName))
                        {
                            Directory.CreateDirectory(newDirName);
                        }
                        
                        OnCurrentCopiedStatus(new StringReturnEventArgs(Evrefen.SysBackup.Resources.strings.Copying));

                        if (WorkerProfile.Compress)
                        {
                            // Compressed copies get the ".sbp" suffix and are zipped with the
                            // restore profile's decrypted password. Both the compressed and the
                            // original size are reported.
                            newFileName += ".sbp";

                            long
                                compressedFileSize = FastZip.CreateZip(newFileName, backupFile.Name, RestoreProfile.DecryptedPassword);

                            OnCurrentCopiedSizeCompressed(new EventArgs<long>(compressedFileSize));
                            OnCurrentCopiedSize(new EventArgs<long>(fileInfo.Length));
                        }
                        else
                        {
                            OnCurrentCopiedSize(new EventArgs<long>(fileInfo.Length));
                            // File.Copy does not overwrite, so an existing target raises an
                            // IOException, which the handler below reports as a warning.
                            File.Copy(backupFile.Name, newFileName);
                        }

                        // Counts only successful copies; the resume point moved with the entry above.
                        index = index + 1;

                        tmpBackupFile.Name = newFileName;
                        RestoreProfile.BackupFileList.Add(tmpBackupFile);
                    }
                    catch (FileLoadException fileLoadException)
                    {
                        Message(ProtocolType.Warn, fileLoadException.Message);
                        Trace.WriteLine(null, TraceLevel.Error, fileLoadException);
                    }
                    catch (IOException ioException)
                    {
                        Message(ProtocolType.Warn, ioException.Message);
                        Trace.WriteLine(null, TraceLevel.Error, ioException);
                    }
                    catch(Exception exception)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, exception);
                    }
                    finally
                    {
                        GC.Collect();
                    }
                }
            }

            Message(ProtocolType.OK, Evrefen.SysBackup.Resources.strings.CopyingFinished);
            Message(ProtocolType.Info, String.Format(Evrefen.SysBackup.Resources.strings.FilesCountBackupFinish, index));

            // The restore XML is saved into BackupPath under RestoreFile, which is the path
            // DeleteCopiedFiles later removes.
            RestoreProfile.ProfileFileName = RestoreFile;
            RestoreProfile.ProfilePath = WorkerProfile.BackupPath;

            Profile.Save(RestoreProfile, WorkerProfile.BackupPath);

            Trace.WriteLine(null, TraceLevel.Info, "CopyFiles <-");
        }

        /// <summary>
        /// Removes the restore folder with all its contents and the restore XML. Failures here are
        /// only logged as warnings, so cleanup never throws to the caller.
        /// </summary>
        private void DeleteCopiedFiles()
        {
            try
            {
                Message(ProtocolType.Info, Evrefen.SysBackup.Resources.strings.RemoveCancelledBackup);

                if (Directory.Exists(RestorePath))
                {
                    Directory.Delete(RestorePath, true);
                }

                if (File.Exists(RestoreFilePath))
                {
                    File.Delete(RestoreFilePath);
                }
            }
            catch (Exception exception)
            {
                Trace.WriteLine(null, TraceLevel.Warning, exception);
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Swallows any exception from Reset, because this also runs from the finalizer, where an
        /// exception must not escape.
        /// </summary>
        public void Dispose()
        {
            try
            {
                Reset();
            }
            catch
            {
            }
            finally
            {
                GC.Collect();
            }
        }

        #endregion        
    }
}
