using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ID3Lib;
using Evrefen.Common;
using Evrefen.IPhoneExplorer.Media;
using Evrefen.IPhoneExplorer.Resources;
using Evrefen.IPhoneLib;
using Evrefen.IPhoneLib.Data;
using Evrefen.Serialization.Exceptions;
using TraceLevel = System.Diagnostics.TraceLevel;

namespace Evrefen.IPhoneExplorer.Controls
{
    /// <summary>
    /// A base class for all iPhone Ringtone controls.
    /// </summary>
    public class RingtoneBaseControl : BaseUserControl
	{
		/// <summary>
		/// Serializes the conversion and upload steps of all workers, so only one file is
		/// converted, uploaded and written to the media database at a time, even though each file
		/// has its own background worker.
		/// </summary>
		private static readonly object _convertLockObject = new object();
		private struct ConvertResult
		{
			public string ConvertedFile;
			public bool SuccessFileUpload;
			public bool SuccessDBUpdate;
			public Exception ConvertException;
			public int PercentFinished;
			public Action<EventArgs<bool>> ResultDelegate;
		}
		private struct WorkerInfo
		{
			public int CurrentWorkerNumber;
			public int TotalWorkerCount;
			public BackgroundWorker ConvertWorker;
			public int[] FinishedCount;
			public IID3 ID3Object;
			public Frame Frame;
			public string SourceFile;
			public Action<EventArgs<string>> ProgressDelegate;
			public Action<EventArgs<bool>> ResultDelegate;
		}
		private struct ProgressInfo
		{
			public string Message;
			public Action<EventArgs<string>> ProgressDelegate;
		}

		private AudioConverter _audioConverter;
		private BackgroundWorker[] _workers = null;
		private int _completedWorkers;

		/// <summary>
		/// Gets an instance of audio converter.
		/// </summary>
		private AudioConverter AudioConverter
		{
			// Created on first use. In the shown code it is only accessed inside the conversion
			// lock.
			get { return _audioConverter ?? (_audioConverter = new AudioConverter()); }
		}

		/// <summary>
		/// Initializes a new instance of the class.
		/// </summary>
		public RingtoneBaseControl()
			: base()
		{
		}

		public RingtoneBaseControl(Frame frame, BaseUserControl.ListType listType)
			: base(frame, listType)
		{ }

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			// Only requests cancellation of workers that were created. Any exception is traced so
			// disposal continues.
			if (_workers != null)
			{
				foreach (var worker in _workers)
				{
					try
					{
						if (worker != null)
							worker.CancelAsync();
					}
					catch (Exception ex) { Trace.WriteLine(null, TraceLevel.Warning, ex); }
				}
			}

			base.Dispose(disposing);
		}

		#endregion

		#region Create Ringtone(s)

		/// <summary>
		/// Asynchronously converts all the specified songs to iPhone ringtones (M4R format), uploads them to the iPhone.
		/// </summary>
		/// <param name="sourceFiles">All the songs to be converted to ringtones. They are expected to be one of: Mp3, Wav, M4A.</param>
		/// <param name="progressMethod">Method to be called when some info message arrived.</param>
		/// <param name="finishMethod">Method to be called when conversion has finished.</param>
		/// <exception cref="ArgumentNullException"><paramref name="sourceFile"/> or parts of <paramref name="sourceFile"/> are null or empty.</exception>
		/// <exception cref="InvalidDataException">No ID3 tag in the MP3 source file was found.</exception>
		protected void CreateRingtones(IEnumerable<string> sourceFiles, Action<EventArgs<string>> progressMethod, Action<EventArgs<bool>> finishMethod)
		{
			CreateRingtones(sourceFiles, null, progressMethod, finishMethod);
		}

		/// <summary>
		/// Converts the specified song to an iPhone ringtone (M4R format), and uploads it to the iPhone.
		/// </summary>
		/// <param name="sourceFile">The source MP3 file to be converted. Must have valid ID3 tag.</param>
		/// <param name="progressMethod">Method to be called when some info message arrived.</param>
		/// <param name="finishMethod">Method to be called when conversion has finished.</param>
		/// <exception cref="ArgumentNullException"><paramref name="sourceFile"/> or parts of <paramref name="sourceFile"/> are null or empty.</exception>
		/// <exception cref="InvalidDataException">No MP3 ID3 tag in the source file was found.</exception>
		protected void CreateRingtone(string sourceFile, Action<EventArgs<string>> progressMethod, Action<EventArgs<bool>> finishMethod)
		{
			// Reads the tags first, so a file without ID3v1 or ID3v2 tag fails here before any
			// worker starts.
			var id3Info = new ID3Info(this, sourceFile, true);
			if (!id3Info.ID3v2Info.HaveTag && !id3Info.ID3v1Info.HaveTag)
				throw new InvalidDataException("No MP3 ID3 tag in the source file '{0}' were found.".FormatPlaceHolders(sourceFile));
			// When both tags exist, ID3v2 is preferred.
			if (id3Info.ID3v2Info.HaveTag)
				CreateRingtone(sourceFile, id3Info.ID3v2Info, progressMethod, finishMethod);
			else if (id3Info.ID3v1Info.HaveTag)
				CreateRingtone(sourceFile, id3Info.ID3v1Info, progressMethod, finishMethod);
		}

		/// <summary>
		/// Converts the specified song to an iPhone ringtone (M4R format), and uploads it to the iPhone.
		/// </summary>
		/// <param name="sourceFile">The source MP3 file to be converted.</param>
		/// <param name="id3">ID3 tag.</param>
		/// <param name="progressMethod">Method to be called when some info message arrived.</param>
		/// <param name="finishMethod">Method to be called when conversion has finished.</param>
		/// <exception cref="ArgumentNullException"><paramref name="sourceFile"/> or parts of <paramref name="sourceFile"/> are null or empty.</exception>
		protected void CreateRingtone(string sourceFile,  IID3 id3, Action<EventArgs<string>> progressMethod, Action<EventArgs<bool>> finishMethod)
		{
			// Wraps the single file and its tag into one-element arrays so the batch path with
			// index-matched tags is reused.
			var sourceFiles = new[] { sourceFile };
			CreateRingtones(sourceFiles, new[] { id3 }, progressMethod, finishMethod);
		}

		/// <summary>
		/// Asynchronously converts all the specified songs to iPhone ringtones (M4R format), uploads them to the iPhone.
		/// </summary>
		/// <param name="sourceFiles">All the songs to be converted to ringtones. They are expected to be one of: Mp3, Wav, M4A.</param>
		/// <param name="id3Objects">Corresponding ID3 tasks for the files</param>
		/// <param name="progressMethod">Method to be called when some info message arrived.</param>
		/// <param name="finishMethod">Method to be called when conversion has finished.</param>
		/// <exception cref="ArgumentNullException"><paramref name="sourceFile"/> or parts of <paramref name="sourceFile"/> are null or empty.</exception>
		/// <exception cref="InvalidDataException">No ID3 tag in the MP3 source file was found.</exception>
		private void CreateRingtones(IEnumerable<string> sourceFiles, IID3[] id3Objects, Action<EventArgs<string>> progressMethod, Action<EventArgs<bool>> finishMethod)
		{
			// A null list still reports failure through finishMethod, so callers always get a
			// result.
			if (sourceFiles == null)
			{
				if (finishMethod != null)
					finishMethod(new EventArgs<bool>(false));
				return;
			}

			// Runs before any worker starts, because each worker copies its result into
			// ITunesMediaPath.
			Frame.SelectAndSetITunesMediaPath();

			var files = sourceFiles.ToArray();
			// One slot per input file. Slots for skipped files stay null, and Dispose tolerates
			// that.
			_workers = new BackgroundWorker[files.Length];
			_completedWorkers = 0;
			var finishedCount = new int[1];
			for (int i = 0; i < files.Length; i++)
			{
				string sourceFile = files[i];

				#region Tests

				// An empty name or a missing file ends the whole batch at once. Workers already
				// started for earlier files keep running.
				if (sourceFile.IsNullOrTrimmedEmpty())
				{
					MessageBox.Show(this, Strings.SelectSourceFile, Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
					if (finishMethod != null)
						finishMethod(new EventArgs<bool>(false));
					return;
				}

				if (!File.Exists(sourceFile))
				{
					MessageBox.Show(this, string.Format(Strings.FileNotFound, sourceFile), Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					if (finishMethod != null)
						finishMethod(new EventArgs<bool>(false));
					return;
				}

				// An unsupported file is only skipped, and the remaining files are still
				// processed.
				if (!ConvertableToRingtone(sourceFile))
				{
					MessageBox.Show(this, Strings.NotConvertableToRingtone.FormatPlaceHolders(Path.GetFileName(sourceFile)), Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
					// A skipped file counts as finished, so it completes the batch when it is the
					// last one to finish.
					Interlocked.Increment(ref finishedCount[0]);
					if (++_completedWorkers == files.Length && finishMethod != null)
						finishMethod(new EventArgs<bool>(false));
					continue;
				}

				#endregion

				_workers[i] = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
				_workers[i].DoWork += ConvertWorker_DoWork;
				_workers[i].RunWorkerCompleted += ConvertWorker_RunWorkerCompleted;
				_workers[i].ProgressChanged += ConvertWorker_ProgressChanged;
				
				IID3 id3;
				// Without a usable supplied tag, the file's own tags are read. The order is ID3v2,
				// then ID3v1, then the QuickTime reader. When none has a tag, the empty ID3v1
				// object is used, so id3 is never null here.
				if (id3Objects == null || id3Objects.Length == 0 || id3Objects.Length - 1 > i || id3Objects[i] == null)
				{
					var id3Info = new ID3Info(this, sourceFile, true);
					if (id3Info.ID3v2Info.HaveTag)
						id3 = id3Info.ID3v2Info;
					else if (id3Info.ID3v1Info.HaveTag)
						id3 = id3Info.ID3v1Info;
					else if (id3Info.QTReader.HaveTag)
						id3 = id3Info.QTReader;
					else
						id3 = id3Info.ID3v1Info;
				}
				else
					id3 = id3Objects[i];
				// The tag object is changed here, so the title falls back to the file name both
				// for the message and for the ringtone entry.
				if (id3.Title.IsNullOrTrimmedEmpty())
					id3.Title = Path.GetFileNameWithoutExtension(sourceFile);
				OnLoading(new EventArgs<string>(string.Format(Strings.ConvertingStarted, id3.Title)));
				// CurrentWorkerNumber is 1-based to match the percentage calculation in the
				// worker.
				var args = new WorkerInfo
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
				_workers[i].RunWorkerAsync(args);
			}
		}

		#region ConvertWorker_ - private eventhanders

		private void ConvertWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			var ret = new ConvertResult();
			// A null database manager calls the result delegate directly from the worker thread
			// and returns with an empty result.
			try
			{
				var workArgs = (WorkerInfo) e.Argument;
				ret.ResultDelegate = workArgs.ResultDelegate;
				Trace.WriteLine(null, TraceLevel.Verbose, "Renaming source file from {0}".FormatPlaceHolders(workArgs.SourceFile));
				var databaseManager = Frame.GetIPhoneDatabaseManager(CopyOfLocationDatabase);
				if (databaseManager == null)
				{
					ret.ResultDelegate(new EventArgs<bool>(false));
					return;
				}
				// The new name comes from the phone's media database and keeps the extension of
				// the source file. The converted output takes its base name and the M4R extension,
				// so "XYZ.mp3" becomes "XYZ" plus the M4R extension.
				string newFileName = MediaFile.CreateNewMediaFilename(databaseManager, Path.GetExtension(workArgs.SourceFile), true);
				Trace.WriteLine(null, TraceLevel.Verbose, "Renamed source file to {0}".FormatPlaceHolders(newFileName));
				string convertedFileName = Path.GetFileNameWithoutExtension(newFileName);
				convertedFileName += OutputFormatDetailsAttribute.GetExtension(OutputFormat.M4R);
				// The output is written to the temp folder first. The completion handler deletes
				// it there after upload and copy.
				string destinationFileName = Path.Combine(workArgs.Frame.UserSettings.CustomTempPath, convertedFileName);
				Trace.WriteLine(null, TraceLevel.Verbose, "Destination file name: '{0}'".FormatPlaceHolders(destinationFileName));
				string destinationFileNameWithoutBackslash;
				IPhoneRingtone newRingtone;
				IPhoneMediaDatabase iPhoneMediaDatabase;
				FileInfo fi;
				lock (_convertLockObject)
				{
				// Integer share of the files finished in the batch. With 4 files, the second to
				// finish gives 100 * 2 / 4 = 50 and the last gives 100. The value is used for
				// progress reports. The guard avoids dividing by zero.
				ret.PercentFinished = 100 * Interlocked.Increment(ref workArgs.FinishedCount[0]) / (workArgs.TotalWorkerCount > 0 ? workArgs.TotalWorkerCount : 1);
					Trace.WriteLine(null, TraceLevel.Verbose, "Percent finished {0}".FormatPlaceHolders(ret.PercentFinished));
				Trace.WriteLine(null, TraceLevel.Verbose, "Convert media ->");
					ret.ConvertedFile = AudioConverter.Start(workArgs.SourceFile, destinationFileName, OutputFormat.M4R, workArgs.Frame.UserSettings.CustomTempPath, workArgs.ID3Object);
				Trace.WriteLine(null, TraceLevel.Verbose, "Convert media <-");
					if (ret.ConvertedFile == null || !File.Exists(ret.ConvertedFile))
					throw new FileNotFoundException(Strings.ConvertException.FormatPlaceHolders(Path.GetFileName(workArgs.SourceFile)));
				destinationFileNameWithoutBackslash = Path.GetFileName(ret.ConvertedFile);
				if (destinationFileNameWithoutBackslash == null)
					return;
				System.Threading.Thread.Sleep(500);

				Trace.WriteLine(null, TraceLevel.Verbose, "Create IPhoneRingtone object ->");
					newRingtone = new IPhoneRingtone(Frame.IPhone)
				                  	{
					                  	Album = workArgs.ID3Object.Album ?? string.Empty,
					                  	AlbumArtist = workArgs.ID3Object.Artist ?? string.Empty,
					                  	Artist = workArgs.ID3Object.Artist ?? string.Empty,
					                  	FileName = destinationFileNameWithoutBackslash,
					                  	Genre = workArgs.ID3Object.Genre ?? string.Empty,
					                  	Title = workArgs.ID3Object.Title ?? Path.GetFileNameWithoutExtension(convertedFileName),
					                  	TotalTime_Milliseconds = workArgs.ID3Object.TotalTime_Milliseconds,
					                  	Year = workArgs.ID3Object.Year,
					                  	Comment = workArgs.ID3Object.Comment
				                  	};
					newRingtone.SaveProgress += NewRingtone_SaveProgress;

					Trace.WriteLine(null, TraceLevel.Verbose, "Create IPhoneRingtone object <-");

				// Inner failures are logged, then rethrown as IOException or DBException with a
				// localized message. The outer catches store IOException and similar types in
				// ConvertException so the user sees that message. Exceptions of other types are
				// only traced.
				try
				{
					OnUploading(new EventArgs<string>(convertedFileName));
					// ReportProgress raises ProgressChanged on the thread that started the worker.
					// The delegate travels with the message, so each batch reports to its own
					// callback.
					workArgs.ConvertWorker.ReportProgress(ret.PercentFinished,
					                                      new ProgressInfo
					                                      {
					                                      	Message = string.Format(Strings.UploadFile, convertedFileName),
					                                      	ProgressDelegate = workArgs.ProgressDelegate
					                                      });
					Trace.WriteLine(null, TraceLevel.Verbose, "Upload IPhone ringtone ->");
						ret.SuccessFileUpload = newRingtone.Save(Frame.IPhone, ret.ConvertedFile);
					Trace.WriteLine(null, TraceLevel.Verbose, "Upload IPhone ringtone result = '{0}' <-".FormatPlaceHolders(ret.SuccessFileUpload));
					OnUploaded(new EventArgs<string>(convertedFileName));

						Trace.WriteLine(null, TraceLevel.Verbose, "Copy IPhone ringtone to iTunes Media path ->");
						// If the API copy reports failure, File.Copy is tried next and overwrites
						// any existing file of the same name.
						if (!Frame.FileFunction.Copy(ret.ConvertedFile, Path.Combine(workArgs.Frame.UserSettings.ITunesMediaPath, destinationFileNameWithoutBackslash), IntPtr.Zero, false))
						{
							Trace.WriteLine(null, TraceLevel.Verbose, "Copying with API failed; try second copy way");
							File.Copy(ret.ConvertedFile, Path.Combine(workArgs.Frame.UserSettings.ITunesMediaPath, destinationFileNameWithoutBackslash), true);
						}
						Trace.WriteLine(null, TraceLevel.Verbose, "Copy IPhone ringtone to iTunes Media path <-");

					// The media database is changed only after the file itself reached the phone.
					if (ret.SuccessFileUpload)
					{
						workArgs.ConvertWorker.ReportProgress(ret.PercentFinished,
						                                      new ProgressInfo
						                                      {
						                                      	Message = Strings.RingtoneUploaded,
						                                      	ProgressDelegate = workArgs.ProgressDelegate
						                                      });

						iPhoneMediaDatabase = new IPhoneMediaDatabase(CopyOfLibraryDatabase, CopyOfLocationDatabase);
						Trace.WriteLine(null, TraceLevel.Verbose, "IPhoneMediaDatabase initialized");
						fi = new FileInfo(ret.ConvertedFile);
						Trace.WriteLine(null, TraceLevel.Verbose, "Add IPhone ringtone to database ->");
						workArgs.ConvertWorker.ReportProgress(ret.PercentFinished,
						                                      new ProgressInfo
						                                      {
						                                      	Message = Strings.MediaDatabaseUpdating,
						                                      	ProgressDelegate = workArgs.ProgressDelegate
						                                      });
						ret.SuccessDBUpdate =
							iPhoneMediaDatabase.AddRingtone(workArgs.ID3Object, destinationFileNameWithoutBackslash, fi.Length);
						workArgs.ConvertWorker.ReportProgress(ret.PercentFinished,
						                                      new ProgressInfo
						                                      {
						                                      	Message = Strings.MediaDatabaseUpdated,
						                                      	ProgressDelegate = workArgs.ProgressDelegate
						                                      });
						Trace.WriteLine(null, TraceLevel.Verbose, "Add IPhone ringtone to database result = '{0}' <-".FormatPlaceHolders(ret.SuccessDBUpdate));
						if (ret.SuccessDBUpdate)
						{
							workArgs.ConvertWorker.ReportProgress(ret.PercentFinished,
							                                      new ProgressInfo
							                                      {
							                                      	Message = Strings.MediaDatabaseUploading,
							                                      	ProgressDelegate = workArgs.ProgressDelegate
							                                      });
							Trace.WriteLine(null, TraceLevel.Verbose, "Update database ->");
							// The library and location databases are uploaded one after the other,
							// and only after AddRingtone succeeded on the local copies.
							UploadFile(CopyOfLibraryDatabase, IPhoneDirectories.GetAudioLibraryDatabasePath(Frame.IPhone), true, false);
							Trace.WriteLine(null, TraceLevel.Verbose, "Update library database finished");
							UploadFile(CopyOfLocationDatabase, IPhoneDirectories.GetAudioLocationDatabasePath(Frame.IPhone), true, false);
							Trace.WriteLine(null, TraceLevel.Verbose, "Update location database finished");
							Trace.WriteLine(null, TraceLevel.Verbose, "Update database <-");
							workArgs.ConvertWorker.ReportProgress(ret.PercentFinished,
							                                      new ProgressInfo
							                                      {
							                                      	Message = Strings.MediaDatabaseUploaded,
							                                      	ProgressDelegate = workArgs.ProgressDelegate
							                                      });
						}
					}
				}
				catch (UnauthorizedAccessException exc) { Trace.WriteLine(null, TraceLevel.Error, exc, "Base error message 1"); throw new IOException(Strings.FileIOException.FormatPlaceHolders(ret.ConvertedFile, exc.Message)); }
				catch (FileNotFoundException fnfEx) { Trace.WriteLine(null, TraceLevel.Error, fnfEx, "Base error message 2"); throw; }
				catch (IOException ioEx) { Trace.WriteLine(null, TraceLevel.Error, ioEx, "Base error message 3"); throw new IOException(Strings.FileIOException.FormatPlaceHolders(ret.ConvertedFile, ioEx.Message)); }
				catch (DBException dbEx) { Trace.WriteLine(null, TraceLevel.Error, dbEx, "Base error message 5"); throw new DBException(Strings.CannotUpdateRingtoneDatabase.FormatPlaceHolders(destinationFileNameWithoutBackslash, dbEx.Message)); }
				catch (Exception ex) { Trace.WriteLine(null, TraceLevel.Error, ex, "Base error message 4"); throw new IOException(Strings.RingtoneUploadError.FormatPlaceHolders(ret.ConvertedFile, ex.Message)); }
				}
			}
			catch (ArgumentNullException ex) { ret.ConvertException = ex; Trace.WriteLine(null, TraceLevel.Error, ex); }
			catch (IOException ex) { ret.ConvertException = ex; Trace.WriteLine(null, TraceLevel.Error, ex); }
			catch (FormatException ex) { ret.ConvertException = ex; Trace.WriteLine(null, TraceLevel.Error, ex); }
			catch (NotSupportedException ex) { ret.ConvertException = ex; Trace.WriteLine(null, TraceLevel.Error, ex); }
			catch (Exception ex) { Trace.WriteLine(null, TraceLevel.Error, ex, "ConvertWorker_DoWork"); }
			finally
			{
				// A file that stopped before it was counted counts as finished too, so the last
				// file to finish still reaches 100.
				if (ret.PercentFinished == 0) Interlocked.Increment(ref ((WorkerInfo)e.Argument).FinishedCount[0]);
				// Always sets a ConvertResult, even after an exception or an early return, because
				// the completion handler casts e.Result to this struct.
				e.Result = ret;
			}
		}

		private void NewRingtone_SaveProgress(object sender, EventArgs<string, ProgressEventArgs> e)
		{
			OnUploadDownloadProgress(e);
		}

		private void ConvertWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			// UserState is always a ProgressInfo in this class, since every ReportProgress call
			// here passes one.
			var progressInfo = (ProgressInfo)e.UserState;
			if (progressInfo.ProgressDelegate != null)
				progressInfo.ProgressDelegate(new EventArgs<string>(progressInfo.Message));
		}

		private void ConvertWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Runs on the thread that started the worker, so showing message boxes and calling the
			// result delegate here is done on that thread.
			var result = (ConvertResult) e.Result;
			// Completions are counted here, on the starting thread, so the batch ends with the
			// last worker to complete, however its conversion went.
			bool batchFinished = Array.IndexOf(_workers, sender) >= 0 && ++_completedWorkers == _workers.Length;
			try
			{
				// File.Exists returns false for null, so a result whose conversion never produced
				// a file is skipped here.
				if (File.Exists(result.ConvertedFile))
					File.Delete(result.ConvertedFile);
			}
			catch (IOException exc) { Trace.WriteLine(null, TraceLevel.Error, exc, "ConvertWorker_ProgressChanged"); }
			// Checked in this order: full success when the batch is finished first, then a
			// captured exception, then a failed upload, then a failed database update. A failure
			// on a worker other than the last still shows its own message.
			if (batchFinished && result.SuccessFileUpload && result.SuccessDBUpdate)
			{
				MessageBox.Show(this, Strings.RingtoneCreatingFinish, Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else if (result.ConvertException != null)
			{
				MessageBox.Show(this, result.ConvertException.Message, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else if (!result.SuccessFileUpload)
			{
				MessageBox.Show(this, Strings.RingtoneCreatingError, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else if (!result.SuccessDBUpdate)
			{
				MessageBox.Show(this, Strings.RingtoneCreatingErrorDB, Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			// Only the worker that completes the batch calls the finish delegate.
			if (batchFinished && result.ResultDelegate != null)
				result.ResultDelegate(new EventArgs<bool>(result.SuccessFileUpload && result.SuccessDBUpdate));
		}

		#endregion

		#endregion

		/// <summary>
		/// Returns the value indicating whether the passed file can be converted to ringtone or not.
		/// </summary>
		/// <param name="file"></param>
		/// <returns></returns>
		private static bool ConvertableToRingtone(string file)
		{
			// The extension test ignores case. Only .mp3, .m4a and .m4r are accepted. Files
			// without an extension are rejected.
			if (file.IsNullOrTrimmedEmpty())
				return false;

			var ext = Path.GetExtension(file);
			if (ext != null)
				switch (ext.ToLower())
				{
					case ".mp3":
					case ".m4a":
					case ".m4r":
						return true;
				}
			return false;
		}
	}
}
