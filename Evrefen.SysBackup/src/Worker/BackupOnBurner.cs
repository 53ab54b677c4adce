/*
 * Backs up a profile's files to a CD. It copies or compresses each file into a temporary folder on
 * the fixed drive with the most free space, registers each cached file with an XPBurnCD recorder
 * under its disc path, then writes a restore profile and records the disc. Start hands the work to
 * a BackgroundWorker, whose handler checks the OS, recorder, free disc space and medium, runs
 * FilesCaching and calls RecordDisc. Burn progress and completion come back through the recorder's
 * events, and BurnComplete resets the worker and raises OnFinish. The recorder, cache drive, cache
 * folder, restore profile and restore path are built lazily on first use. Reset drops the restore
 * profile and path; BurnComplete and Dispose drop the recorder.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;

using XPBurn;

using Evrefen.Common;
using Evrefen.SysBackup.Data;

namespace Evrefen.SysBackup.Worker
{
    /// <summary>
    /// Cannot be paused, since CanBreak is false and Break does nothing, and Restart always throws.
    /// A run ends only through Stop, which cancels the recorder and deletes the cache.
    /// </summary>
    public class BackupOnBurner : AbstractWorker, IDisposable
    {
        /// <summary>
        /// Created on the first read of CDBurner and set to null after a burn completes and on
        /// Dispose, so the next read builds a new recorder and attaches its handlers again.
        /// </summary>
        private XPBurn.XPBurnCD _burner = null;

        /// <summary>
        /// Passed to RecordDisc with _simulate as the first argument and _ejectAfterBurn as the
        /// second.
        /// </summary>
        private bool _ejectAfterBurn = false;
        private bool _simulate = false;
        /// <summary>
        /// Built on the first read of RestoreProfile and kept, together with the BackupFileList it
        /// collects, until Reset sets it to null.
        /// </summary>
        private Profile _restoreProfile = null;
        /// <summary>
        /// Chosen once by CacheDrive and never cleared, so a later run on the same instance uses
        /// the same drive even if free space has changed.
        /// </summary>
        private DriveInfo _cacheDrive = null;
        /// <summary>
        /// Set once by CachePath and never cleared. Reset and Stop delete the folder but keep the
        /// name, so the next run recreates the same folder.
        /// </summary>
        private string _cachePath = null;
        private string _restorePath = null;
        /// <summary>
        /// False only while FilesCaching runs. ClearCacheFiles loops until it is true; it is set
        /// back to true by the normal end of FilesCaching, by the stop check in its loop and by
        /// Reset.
        /// </summary>
        private bool _cachingFinish = false;

        public event EventHandler ClosingDisk;

        /// <summary>
        /// Raised when the recorder reports that it is closing the disc; the estimated seconds from
        /// the recorder are not passed on.
        /// </summary>
        protected virtual void OnClosingDisk(EventArgs e)
        {
            if (ClosingDisk != null)
                ClosingDisk(this, e);
        }

        private XPBurnCD CDBurner
        {
            get
            {
                if (_burner == null)
                {
                    _burner = new XPBurn.XPBurnCD();
                    // With no BackupDrive in the profile the first listed recorder is used; if the
                    // list is empty, BurnerDrive is not set at all.
                    if (WorkerProfile.BackupDrive == null)
                    {
                        if (_burner.RecorderDrives.Count > 0)
                        {
                            _burner.BurnerDrive = _burner.RecorderDrives[0].ToString();
                        }
                    }
                    else
                    {
                        // If no recorder matches, the loop ends with the last recorder it could
                        // select still set as BurnerDrive.
                        for (int i = 0; i < _burner.NumberOfDrives; i++)
                        {
                            try
                            {
                                // Selects each recorder in turn and compares the first two characters
                                // of its drive letter, such as "E:", ignoring case; the matching one
                                // stays selected. An exception here is swallowed so the loop moves on.
                                _burner.BurnerDrive = _burner.RecorderDrives[i].ToString();
                                if (_burner.DriveLetter.Substring(0, 2).Equals(WorkerProfile.BackupDrive, StringComparison.InvariantCultureIgnoreCase))
                                {
                                    break;
                                }
                            }
                            catch { }
                        }
                    }

                    // Handlers are attached once per recorder instance; because BurnComplete drops
                    // the instance, each new recorder gets its own set.
                    _burner.PreparingBurn += CDBurner_PreparingBurn;
                    _burner.AddProgress += CDBurner_AddProgress;
                    _burner.BlockProgress += CDBurner_BlockProgress;
                    _burner.ClosingDisc += CDBurner_ClosingDisc;
                    _burner.BurnComplete += CDBurner_BurnComplete;
                }

                return _burner;
            }
        }

        public bool IsBurnerAvailable
        {
            get
            {
                // Unavailable when no drive letter is reported or the IMAPI service is not
                // running; the trace lines record both values for diagnosis.
                if (string.IsNullOrEmpty(CDBurner.DriveLetter) || !CDBurner.IsIMAPIServiceActivated)
                {
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "IsBurnerAvailable ->");
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, string.Format("Laufwerk {0}", CDBurner.DriveLetter));
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, string.Format("IMAPI {0}", CDBurner.IsIMAPIServiceActivated));
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "IsBurnerAvailable <-");
                    return false;
                }

                return true;
            }
        }
                
        public override bool CanBreak
        {
            get
            {
                return false;
            }
        }

        public bool Simulate
        {
            get { return _simulate; }
            set { _simulate = value; }
        }

        public bool EjectAfterBurn
        {
            get { return _ejectAfterBurn; }
            set { _ejectAfterBurn = value; }
        }

        public string VolumeName
        {
            get
            {
                // Reading this creates and configures the recorder if none exists yet.
                return CDBurner.VolumeName;
            }
        }

        /// <summary>
        /// Each read copies the current WorkerProfile settings onto the same cached instance,
        /// stamps CreateDate with the current time, sets Type to User and calls
        /// PwdGenerator.Generate before storing its EncryptedPassword. BackupFileList is not
        /// touched here, so files added during caching accumulate across reads.
        /// </summary>
        public override Profile RestoreProfile
        {
            get
            {
                if (_restoreProfile == null)
                    _restoreProfile = new Profile();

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

                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "Passwort saved");

                return _restoreProfile;
            }
        }

        public override string RestoreFile
        {
            get
            {
                // Recomputed from the clock on every read, so reads in different seconds give
                // different names. Parts are not zero-padded: hour 1 with minute 23 and hour 12
                // with minute 3 both produce 123.
                return string.Format("{0}_{1}{2}{3}_{4}{5}{6}.xml",
                        WorkerProfile.Name,
                        DateTime.Now.Year,
                        DateTime.Now.Month,
                        DateTime.Now.Day,
                        DateTime.Now.Hour,
                        DateTime.Now.Minute,
                        DateTime.Now.Second);
            }
        }

        public override string RestoreFilePath
        {
            get
            {
                // Joins the profile's backup path with a freshly computed RestoreFile name.
                return string.Format("{0}{1}",
                        Helper.CorrectPath(WorkerProfile.BackupPath),
                        RestoreFile);
            }
        }

        /// <summary>
        /// Unlike RestoreFile, the name is fixed on the first read and kept until Reset; it ends
        /// with a backslash.
        /// </summary>
        public override string RestorePath
        {
            get
            {
                if (_restorePath == null)
                {
                    _restorePath = string.Format("{0}{1}_{2}{3}{4}_{5}{6}{7}\\",
                        Helper.CorrectPath(WorkerProfile.BackupPath),
                        WorkerProfile.Name,
                        DateTime.Now.Year,
                        DateTime.Now.Month,
                        DateTime.Now.Day,
                        DateTime.Now.Hour,
                        DateTime.Now.Minute,
                        DateTime.Now.Second);
                }
                return _restorePath;
            }
        }

        /// <summary>
        /// On the first call, picks the ready fixed drive with the largest AvailableFreeSpace. The
        /// -1 start value marks that no drive has been taken yet, and on a tie the earlier drive is
        /// kept because the comparison is strict. With no ready fixed drive it returns null.
        /// </summary>
        private DriveInfo CacheDrive
        {
            get
            {
                long max = -1;
                if (_cacheDrive == null)
                {
                    foreach (DriveInfo drive in DriveInfo.GetDrives())
                    {
                        if (drive != null &&
                            drive.DriveType == DriveType.Fixed &&
                            drive.IsReady)
                        {
                            if (max == -1)
                            {
                                max = drive.AvailableFreeSpace;
                                _cacheDrive = drive;
                            }
                            else if (max < drive.AvailableFreeSpace)
                            {
                                max = drive.AvailableFreeSpace;
                                _cacheDrive = drive;
                            }
                        }
                    }
                }
                return _cacheDrive;
            }
        }

        public string CachePath
        {
            get
            {
                // Draws random folder names at the cache drive root until one does not exist yet;
                // the result is then passed through Helper.CorrectPath.
                if (_cachePath == null)
                {
                    bool exists = true;
                    string path = CacheDrive.Name;
                    path = Helper.CorrectPath(path);
                    do
                    {
                        _cachePath = path + CreateCachePathName();
                        exists = Directory.Exists(_cachePath);
                    } while (exists);

                    _cachePath = Helper.CorrectPath(_cachePath);
                }
                return _cachePath;
            }
        }

        public BackupOnBurner(IFrameBase frame, Profile profile)
            : base(frame, profile)
        { }

        ~BackupOnBurner()
        {
            Dispose();
        }
        
        public override void Restart()
        {
            // A burn cannot be resumed; Restart always throws NotSupportedException with a
            // localized message.
            throw new NotSupportedException(Resources.strings.RestartOnBurningIsNotSupported);
        }

        public void Start(Profile profile)
        {
            // Later reads of WorkerProfile use the new profile, but a recorder or cache drive
            // already built for an earlier profile is kept.
            WorkerProfile = profile;
            Start();
        }

        public override void Start()
        {
            // Returns at once. The run continues on a BackgroundWorker thread and its outcome is
            // reported only through the worker's events; the BackgroundWorker is not kept in a
            // field.
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += Start;
            worker.RunWorkerAsync();
        }

        private void Start(object sender, DoWorkEventArgs e)
        {
            try
            {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, "Start ->");

                // Reset first discards the previous run's restore profile and restore path and
                // deletes any cache folder before anything is reported.
                Reset();
                OnStarted(EventArgs.Empty);
                Message(ProtocolType.Info, string.Format(Resources.strings.DriveAnalysing, WorkerProfile.BackupDrive));
                System.Windows.Forms.Application.DoEvents();
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, string.Format("Backup drive: {0}", WorkerProfile.BackupDrive));

                // Each early exit raises a final event before returning: OnStopped for an
                // unsupported OS and OnCancelled for the later checks. The protocol entry shows
                // the text with the \n\r pair replaced by a space.
                if (!Windows.IsXPOrLater)
                {
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, Resources.strings.BurningIsNotSupportedByOS);
                    Message(ProtocolType.Error, Resources.strings.BurningIsNotSupportedByOS.Replace("\n\r", " "));
                    OnStopped(EventArgs.Empty);
                    return;
                }

                if (!IsBurnerAvailable)
                {
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, string.Format(Resources.strings.BackupDriveNotFound, WorkerProfile.BackupDrive));
                    Message(ProtocolType.Error, string.Format(Resources.strings.BackupDriveNotFound, WorkerProfile.BackupDrive));
                    OnCancelled(EventArgs.Empty);
                    return;
                }

                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, string.Format("Burner: {0} {1}", CDBurner.BurnerName, CDBurner.RecorderType));
                Message(ProtocolType.Info, string.Format("{0} {1}", Resources.strings.BackupTarget, CDBurner.BurnerName));

                // A free size of zero is examined further to name the reason: a burn in progress,
                // an erase in progress, a stopped IMAPI service, or otherwise too little space.
                // Each of these cancels the run.
                AvailableDiskSize = CDBurner.FreeDiscSpace;
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, string.Format("Disksize: {0}", AvailableDiskSize));
                if (AvailableDiskSize == 0)
                {
                    if (CDBurner.IsBurning)
                    {
                        Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "Burner is burning");
                        Message(ProtocolType.Error, Resources.strings.BurnerIsBurning);
                        OnCancelled(EventArgs.Empty);
                        return;
                    }
                    if (CDBurner.IsErasing)
                    {
                        Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "Burner is erasing");
                        Message(ProtocolType.Error, Resources.strings.BurnerIsErasing);
                        OnCancelled(EventArgs.Empty);
                        return;
                    }
                    if (!CDBurner.IsIMAPIServiceActivated)
                    {
                        Message(ProtocolType.Error, string.Format(Resources.strings.BurnerServiceDisabled, CDBurner.IMAPIServiceDisplayName));
                        // A stopped service is reported twice, in the protocol and in a modal
                        // message box owned by the frame's form.
                        MessageBox.Show(Frame.Form,
                            string.Format(Resources.strings.BurnerServiceDisabledMessageBox, CDBurner.BurnerName, CDBurner.IMAPIServiceDisplayName)
                            , Resources.strings.Hint, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        OnCancelled(EventArgs.Empty);
                        return;
                    }
                    if (AvailableDiskSize == 0)
                    {
                        Message(ProtocolType.Error, string.Format(Resources.strings.NotEnoughSpaceOnCD, CDBurner.DriveLetter));
                        OnCancelled(EventArgs.Empty);
                        return;
                    }
                }
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, string.Format("Disk size: {0}", FormatedAvailableDiskSize));
                Message(ProtocolType.Info, string.Format(Resources.strings.FreeDiskSpaceOnTarget, FormatedAvailableDiskSize));
                WorkerProfile.BackupPath = Helper.CorrectPath(WorkerProfile.BackupPath);
                // Compares the disc's free space with the compressed or uncompressed backup size,
                // depending on the profile. When space is short, a recorder of type
                // RecorderTypeNotCDR cancels at once. Otherwise the user may quick-erase the
                // medium, and the run then continues without checking the size again.
                if ((WorkerProfile.Compress && AvailableDiskSize < BackupSizeCompressed) ||
                    (!WorkerProfile.Compress && AvailableDiskSize < BackupSize))
                {
                    Message(ProtocolType.Error, Resources.strings.NotEnoughDiskSpace1);
                    if (CDBurner.RecorderType == RecorderType.RecorderTypeNotCDR)
                    {
                        OnCancelled(EventArgs.Empty);
                        return;
                    }
                    if (DialogResult.Yes == MessageBox.Show(this.Frame.Form, Resources.strings.CDNotWritableEraseNow, Resources.strings.Question, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    {
                        Message(ProtocolType.Info, Resources.strings.CDIsErasing);
                        CDBurner.Erase(EraseKind.Quick);
                    }
                    else
                    {
                        OnCancelled(EventArgs.Empty);
                        return;
                    }
                }

                // Caching runs before the medium checks. If Stop sets IsStopped during caching,
                // Stop has already raised OnStopped, so this handler just returns.
                FilesCaching();
                if (IsStopped)
                    return;

                // After caching, the run is cancelled and the cached files are deleted in three
                // cases: a write-once medium that is not blank, a medium that is not writable, or
                // a medium that is not usable.
                if (CDBurner.MediaInfo.isWritable && !CDBurner.MediaInfo.isReadWrite && !CDBurner.MediaInfo.isBlank)
                {
                    Message(ProtocolType.Error, Resources.strings.CDNotEmptyInsertEmptyMedium);
                    OnCancelled(EventArgs.Empty);
                    ClearCacheFiles();
                    return;
                }
                else if (!CDBurner.MediaInfo.isWritable)
                {
                    Message(ProtocolType.Error, Resources.strings.CDNotWritableInsertEmptyMedium);
                    OnCancelled(EventArgs.Empty);
                    ClearCacheFiles();
                    return;
                }
                else if (!CDBurner.MediaInfo.isUsable)
                {
                    Message(ProtocolType.Error, Resources.strings.CDNotReadableInsertEmptyMedium);
                    OnCancelled(EventArgs.Empty);
                    ClearCacheFiles();
                    return;
                }
                Message(ProtocolType.Info, Resources.strings.BurnerIsBurning);


                // RecordDisc writes every file added through AddFile. The end of the burn is
                // reported later through CDBurner_BurnComplete, which resets the worker and raises
                // OnFinish.
                CDBurner.ActiveFormat = RecordType.OptimalRecording;
                CDBurner.RecordDisc(Simulate, EjectAfterBurn);
            }
            catch (Exception ex)
            {
                // Any exception is logged, deletion of the cache is attempted and OnCriticalError
                // is raised. This includes the IOExceptions that FilesCaching throws for an
                // unsuitable or too small cache drive.
                Message(ProtocolType.Error, ex.Message);
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
                ClearCacheFiles();
                OnCriticalError(new EventArgs<Exception>(ex));
            }
            finally
            {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, "Start <-");	
            }
        }

        /// <summary>
        /// Does nothing, consistent with CanBreak returning false.
        /// </summary>
        public override void Break()
        {
        }

        public override void Stop()
        {
            // Sets Cancel on the recorder, which creates one if none exists, and sets IsStopped
            // for the caching loop. If caching is running, ClearCacheFiles waits until that loop
            // sees IsStopped and sets _cachingFinish before it deletes the folder.
            CDBurner.Cancel = true;
            IsStopped = true;
            ClearCacheFiles();
            OnStopped(EventArgs.Empty);
        }

        /// <summary>
        /// The old file list is cleared before the profile is dropped. _cachingFinish is set to
        /// true before ClearCacheFiles so that this call does not wait; then the base reset runs
        /// and the cache folder is deleted.
        /// </summary>
        public override void Reset()
        {
            if (_restoreProfile != null && _restoreProfile.BackupFileList != null)
            {
                _restoreProfile.BackupFileList.Clear();
            }
            _restoreProfile = null;
            _restorePath = null;
            _cachingFinish = true;
            base.Reset();
            ClearCacheFiles();
            GC.Collect();
        }

        private void CDBurner_BurnComplete(uint status)
        {
            // Drops the recorder before Reset so the next run creates a fresh XPBurnCD; Reset also
            // deletes the cached copies once the burn is done.
            _burner = null;
            Reset();
            Message(ProtocolType.OK, Resources.strings.BurningIsFinish);
            OnFinish(EventArgs.Empty);
        }

        private void CDBurner_ClosingDisc(int estimatedSeconds)
        {
            OnClosingDisk(EventArgs.Empty);
        }

        private void CDBurner_BlockProgress(int completedSteps, int totalSteps)
        {
            // Both kinds of burner progress are reported the same way, with 0 first and the total
            // and completed steps in the second and third positions. FilesCaching instead fills
            // the first two positions.
            OnProgress(new ProcessEventArgs(0, totalSteps, completedSteps));
        }

        private void CDBurner_AddProgress(int completedSteps, int totalSteps)
        {
            OnProgress(new ProcessEventArgs(0, totalSteps, completedSteps));
        }

        private void CDBurner_PreparingBurn(int estimatedSeconds)
        {
            // The estimate from the recorder is written both to the trace and to the protocol.
            Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, string.Format(Resources.strings.TimeToFinishBurning, estimatedSeconds));
            Message(ProtocolType.Info, string.Format(Resources.strings.TimeToFinishBurning, estimatedSeconds));
        }

        private void FilesCaching()
        {
            int i = 1; //progressCounter
            Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, "FilesCaching ->");

            _cachingFinish = false;
            // Rejects a cache drive whose name lacks a colon followed by a backslash; a name such
            // as C:\ passes.
            if (!CacheDrive.Name.Contains(":\\"))
            {
                throw new IOException(string.Format(Resources.strings.InvalidCacheDrive, CacheDrive.Name));
            }

            // The uncompressed-size check below runs in both modes, so with compression the drive
            // must hold BackupSize as well as BackupSizeCompressed.
            if (WorkerProfile.Compress && CacheDrive.AvailableFreeSpace < BackupSizeCompressed)
            {
                throw new IOException(string.Format(Resources.strings.NotEnoughTempSpace, FormatedBackupSizeCompressed));
            }
            if (CacheDrive.AvailableFreeSpace < BackupSize)
            {
                throw new IOException(string.Format(Resources.strings.NotEnoughTempSpace, FormatedBackupSize));
            }

            Message(ProtocolType.OK, Resources.strings.CachingStarted);
            if (!Directory.Exists(CachePath))
            {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, string.Format("Create directory {0} for caching", CachePath));
                Directory.CreateDirectory(CachePath);
            }

            if (WorkerProfile.Compress)
            {
                Message(ProtocolType.Info, Resources.strings.CompressionActive);
            }

            // FindFilesToBackup is called before the loop reads BackupFileList, so the loop sees
            // whatever list it leaves behind.
            if (WorkerProfile.OnlyNewOrChangedFiles)
            {
                FindFilesToBackup(WorkerProfile.OnlyNewOrChangedFiles);
                Message(ProtocolType.Info, Resources.strings.OnlyNewAndChangedFiles);
            }

            foreach (BackupFile bf in WorkerProfile.BackupFileList)
            {
                // Progress counts from 1 up to the list's Count and is raised before the stop
                // check and the folder skip. Folders, and the entry at which a stop is seen, still
                // advance it.
                OnProgress(new ProcessEventArgs(i, WorkerProfile.BackupFileList.Count, 0));
                i++;
                if (IsStopped)
                {
                    _cachingFinish = true;
                    return;
                }

                if (bf.Type == BackupElementType.Folder)
                    continue;

                FileInfo fi = new FileInfo(bf.Name);
                if (fi != null && fi.Exists)
                {
                    OnCurrentCopiedFile(new EventArgs<FileInfo>(fi));
                    // The logical path is where the file will sit on the disc. The physical path
                    // puts that same path under the cache drive, because concatenating a DriveInfo
                    // uses its ToString, which gives the drive name such as C:\.
                    string cacheLogicalPath = RestoreProfile.CreateAndAddTemporaryPath(bf.Name);
                    string cachePhysicalPath = CacheDrive + cacheLogicalPath;
                    string cacheLogicalFileName = cacheLogicalPath + Path.GetFileName(bf.Name);
                    string cachePhysicalFileName = cachePhysicalPath + Path.GetFileName(bf.Name);

                    if (!Directory.Exists(cachePhysicalPath))
                    {
                        Directory.CreateDirectory(cachePhysicalPath);
                    }
                    try
                    {
                        // The clone records the file's current write time and length. It joins the
                        // restore list only after the copy and AddFile succeed, so files that fail
                        // are left out.
                        BackupFile backupFile = (BackupFile)bf.Clone();
                        backupFile.LastWriteDate = fi.LastWriteTime;
                        backupFile.Size = fi.Length;

                        if (WorkerProfile.Compress)
                        {
                            // With compression, the disc name gets .sbp while the cache file keeps
                            // the original name. CreateZip returns the compressed size, which is
                            // reported next to the original length.
                            cacheLogicalFileName += ".sbp";
                            long cachedFile = FastZip.CreateZip(cachePhysicalFileName, bf.Name, RestoreProfile.DecryptedPassword);
                            OnCurrentCopiedSize(new EventArgs<long>(fi.Length));
                            OnCurrentCopiedSizeCompressed(new EventArgs<long>(cachedFile));
                        }
                        else
                        {
                            //-- only copy file
                            OnCurrentCopiedSize(new EventArgs<long>(fi.Length));
                            // File.Copy does not overwrite here, so an existing target raises an
                            // IOException that is caught below as a warning.
                            File.Copy(bf.Name, cachePhysicalFileName);
                        }

                        //-- add file to collection of files to write on burner
                        CDBurner.AddFile(cachePhysicalFileName, cacheLogicalFileName);
                    
                        //-- add file to backup file list, which only can be add after successfull copy
                        RestoreProfile.BackupFileList.Add(backupFile);
                        
                    }
                    catch (FileLoadException flex)
                    {
                        // FileLoadException and IOException become protocol warnings, while any
                        // other exception is only traced. In every case the loop continues with
                        // the next file.
                        Message(ProtocolType.Warn, flex.Message);
                        Trace.WriteLine(null, System.Diagnostics.TraceLevel.Warning, flex);
                    }
                    catch (IOException ioex)
                    {
                        Message(ProtocolType.Warn, ioex.Message);
                        Trace.WriteLine(null, System.Diagnostics.TraceLevel.Warning, ioex);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
                    }
                    finally
                    {
                        GC.Collect();
                    }
                }
                else
                {
                    // A listed file that no longer exists is skipped with a warning and never
                    // reaches the disc or the restore list.
                    Message(ProtocolType.Warn, string.Format(Resources.strings.FileNotFound, bf.Name));
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, string.Format(Resources.strings.FileNotFound, bf.Name));
                }
            }
            // The restore profile is saved at the root of the cache drive and added to the disc
            // root. RestoreFile is read at each of these steps and is built from the clock on
            // every read.
            RestoreProfile.ProfileFileName = RestoreFile;
            RestoreProfile.ProfilePath = WorkerProfile.BackupPath;
            Profile.Save(RestoreProfile, CacheDrive.Name);
            CDBurner.AddFile(CacheDrive + RestoreFile, RestoreFile);

            Message(ProtocolType.OK, Resources.strings.CachingCompleted);
            // Marks caching as done, so a pending ClearCacheFiles wait can go on to delete the
            // folder.
            _cachingFinish = true;
            Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, "FilesCaching <-");	
        }

        public void Dispose()
        {
            try
            {
                // Reset deletes the cache. Cancel is set only on a recorder that already exists,
                // so disposing does not create one. Any exception is ignored, and the recorder
                // reference is dropped either way.
                Reset();
                if (_burner != null)
                    _burner.Cancel = true;
            }
            catch { }
            finally
            {
                _burner = null;
                GC.Collect();
            }
        }

        private string CreateCachePathName()
        {
            Random rnd = new Random();
            // Next(100, 999) yields 100 to 998, so names run from 215tmp to 1113tmp; for example,
            // 500 gives 615tmp.
            string name = string.Format("{0}tmp", 115 + rnd.Next(100, 999));
            rnd = null;
            return name;
        }

        private void ClearCacheFiles()
        {
            try
            {
                Message(ProtocolType.Info, Resources.strings.DeleteCacheFiles);
                // Pumps the message loop until caching has finished, so the folder is not deleted
                // while FilesCaching still writes to it. Reset sets the flag before calling here,
                // so a call from Reset does not wait.
                while (!_cachingFinish)
                    System.Windows.Forms.Application.DoEvents();

                // Reading CachePath creates a name if none exists yet; that folder does not exist,
                // so nothing is deleted. Errors here are only traced.
                if (Directory.Exists(CachePath))
                    Directory.Delete(CachePath, true);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
            }
        }
    }
}
