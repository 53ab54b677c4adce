/*
 * Converts audio files into M4R ringtones in the background, uploads each one to the connected
 * device and copies it into the iTunes media folder. CreateRingtones checks and filters the source
 * files, picks tag data for each file, and starts one BackgroundWorker per file. Each worker gets
 * a WorkerInfo that carries a one-element finished counter shared across the whole batch.
 * ConvertWorker_DoWork converts and uploads under a static lock, so this work runs one file at a
 * time even though all workers start together, and it returns a ConvertResult. The progress and
 * completed handlers pass that outcome to the caller's delegates and show message boxes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using ID3Lib;
using Evrefen.Common;
using Evrefen.IDeviceLib;
using Evrefen.IDeviceLib.Data;
using Evrefen.IDeviceManager.Media;
using Evrefen.IDeviceManager.Resources;
using Evrefen.Serialization.Exceptions;

using TraceLevel = System.Diagnostics.TraceLevel;
using ProgressChangedEventArgs = System.ComponentModel.ProgressChangedEventArgs;

namespace Evrefen.IDeviceManager.Controls
{
    /// <summary>
    /// Base control for ringtone screens; derived controls call the protected CreateRingtone or
    /// CreateRingtones overloads and receive outcomes through the progress and finish delegates
    /// they pass in.
    /// </summary>
    public class RingtoneBaseControl : BaseUserControl
    {
        /// <summary>
        /// Static, so it is shared by every instance of this control; conversion, upload and copy
        /// for one file finish before the next file starts, across all batches.
        /// </summary>
        private static readonly Object _convertLockObject = new Object();
        /// <summary>
        /// Created on first use through the AudioConverter property and used only inside the lock,
        /// so all workers of one control share this one converter.
        /// </summary>
        private AudioConverter _audioConverter;
        /// <summary>
        /// Workers of the latest CreateRingtones call; each call replaces the array, and files
        /// skipped as not convertible leave null slots in it.
        /// </summary>
        private BackgroundWorker[] _workers;

        private AudioConverter AudioConverter 
        {
            get
            {
                return _audioConverter ?? (_audioConverter = new AudioConverter());
            }
        }

        public RingtoneBaseControl()
        {
            // Both constructors start with the info strip hidden.
            OnHideInfoStrip(EventArgs.Empty);
        }

        public RingtoneBaseControl(Frame frame, params ListType[] listTypes)
            : base(frame, listTypes)
        {
            OnHideInfoStrip(EventArgs.Empty);
        }

        /// <summary>
        /// Asks each worker still in the array to cancel before base disposal; an exception from
        /// one worker is traced as a warning and does not stop the others from being cancelled.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_workers != null)
            {
                foreach (BackgroundWorker ctBackgroundWorker in _workers)
                {
                    try
                    {
                        if (ctBackgroundWorker != null)
                        {
                            // stop all background workers
                            ctBackgroundWorker.CancelAsync();
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Warning, ex);
                    }
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// No preset tags are passed, so tag data for each file is read from the file itself.
        /// </summary>
        protected void CreateRingtones(IEnumerable<String> sourceFiles, Action<EventArgs<String>> progressMethod, Action<EventArgs<Boolean, IMediaData>> finishMethod)
        {
            CreateRingtones(sourceFiles, null, progressMethod, finishMethod);
        }

        /// <summary>
        /// Returns as soon as the workers are started; results arrive later through finishMethod.
        /// Null input finishes with false at once. A blank or missing file shows a message, reports
        /// false and ends the loop, while workers already started for earlier files keep running.
        /// </summary>
        private void CreateRingtones(IEnumerable<String> sourceFiles, IID3[] id3Objects, Action<EventArgs<String>> progressMethod, Action<EventArgs<Boolean, IMediaData>> finishMethod)
        { // Warning!!! this method could be run more times parallel
            if (sourceFiles == null)
            {
                finishMethod?.Invoke(new EventArgs<Boolean, IMediaData>(false, null));
                return;
            }

            // The iTunes media path is chosen here, before any worker starts, because DoWork
            // copies each finished ringtone into that path.
            Frame.SelectAndSetITunesMediaPath(); // just now we can test if we can upload ringtones

            // filter mp3 files only if quicktime is not installed
            var sourceFileList = Frame.ITunes.IsQuicktimeInstalled
                ? sourceFiles.ToArray()
                : sourceFiles.Where(sourceFile => sourceFile.EndsWith(".mp3", StringComparison.InvariantCultureIgnoreCase)).ToArray();

            // Sized to the filtered list, so files dropped by the filter are not counted in the
            // batch total. The counter is a one-element array so that every WorkerInfo copy refers
            // to the same shared count.
            _workers = new BackgroundWorker[sourceFileList.Length];
            var finishedCount = new int[1];
            for (int i = 0; i < sourceFileList.Length; i++)
            {
                String ctSourceFile = sourceFileList[i];

                if (ctSourceFile.IsNullOrTrimmedEmpty())
                {
                    MessageBox.Show(this, Strings.SelectSourceFile, Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    finishMethod?.Invoke(new EventArgs<Boolean, IMediaData>(false, null));
                    return;
                }
                if (!File.Exists(ctSourceFile))
                {
                    MessageBox.Show(this, String.Format(Strings.FileNotFound, ctSourceFile), Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    finishMethod?.Invoke(new EventArgs<Boolean, IMediaData>(false, null));
                    return;
                }
                // A file that is not convertible is skipped with a message, and the remaining
                // files continue. It counts as finished; when it is the last one to finish, it
                // reports to the finish method because it has no worker.
                if (!ConvertableToRingtone(ctSourceFile))
                {
                    MessageBox.Show(this, Strings.NotConvertableToRingtone.FormatPlaceHolders(Path.GetFileName(ctSourceFile)), Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    if (Interlocked.Increment(ref finishedCount[0]) == sourceFileList.Length && finishMethod != null) finishMethod(new EventArgs<Boolean, IMediaData>(false, null));
                    continue;
                }
                _workers[i] = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
                _workers[i].DoWork += ConvertWorker_DoWork;
                _workers[i].RunWorkerCompleted += ConvertWorker_RunWorkerCompleted;
                _workers[i].ProgressChanged += ConvertWorker_ProgressChanged;

                // A preset tag is used only when id3Objects is non-empty and i is at least its
                // length minus one. With the single-file overload there is one file and one tag,
                // so at i = 0 the test 1 - 1 <= 0 holds and that tag is used.
                IID3 in3 = id3Objects != null && id3Objects.Length > 0 && id3Objects.Length - 1 <= i ? id3Objects[i] : null;
                if (in3 == null)
                {
                    var id3Info = new ID3Info(this, ctSourceFile, true);
                    // Fallback order is ID3v2, then ID3v1, then the QuickTime reader; when none
                    // has a tag, the empty ID3v1 object is used, so in3 is never null after this
                    // point.
                    in3 = id3Info.ID3v2Info.HaveTag ? id3Info.ID3v2Info : (id3Info.ID3v1Info.HaveTag ? id3Info.ID3v1Info : (id3Info.QTReader.HaveTag ? (IID3)id3Info.QTReader : id3Info.ID3v1Info));
                }
                // A missing title falls back to the file name without extension, for example
                // "song" for "song.mp3". That title is used for the upload and for the copied
                // file's name.
                if (in3.Title.IsNullOrTrimmedEmpty()) in3.Title = Path.GetFileNameWithoutExtension(ctSourceFile);
                OnLoading(new EventArgs<String>(String.Format(Strings.ConvertingStarted, in3.Title != null ? in3.Title.Trim() : in3.Title)));

                // TotalWorkerCount is the length of the filtered list, including files skipped as
                // not convertible, so each worker's percentage is its share of the whole batch.
                var workerInfo = new WorkerInfo
                    {
                        CurrentWorkerNumber = i + 1,
                        TotalWorkerCount = _workers.Length,
                        ConvertWorker = _workers[i],
                        FinishedCount = finishedCount,
                        ID3Object = in3,
                        Frame = Frame,
                        SourceFile = ctSourceFile,
                        ProgressDelegate = progressMethod,
                        ResultDelegate = finishMethod
                    };

                _workers[i].RunWorkerAsync(workerInfo); // do work con workerInfo
            }
        }

        /// <summary>
        /// Accepts only ID3v2 or ID3v1 tags, preferring ID3v2, and throws InvalidDataException when
        /// neither is present; the batch path, by contrast, also accepts QuickTime tags or an empty
        /// tag object.
        /// </summary>
        protected void CreateRingtone(String sourceFile, Action<EventArgs<String>> progressMethod, Action<EventArgs<Boolean, IMediaData>> finishMethod)
        { // Warning!!! this method could be run more times parallel
            var id3Info = new ID3Info(this, sourceFile, true);
            if (!id3Info.ID3v2Info.HaveTag && !id3Info.ID3v1Info.HaveTag)
            {
                throw new InvalidDataException("No MP3 ID3 tag in the source file '{0}' were found.".FormatPlaceHolders(sourceFile));
            }
            if (id3Info.ID3v2Info.HaveTag)
                CreateRingtone(sourceFile, id3Info.ID3v2Info, progressMethod, finishMethod);
            else if (id3Info.ID3v1Info.HaveTag)
                CreateRingtone(sourceFile, id3Info.ID3v1Info, progressMethod, finishMethod);
        }

        /// <summary>
        /// Wraps the file and its tag in one-element arrays, so the batch logic runs with a total
        /// of one and the file's result always reports at 100 or 0.
        /// </summary>
        protected void CreateRingtone(String sourceFile, IID3 id3, Action<EventArgs<String>> progressMethod, Action<EventArgs<Boolean, IMediaData>> finishMethod)
        { // Warning!!! this method could be run more times parallel
            CreateRingtones(new[] { sourceFile }, new[] { id3 }, progressMethod, finishMethod);
        }

        /// <summary>
        /// Runs on the worker thread. It builds names, converts, removes temporary sources, uploads
        /// the ringtone and copies it to the iTunes media path. ArgumentNullException, IOException,
        /// FormatException and NotSupportedException are stored for the completed handler; any
        /// other exception is only traced.
        /// </summary>
        private void ConvertWorker_DoWork(Object sender, DoWorkEventArgs e)
        {
            var convertResult = new ConvertResult();
            try
            {
                var workerInfo = (WorkerInfo)e.Argument;
                convertResult.ResultDelegate = workerInfo.ResultDelegate;

                Trace.WriteLine(null, TraceLevel.Verbose, "Renaming source file from {0}".FormatPlaceHolders(workerInfo.SourceFile));
                // When media is not accessible, PercentFinished stays 0, so the completed handler
                // calls the result delegate.
                if (!workerInfo.Frame.Device.MultiMedia.IsAccessible)
                {
                    return;
                }
                // Only the base name of the new device file name is kept; it is given the M4R
                // extension and then used for both the device name and the local output file.
                var destinationFileOnDevice = workerInfo.Frame.Device.MultiMedia.CreateNewMediaFilename(Path.GetExtension(workerInfo.SourceFile), true);
                
                Trace.WriteLine(null, TraceLevel.Verbose, "Renamed source file to {0}".FormatPlaceHolders(destinationFileOnDevice));

                convertResult.FileNameOnDevice = Path.GetFileNameWithoutExtension(destinationFileOnDevice);
                convertResult.FileNameOnDevice = convertResult.FileNameOnDevice + OutputFormatDetailsAttribute.GetExtension(OutputFormat.M4R);
                // The converted file is written under the user's custom temp path with that name.
                var destinationFileOffline = Path.Combine(workerInfo.Frame.UserSettings.CustomTempPath, convertResult.FileNameOnDevice);
                
                Trace.WriteLine(null, TraceLevel.Verbose, "Destination file name: '{0}'".FormatPlaceHolders(destinationFileOffline));

                lock (_convertLockObject)
                {
                    // Progress comes from the number of files finished in this batch, not from time
                    // spent. For example, the second of 4 gives 200 / 4 = 50, and only the last one
                    // to finish reaches 100. A zero total is replaced by 1 so the division cannot fail.
                    convertResult.PercentFinished = (100 * Interlocked.Increment(ref workerInfo.FinishedCount[0])) / (workerInfo.TotalWorkerCount > 0 ? workerInfo.TotalWorkerCount : 1);

                    Trace.WriteLine(null, TraceLevel.Verbose, "Percent finished {0}".FormatPlaceHolders(convertResult.PercentFinished));

                    Trace.WriteLine(null, TraceLevel.Verbose, "Convert media ->");
                    convertResult.ConvertedFile = AudioConverter.Start(workerInfo.SourceFile, destinationFileOffline, OutputFormat.M4R, workerInfo.Frame.UserSettings.CustomTempPath, workerInfo.ID3Object);
                    Trace.WriteLine(null, TraceLevel.Verbose, "Convert media <-");

                    // The source is deleted only when it lies under the custom temp path or the
                    // system temp path, and only after conversion has read it. Access and IO
                    // errors during the delete are traced at Info and otherwise ignored.
                    if (workerInfo.SourceFile.StartsWith(workerInfo.Frame.UserSettings.CustomTempPath, StringComparison.InvariantCultureIgnoreCase) || 
                        workerInfo.SourceFile.StartsWith(Path.GetTempPath(), StringComparison.InvariantCultureIgnoreCase))
                    { // delete only source media to temp
                        var fi = new FileInfo(workerInfo.SourceFile);
                        if (fi.Exists)
                        {
                            try
                            {
                                fi.Delete();
                            }
                            catch (UnauthorizedAccessException ex) { Trace.WriteLine(null, TraceLevel.Info, ex); }
                            catch (IOException ex) { Trace.WriteLine(null, TraceLevel.Info, ex); }
                        }
                    }

                    // This FileNotFoundException is thrown outside the inner try, so the outer
                    // IOException catch stores it and the user sees the ConvertException text.
                    if (convertResult.ConvertedFile == null || !File.Exists(convertResult.ConvertedFile))
                    {
                        throw new FileNotFoundException(Strings.ConvertException.FormatPlaceHolders(workerInfo.ID3Object.Title));
                    }

                    var convertedFileName = Path.GetFileName(convertResult.ConvertedFile);
                    if (convertedFileName == null) return;

                    Thread.Sleep(500);

                    try
                    {
                        OnUploading(new EventArgs<String>(convertResult.FileNameOnDevice));
                        // ReportProgress raises ConvertWorker_ProgressChanged, which passes the
                        // upload message to the caller's progress delegate.
                        workerInfo.ConvertWorker.ReportProgress(convertResult.PercentFinished,
                            new ProgressInfo
                            {
                                Message = String.Format(Strings.UploadFile, convertResult.FileNameOnDevice),
                                ProgressDelegate = workerInfo.ProgressDelegate
                            });

                        Trace.WriteLine(null, TraceLevel.Verbose, "Upload IPhone ringtone ->");
                        convertResult.SuccessFileUpload = workerInfo.Frame.Device.MultiMedia.SetAndSaveRingtone(workerInfo.ID3Object, convertResult.ConvertedFile);
                        // The database flag is set equal to the upload flag here, so both are true
                        // only when SetAndSaveRingtone succeeds; an earlier failure leaves both at
                        // false.
                        convertResult.SuccessDBUpdate = convertResult.SuccessFileUpload;
                        Trace.WriteLine(null, TraceLevel.Verbose, "Upload IPhone ringtone result = '{0}' <-".FormatPlaceHolders(convertResult.SuccessFileUpload));
                        OnUploaded(new EventArgs<String>(convertResult.FileNameOnDevice));

                        Trace.WriteLine(null, TraceLevel.Verbose, "Copy IPhone ringtone to iTunes Media path ->");
                        // copy to media path
                        var artist = String.Empty;
                        if (!workerInfo.ID3Object.Artist.IsNullOrTrimmedEmpty()) artist = workerInfo.ID3Object.Artist.Trim();
                        var title = String.Empty;
                        if (!workerInfo.ID3Object.Title.IsNullOrTrimmedEmpty()) title = workerInfo.ID3Object.Title.Trim();
                        if (String.Equals(title, String.Empty))
                        {
                            convertedFileName = "{0}{1}".FormatPlaceHolders(artist, Path.GetExtension(convertedFileName));
                        }
                        else if (String.Equals(artist, String.Empty))
                        {
                            convertedFileName = "{0}{1}".FormatPlaceHolders(title, Path.GetExtension(convertedFileName));
                        }
                        else
                        {
                            convertedFileName = "{0} - {1}{2}".FormatPlaceHolders(title, artist, Path.GetExtension(convertedFileName));
                        }
                        // Characters that are invalid in file names become underscores, for
                        // example "AC/DC" becomes "AC_DC".
                        convertedFileName = ToFileName(convertedFileName);
                        // Frame.FileFunction.Copy is tried first; when it returns false, File.Copy
                        // overwrites any existing file. Afterwards ConvertedFile names the copy in
                        // the media path, and the completed handler shows that path in its device
                        // warning.
                        if (!workerInfo.Frame.FileFunction.Copy(convertResult.ConvertedFile, Path.Combine(workerInfo.Frame.UserSettings.ITunesMediaPath, convertedFileName), IntPtr.Zero, false))
                        {
                            Trace.WriteLine(null, TraceLevel.Verbose, "Copying with API failed; try second copy way");
                            File.Copy(convertResult.ConvertedFile, Path.Combine(workerInfo.Frame.UserSettings.ITunesMediaPath, convertedFileName), true);
                        }
                        convertResult.ConvertedFile = Path.Combine(workerInfo.Frame.UserSettings.ITunesMediaPath, convertedFileName);
                        Trace.WriteLine(null, TraceLevel.Verbose, "Copy IPhone ringtone to iTunes Media path <-");
                    }
                    catch (UnauthorizedAccessException ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, ex, "Base error message 1");
                        throw new IOException(Strings.FileIOException.FormatPlaceHolders(convertResult.ConvertedFile, ex.Message));
                    }
                    catch (FileNotFoundException ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, ex, "Base error message 2");
                        throw;
                    }
                    catch (IOException ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, ex, "Base error message 3");
                        throw new IOException(Strings.FileIOException.FormatPlaceHolders(convertResult.ConvertedFile, ex.Message));
                    }
                    catch (DBException ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, ex, "Base error message 5");
                        throw new DBException(Strings.CannotUpdateRingtoneDatabase.FormatPlaceHolders(convertedFileName, ex.Message));
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, ex, "Base error message 4");
                        throw new IOException(Strings.RingtoneUploadError.FormatPlaceHolders(convertResult.ConvertedFile, ex.Message));
                    }
                }
            }
            catch (ArgumentNullException ex)
            {
                convertResult.ConvertException = ex;
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            catch (IOException ex)
            {
                convertResult.ConvertException = ex;
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            catch (FormatException ex)
            {
                convertResult.ConvertException = ex;
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            catch (NotSupportedException ex)
            {
                convertResult.ConvertException = ex;
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex, "ConvertWorker_DoWork");
            }
            finally
            {
                // A file that stopped before it was counted counts as finished too, so the last
                // file to finish still reaches 100.
                if (convertResult.PercentFinished == 0) Interlocked.Increment(ref ((WorkerInfo)e.Argument).FinishedCount[0]);
                // Set in finally, so the completed handler gets a ConvertResult even when a step
                // failed or returned early.
                e.Result = convertResult;
            }
        }

        /// <summary>
        /// Unpacks the ProgressInfo passed to ReportProgress and forwards its message to the
        /// caller's progress delegate, when one was given.
        /// </summary>
        private void ConvertWorker_ProgressChanged(Object sender, ProgressChangedEventArgs e)
        {
            var progress = (ProgressInfo)e.UserState;
            progress.ProgressDelegate?.Invoke(new EventArgs<String>(progress.Message));
        }

        /// <summary>
        /// At most one message is shown per file, in priority order. Success is shown only for the
        /// batch's last file; for example, the second of 4 files finishes at 50 with both flags
        /// true and shows nothing.
        /// </summary>
        private void ConvertWorker_RunWorkerCompleted(Object sender, RunWorkerCompletedEventArgs e)
        {
            var convertResult = (ConvertResult)e.Result;

            if (convertResult.PercentFinished == 100 && convertResult.SuccessFileUpload && convertResult.SuccessDBUpdate)
            {
                MessageBox.Show(this, Strings.RingtoneCreatingFinish, Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else if (convertResult.ConvertException != null)
            {
                MessageBox.Show(this, convertResult.ConvertException.Message, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (!convertResult.SuccessFileUpload)
            {
                MessageBox.Show(this, Strings.RingtoneCreatingError, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (Frame.Device.ProductVersion.Major > 4 && !convertResult.SuccessDBUpdate)
            {
                // IO5 only warning
                MessageBox.Show(this, Strings.ERROR_RingtoneCreatingDB_IO5.FormatPlaceHolders(convertResult.ConvertedFile), Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (!convertResult.SuccessDBUpdate)
            {
                MessageBox.Show(this, Strings.RingtoneCreatingErrorDB, Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // The finish delegate runs only for the last file counted (100) or for a file that
            // stopped before it was counted (0). For example, with 3 files the second gets 200 / 3
            // = 66 in integer math and triggers no call.
            if (convertResult.PercentFinished == 100 || convertResult.PercentFinished == 0)
            {
                if (convertResult.ResultDelegate != null)
                {
                    // The device entry is looked up by FileNameOnDevice, which DoWork sets only
                    // after the media store is found accessible.
                    var mediaData = Frame.Device.MultiMedia.FindRingtoneByFileName(convertResult.FileNameOnDevice);
                    convertResult.ResultDelegate(new EventArgs<Boolean, IMediaData>((convertResult.SuccessFileUpload && convertResult.SuccessDBUpdate), mediaData));
                }
            }
        }

        /// <summary>
        /// Returned from DoWork through e.Result; the default PercentFinished of 0 marks a file
        /// that stopped before it was counted.
        /// </summary>
        private struct ConvertResult
        {
            public String ConvertedFile { get; set; }
            public Boolean SuccessFileUpload { get; set; }
            public Boolean SuccessDBUpdate { get; set; }
            public Exception ConvertException { get; set; }
            public int PercentFinished { get; set; }
            public Action<EventArgs<Boolean, IMediaData>> ResultDelegate { get; set; }
            public String FileNameOnDevice { get; set; }
        }

        /// <summary>
        /// Passed as ReportProgress user state, so the progress handler does not need a field to
        /// find the caller's delegate.
        /// </summary>
        private struct ProgressInfo
        {
            public String Message { get; set; }
            public Action<EventArgs<String>> ProgressDelegate { get; set; }
        }

        /// <summary>
        /// Copied into each worker as its argument. Scalar members are per worker, while
        /// FinishedCount is an array and so stays shared by the whole batch.
        /// </summary>
        private struct WorkerInfo
        {
            public int CurrentWorkerNumber { get; set; }
            public int TotalWorkerCount { get; set; }
            public BackgroundWorker ConvertWorker { get; set; }
            public int[] FinishedCount { get; set; }
            public IID3 ID3Object { get; set; }
            public Frame Frame { get; set; }
            public String SourceFile { get; set; }
            public Action<EventArgs<String>> ProgressDelegate { get; set; }
            public Action<EventArgs<Boolean, IMediaData>> ResultDelegate { get; set; }
        }

        /// <summary>
        /// Replaces each character that Path.GetInvalidFileNameChars lists with an underscore and
        /// keeps the rest unchanged, so the length stays the same.
        /// </summary>
        private static String ToFileName(String name)
        {
            var invalidChars = Path.GetInvalidFileNameChars();
            return new String(name.Select(c => invalidChars.Contains(c) ? '_' : c).ToArray());
        }

        /// <summary>
        /// Extension test ignoring case: "Tone.M4A" gives ".m4a" and passes, while ".wav" or a name
        /// without an extension, which gives an empty extension, fails. Blank names fail before any
        /// path parsing.
        /// </summary>
        private static Boolean ConvertableToRingtone(String file)
        {
            if (file.IsNullOrTrimmedEmpty()) return false;
            var fileExt = Path.GetExtension(file);
            if (fileExt == null) return false;
            var extension = fileExt.ToLower();
            if (extension == ".mp3" || extension == ".m4a" || extension == ".m4r") return true;
            return false;
        }
    }
}
