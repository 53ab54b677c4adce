/*
 * Converts audio files into ringtones and puts them on the connected device, using one background
 * worker per file. CreateRingtones checks each path on the calling thread, takes or reads a tag
 * object for it, and starts a worker. The worker converts the file to M4R in the temp folder,
 * uploads it, and copies it into the media library path. Conversion and upload run under one
 * static lock, so only one file is processed at a time. Progress messages go to the caller's
 * callback, and the completed handler deletes the temp file, shows a message and, for the last
 * worker of the batch, calls the finish callback.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ID3Lib;
using Evrefen.Common;
using Evrefen.IPhoneExplorer.Media;
using Evrefen.IPhoneExplorer.Resources;
using Evrefen.Serialization.Exceptions;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.IPhoneExplorer.Controls
{
  public class RingtoneBaseControl : BaseUserControl
  {
    /// <summary>
    /// Static, so conversions and uploads are serialized across every instance of this control, not
    /// only within one batch.
    /// </summary>
    private static readonly object _convertLockObject = new Object();
    private AudioConverter _audioConverter;
    private AudioConverter AudioConverter
    {
      // Created on first use and then shared by all workers of this control; it is only called
      // inside the static lock.
      get { return _audioConverter ?? (_audioConverter = new AudioConverter()); }
    }

    /// <summary>
    /// Each worker builds this result as e.Result and the completed handler reads it; the success
    /// flags start false, so a worker that stops early reports a failure.
    /// </summary>
    private struct ConvertResult
    {
      public string ConvertedFile;
      public bool SuccessFileUpload;
      public bool SuccessDBUpdate;
      public Exception ConvertException;
      /// <summary>
      /// A value of 0 also marks a worker that never reached the counting step, and the finally
      /// block in DoWork relies on that.
      /// </summary>
      public int PercentFinished;
      public Action<EventArgs<bool>> ResultDelegate;
    }

    /// <summary>
    /// The UserState passed through ReportProgress to the UI-side handler, together with the
    /// callback that should receive the message.
    /// </summary>
    private struct ProgressInfo
    {
      public string Message;
      public Action<EventArgs<string>> ProgressDelegate;
    }

    /// <summary>
    /// The argument handed to each worker. As a struct it is copied, but FinishedCount is an array,
    /// so all workers of a batch share one counter.
    /// </summary>
    private struct WorkerInfo
    {
      public int CurrentWorkerNumber;
      public int TotalWorkerCount;
      public BackgroundWorker ConvertWorker;
      /// <summary>
      /// A one-element array lets the counter be shared by reference and incremented with
      /// Interlocked from several worker threads.
      /// </summary>
      public int[] FinishedCount;
      public IID3 ID3Object;
      public Frame Frame;
      public string SourceFile;
      public Action<EventArgs<string>> ProgressDelegate;
      public Action<EventArgs<bool>> ResultDelegate;
    }

    /// <summary>
    /// One slot per source file; the slots for skipped files stay null. Each new batch replaces the
    /// whole array.
    /// </summary>
    private BackgroundWorker[] _workers;
    /// <summary>
    /// Counts the workers and skipped files of the current batch that have completed. It is only
    /// changed on the thread that starts the batch.
    /// </summary>
    private int _completedWorkers;

    #region Constructor

    public RingtoneBaseControl()
    {
    }

    public RingtoneBaseControl(Frame frame, ListType listType)
      : base(frame, listType)
    {
    }

    /// <summary>
    /// Requests cancellation of each worker still held in the array before the base disposal runs.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (_workers != null)
      {
        foreach (BackgroundWorker worker in _workers)
        {
          try
          {
            // The null check is needed because the slots for skipped files are never filled.
            if (worker != null)
              worker.CancelAsync();
          }
          catch (Exception ex)
          {
            Trace.WriteLine(null, TraceLevel.Warning, ex);
          }
        }
      }
      base.Dispose(disposing);
    }

    #endregion

    /// <summary>
    /// No tag objects are given, so each worker's tags are read from its own file.
    /// </summary>
    protected void CreateRingtones(IEnumerable<string> sourceFiles, Action<EventArgs<string>> progressMethod,
      Action<EventArgs<bool>> finishMethod)
    {
      CreateRingtones(sourceFiles, null, progressMethod, finishMethod);
    }

    /// <summary>
    /// Checks each path in order and starts one worker per convertable file. An empty path or a
    /// missing file stops the loop and sends false to the finish callback, but workers already
    /// started for earlier paths keep running.
    /// </summary>
    private void CreateRingtones(IEnumerable<string> sourceFiles, IID3[] id3Objects, Action<EventArgs<string>> progressMethod,
      Action<EventArgs<bool>> finishMethod)
    {
      // A null sequence ends at once with a false result, and no worker is created.
      if (sourceFiles == null )
      {
        if (finishMethod != null)
          finishMethod(new EventArgs<bool>(false));
        return;
      }

      // check/select iTunes Media path
      Frame.SelectAndSetITunesMediaPath();

      // The sequence is materialized once, so the worker array, the loop and the percentages all
      // use the same count.
      string[] mediaList = sourceFiles.ToArray();

      // With an empty sequence the array is empty, the loop does not run, and neither callback is
      // called.
      _workers = new BackgroundWorker[mediaList.Length];
      _completedWorkers = 0;
      var finishedCount = new int[1];

      for (int i = 0; i < mediaList.Length; i++)
      {
        string sourceFile = mediaList[i];

        if (sourceFile.IsNullOrTrimmedEmpty())
        {
          MessageBox.Show(this,
                          Strings.SelectSourceFile,
                          Strings.Info,
                          MessageBoxButtons.OK,
                          MessageBoxIcon.Asterisk);

          if (finishMethod != null)
            finishMethod(new EventArgs<bool>(false));
          return;
        }

        if (!File.Exists(sourceFile))
        {
          MessageBox.Show(this,
                          string.Format(Strings.FileNotFound, sourceFile),
                          Strings.Info,
                          MessageBoxButtons.OK,
                          MessageBoxIcon.Warning);

          if (finishMethod != null)
            finishMethod(new EventArgs<bool>(false));
          return;
        }

        if (!ConvertableToRingtone(sourceFile))
        {
          MessageBox.Show(this,
                          System.ExtensionMethods.FormatPlaceHolders(Strings.NotConvertableToRingtone, Path.GetFileName(sourceFile)),
                          Strings.Info,
                          MessageBoxButtons.OK,
                          MessageBoxIcon.Asterisk);

          // An unconvertable file is skipped rather than ending the batch. It counts as finished;
          // when it is the last one to finish, the finish callback is sent here, because no worker
          // will report for it.
          Interlocked.Increment(ref finishedCount[0]);
          if (++_completedWorkers == mediaList.Length && finishMethod != null)
            finishMethod(new EventArgs<bool>(false));
          continue;
        }

        // ------------------------------------------
        // Create the Background worker
        //
        // use the id3 object when submitted othewise
        // create them here from the source file
        //
        _workers[i] = new BackgroundWorker {WorkerReportsProgress = true, WorkerSupportsCancellation = true};
        // The completed and progress handlers are raised through the synchronization context
        // captured by RunWorkerAsync. When the batch starts on the UI thread, they run there and
        // can show message boxes.
        _workers[i].DoWork += ConvertWorker_DoWork;
        _workers[i].RunWorkerCompleted += ConvertWorker_RunWorkerCompleted;
        _workers[i].ProgressChanged += ConvertWorker_ProgressChanged;

        IID3 id3;
        // The caller's tag object is used only when the array has a non-null entry at this index.
        // For example, with two files and one tag object, the second file reads its own tags.
        if (id3Objects != null && id3Objects.Length > 0 && id3Objects.Length-1 >= i && id3Objects[i] != null)
          id3 = id3Objects[i];
        else
        {
          ID3Info id3Info = new ID3Info(this, sourceFile, true);
          // The order of preference is ID3v2, then ID3v1, then the QT reader. When none of them
          // has a tag, the empty ID3v1 object is used, so id3 is never null here.
          id3 = (id3Info.ID3v2Info.HaveTag)
                  ? (IID3) id3Info.ID3v2Info
                  : ((id3Info.ID3v1Info.HaveTag) ? (IID3) id3Info.ID3v1Info : (id3Info.QTReader.HaveTag) ? (IID3) id3Info.QTReader : (IID3) id3Info.ID3v1Info);
        }
        // A missing title falls back to the file name, so "song.mp3" gets the title "song".
        if (id3.Title.IsNullOrTrimmedEmpty())
          id3.Title = Path.GetFileNameWithoutExtension(sourceFile);
        OnLoading(new EventArgs<string>(string.Format(Strings.ConvertingStarted, id3.Title)));


        // CurrentWorkerNumber is 1-based. TotalWorkerCount is the array length, so it includes
        // skipped files.
        WorkerInfo workerInfo = new WorkerInfo
                                  {
                                    CurrentWorkerNumber = i + 1,
                                    TotalWorkerCount = _workers.Length,
                                    ConvertWorker = _workers[i],
                                    FinishedCount = finishedCount,
                                    ID3Object = id3,
                                    Frame = Frame,
                                    SourceFile = sourceFile,
                                    ProgressDelegate = progressMethod,
                                    ResultDelegate = finishMethod
                                  };
        _workers[i].RunWorkerAsync(workerInfo);
      }
    }

    /// <summary>
    /// Requires an ID3v2 or ID3v1 tag and throws InvalidDataException when neither exists, whereas
    /// the batch path falls back to the QT reader or an empty tag. ID3v2 wins when both tags are
    /// present.
    /// </summary>
    protected void CreateRingtone(string sourceFile, Action<EventArgs<string>> progressMethod, Action<EventArgs<bool>> finishMethod)
    {
      ID3Info id3Info = new ID3Info(this, sourceFile, true);

      if (!id3Info.ID3v2Info.HaveTag && !id3Info.ID3v1Info.HaveTag)
        throw new InvalidDataException(System.ExtensionMethods.FormatPlaceHolders("No MP3 ID3 tag in the source file '{0}' were found.", sourceFile));

      if (id3Info.ID3v2Info.HaveTag)
        CreateRingtone(sourceFile, id3Info.ID3v2Info, progressMethod, finishMethod);
      else if (id3Info.ID3v1Info.HaveTag)
        CreateRingtone(sourceFile, id3Info.ID3v1Info, progressMethod, finishMethod);
    }

    /// <summary>
    /// Runs a one-file batch through the private overload, so the finish callback is called once
    /// for this file.
    /// </summary>
    protected void CreateRingtone(string sourceFile, IID3 id3, Action<EventArgs<string>> progressMethod, Action<EventArgs<bool>> finishMethod)
    {
      var sourceList = new[] { sourceFile };
      CreateRingtones(sourceList, new IID3[] { id3 }, progressMethod, finishMethod);
    }

    /// <summary>
    /// Runs on a worker thread. Whatever happens, the finally block sets e.Result, so the completed
    /// handler always receives a ConvertResult.
    /// </summary>
    private void ConvertWorker_DoWork(object sender, DoWorkEventArgs e)
    {
      ConvertResult result = new ConvertResult();
      result.SuccessFileUpload = false;
      result.SuccessDBUpdate = false;
      try
      {
        var workerInfo = (WorkerInfo)e.Argument;
        result.ResultDelegate = workerInfo.ResultDelegate;

        Trace.WriteLine(null, TraceLevel.Verbose, System.ExtensionMethods.FormatPlaceHolders("Renaming source file from {0}", workerInfo.SourceFile));

        // Without the media data service, nothing is converted and both success flags stay false.
        if (!Frame.IDevice.IsMediaDataServiceAccessible)
        {
          // PercentFinished stays 0; the completed handler counts this worker as done.
          return;
        }
        // Only the base name of this device-generated name is kept; its extension is replaced by
        // the M4R extension below.
        string renamedMedia = Frame.IDevice.CreateNewMediaFilename(Path.GetExtension(workerInfo.SourceFile), true);

        Trace.WriteLine(null, TraceLevel.Verbose, System.ExtensionMethods.FormatPlaceHolders("Renamed source file to {0}", renamedMedia));

        string destinationFilename = Path.GetFileNameWithoutExtension(renamedMedia);
        destinationFilename += OutputFormatDetailsAttribute.GetExtension(OutputFormat.M4R);
        string destinationFile = Path.Combine(workerInfo.Frame.UserSettings.CustomTempPath, destinationFilename);

        Trace.WriteLine(null, TraceLevel.Verbose, System.ExtensionMethods.FormatPlaceHolders("Destination file name: '{0}'", destinationFile));

        lock (_convertLockObject)
        {
          // Progress is the number of files finished in this batch, not the worker's position: with
          // 4 files, the third to finish reports (100*3)/4 = 75. A zero total is treated as 1 to
          // avoid dividing by zero.
          result.PercentFinished = (100*Interlocked.Increment(ref workerInfo.FinishedCount[0]))/(workerInfo.TotalWorkerCount > 0 ? workerInfo.TotalWorkerCount : 1);

          Trace.WriteLine(null, TraceLevel.Verbose, System.ExtensionMethods.FormatPlaceHolders("Percent finished {0}", result.PercentFinished));

          Trace.WriteLine(null, TraceLevel.Verbose, "Convert media ->");
          // Start returns the path of the converted file, and the next check requires that this
          // file exists.
          result.ConvertedFile = AudioConverter.Start(workerInfo.SourceFile, destinationFile, OutputFormat.M4R, workerInfo.Frame.UserSettings.CustomTempPath, workerInfo.ID3Object);
          Trace.WriteLine(null, TraceLevel.Verbose, "Convert media <-");


          if (result.ConvertedFile == null || !File.Exists(result.ConvertedFile))
            throw new FileNotFoundException(System.ExtensionMethods.FormatPlaceHolders(Strings.ConvertException, Path.GetFileName(workerInfo.SourceFile)));

          string fileName = Path.GetFileName(result.ConvertedFile);
          if (fileName == null) return;

          System.Threading.Thread.Sleep(500);
          try
          {
            OnUploading(new EventArgs<string>(destinationFilename));

            // Sends the percentage computed above to the progress handler, which receives the
            // upload message and the caller's callback.
            workerInfo.ConvertWorker.ReportProgress(
              result.PercentFinished,
              new ProgressInfo
                {
                  Message = string.Format(Strings.UploadFile, destinationFilename),
                  ProgressDelegate = workerInfo.ProgressDelegate
                });

            Trace.WriteLine(null, TraceLevel.Verbose, "Upload IPhone ringtone ->");
            // One call does both the upload and the database save, so both flags take its single
            // result.
            result.SuccessFileUpload = Frame.IDevice.SetAndSaveRingtone(workerInfo.ID3Object, result.ConvertedFile);
            result.SuccessDBUpdate = result.SuccessFileUpload;
            Trace.WriteLine(null, TraceLevel.Verbose, System.ExtensionMethods.FormatPlaceHolders("Upload IPhone ringtone result = '{0}' <-", result.SuccessFileUpload));

            OnUploaded(new EventArgs<string>(destinationFilename));

            Trace.WriteLine(null, TraceLevel.Verbose, "Copy IPhone ringtone to iTunes Media path ->");
            // When the first copy call reports false, File.Copy is tried with overwrite enabled,
            // so an existing file of the same name is replaced.
            if (!Frame.FileFunction.Copy(result.ConvertedFile, Path.Combine(workerInfo.Frame.UserSettings.ITunesMediaPath, fileName), IntPtr.Zero, false))
            {
              Trace.WriteLine(null, TraceLevel.Verbose, "Copying with API failed; try second copy way");
              File.Copy(result.ConvertedFile, Path.Combine(workerInfo.Frame.UserSettings.ITunesMediaPath, fileName), true);
            }
            Trace.WriteLine(null, TraceLevel.Verbose, "Copy IPhone ringtone to iTunes Media path <-");
          }
          catch (UnauthorizedAccessException ex)
          {
            Trace.WriteLine(null, TraceLevel.Error, ex, "Base error message 1");
            // Wrapped as IOException so that the outer IOException handler stores it as
            // ConvertException, and its message is shown to the user.
            throw new IOException(System.ExtensionMethods.FormatPlaceHolders(Strings.FileIOException, result.ConvertedFile, ex.Message));
          }
          catch (FileNotFoundException ex)
          {
            Trace.WriteLine(null, TraceLevel.Error, ex, "Base error message 2");
            // This catch must come before the IOException catch because FileNotFoundException
            // derives from IOException; the outer IOException handler records it unchanged.
            throw;
          }
          catch (IOException ex)
          {
            Trace.WriteLine(null, TraceLevel.Error, ex, "Base error message 3");
            throw new IOException(System.ExtensionMethods.FormatPlaceHolders(Strings.FileIOException, result.ConvertedFile, ex.Message));
          }
          catch (DBException ex)
          {
            Trace.WriteLine(null, TraceLevel.Error, ex, "Base error message 5");
            throw new DBException(System.ExtensionMethods.FormatPlaceHolders(Strings.CannotUpdateRingtoneDatabase, fileName, ex.Message));
          }
          catch (Exception ex)
          {
            Trace.WriteLine(null, TraceLevel.Error, ex, "Base error message 4");
            // Any other failure during upload or copy is also turned into an IOException, so its
            // message reaches the user.
            throw new IOException(System.ExtensionMethods.FormatPlaceHolders(Strings.RingtoneUploadError, result.ConvertedFile, ex.Message));
          }
        }
      }
      catch (ArgumentNullException ex)
      {
        result.ConvertException = ex;
        Trace.WriteLine(null, TraceLevel.Error, ex);
      }
      catch (IOException ex)
      {
        result.ConvertException = ex;
        Trace.WriteLine(null, TraceLevel.Error, ex);
      }
      catch (FormatException ex)
      {
        result.ConvertException = ex;
        Trace.WriteLine(null, TraceLevel.Error, ex);
      }
      catch (NotSupportedException ex)
      {
        result.ConvertException = ex;
        Trace.WriteLine(null, TraceLevel.Error, ex);
      }
      catch (Exception ex)
      {
        // Other exception types are only traced. ConvertException stays null, so the completed
        // handler chooses its message from the success flags alone.
        Trace.WriteLine(null, TraceLevel.Error, ex, "ConvertWorker_DoWork");
      }
      finally
      {
        // A file that stopped before it was counted counts as finished too, so the last file to
        // finish still reaches 100.
        if (result.PercentFinished == 0) Interlocked.Increment(ref ((WorkerInfo)e.Argument).FinishedCount[0]);
        // Set in finally so that even an early return or an unlisted exception yields a result for
        // the completed handler.
        e.Result = result;
      }
    }

    private void ConvertWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
    {
      // The cast is valid because ReportProgress in DoWork always passes a ProgressInfo.
      ProgressInfo progressInfo = (ProgressInfo)e.UserState;
      if (progressInfo.ProgressDelegate != null)
        progressInfo.ProgressDelegate(new EventArgs<string>(progressInfo.Message));
    }

    private void ConvertWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      // The cast is valid because DoWork always stores a ConvertResult in its finally block.
      ConvertResult result = (ConvertResult)e.Result;
      // Completions are counted here, on the starting thread, so the batch ends with the last
      // worker to complete, however its conversion went.
      bool batchFinished = Array.IndexOf(_workers, sender) >= 0 && ++_completedWorkers == _workers.Length;

      // A failed delete is only traced, so it does not hide the message or skip the finish
      // callback.
      try
      {
        // ConvertedFile is the converted file in the temporary folder; the copy in the media
        // library path stays.
        if (File.Exists(result.ConvertedFile))
          File.Delete(result.ConvertedFile);
      }
      catch (IOException ex)
      {
        Trace.WriteLine(null, TraceLevel.Error, ex, "ConvertWorker_ProgressChanged");
      }

      // The success message needs both the end of the batch and a positive upload result, so
      // earlier files in a batch never show it, even when they succeed.
      if (batchFinished && result.SuccessFileUpload && result.SuccessDBUpdate)
      {
        MessageBox.Show(this,
                      Strings.RingtoneCreatingFinish,
                      Strings.Info,
                      MessageBoxButtons.OK,
                      MessageBoxIcon.Asterisk);
      }
      else if (result.ConvertException != null)
      {
        // A failure is shown for each file as it completes, with the exception's message, even in
        // the middle of a batch.
        MessageBox.Show(this,
                        result.ConvertException.Message,
                        Strings.Error,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
      }
      else if (!result.SuccessFileUpload)
      {
        MessageBox.Show(this,
                      Strings.RingtoneCreatingError,
                      Strings.Error,
                      MessageBoxButtons.OK,
                      MessageBoxIcon.Error);
      }
      else if (Frame.IDevice.SystemVersion.ProductVersion.Major > 4 && !result.SuccessDBUpdate)
      {
        // Devices whose major product version is above 4, for example 5, get a message that
        // includes the converted file path.
        MessageBox.Show(this,
                    System.ExtensionMethods.FormatPlaceHolders(Strings.ERROR_RingtoneCreatingDB_IO5, result.ConvertedFile),
                    Strings.Warning,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
      }
      else if (!result.SuccessDBUpdate)
      {
        // The database warning for devices with a major product version of 4 or lower.
        MessageBox.Show(this,
                    Strings.RingtoneCreatingErrorDB,
                    Strings.Warning,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
      }

      // The finish callback runs only for the worker that completes the batch, so a batch
      // reports its result once.
      if (batchFinished)
      {
        // The result passed on is only that of the last worker to complete. With three files where
        // the first fails and the last succeeds, true is reported.
        if (result.ResultDelegate != null)
          result.ResultDelegate(new EventArgs<bool>(result.SuccessFileUpload && result.SuccessDBUpdate));
      }
    }

    /// <summary>
    /// Judges by extension only, ignoring case. "Song.MP3" passes, while "song.wav" and a name
    /// without an extension fail.
    /// </summary>
    private static bool ConvertableToRingtone(string file)
    {
      if (file.IsNullOrTrimmedEmpty()) return false;
      string extension = Path.GetExtension(file);
      if (extension == null) return false;
      switch (extension.ToLower())
      {
        case ".mp3":
        case ".m4a":
        case ".m4r":
          return true;
        default:
          return false;
      }
    }
  }
}
