/*
 * Base class for backup workers that tracks the state of one run, works out sizes and free space
 * for a profile, and reports progress to subscribers. Derived workers implement Start, Restart,
 * Break, Stop and the restore properties, and drive the lifecycle by calling the protected On*
 * raisers, which set the IsRunning, IsStopped, IsFinished and IsBreak flags before notifying
 * handlers. Each raiser walks the handler list itself, marshals to a handler's thread when its
 * target is an ISynchronizeInvoke that requires it, and swallows exceptions thrown by handlers.
 * FindFilesToBackup expands the profile's folder entries into file entries and sums raw and
 * estimated compressed sizes. A one-second timer started by OnStarted turns the latest Progress
 * values into a remaining-time estimate, and Reset clears per-run state so the same instance can
 * run again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Evrefen.Arc;
using Evrefen.Arc.Zip;
using Evrefen.SysBackup.Data;
using Evrefen.Common;
using Evrefen.Common.WMI;
using System.Timers;
using System.Diagnostics;
using Evrefen.SysBackup.Resources;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.SysBackup.Worker
{
  public abstract class AbstractWorker
  {
    #region Constructors (1)

    public AbstractWorker(IFrameBase frame, Profile profile)
    {
      if( frame == null )
        throw new ArgumentNullException("frame");

      if( profile == null )
        throw new ArgumentNullException("profile");

      _frame = frame;
      _profile = profile;
      // Both searched flags start true, so reading AvailableDiskSize on a new worker returns 0
      // without a drive lookup until Reset or AvailableFreeDiskSpace(Profile) clears the flag.
      _isBackupsizeSearched = true;
      _isDiskspaceSearched = true;

      // Runs after _profile is assigned; if it ran earlier, WorkerProfile would create and log a
      // new empty Profile instead.
      SetupTrace();
    }

    #endregion Constructors

    #region Events (26)

    // Define the event handlers.
    #region Event Handling (21)

    public event EventHandler<EventArgs<FileInfo>> CurrentCopiedFile;
    /// <summary>
    /// Raised through Message, which stamps each text with DateTime.Now and a ProtocolType.
    /// </summary>
    public event EventHandler<ProtocolEventArgs> ProtocolMessage;
    public event EventHandler<EventArgs<long>> FreeDiscSpace;
    public event EventHandler<EventArgs<long>> BackupTotalSize;
    public event EventHandler<EventArgs<long>> CurrentCopiedSize;
    public event EventHandler<EventArgs<long>> CurrentCopiedSizeCompressed;
    public event EventHandler Finish;
    public event EventHandler Started;
    public event EventHandler Breaked;
    public event EventHandler Stopped;
    /// <summary>
    /// Besides notifying subscribers, the latest arguments of this event feed the remaining-time
    /// estimate, but they are stored only while at least one handler is attached.
    /// </summary>
    public event EventHandler<ProcessEventArgs> Progress;
    public event StringReturnEventHandler CurrentCopiedStatus;
    /// <summary>
    /// The value is a duration stored as ticks in a DateTime, not a clock time. It is raised from
    /// the timer's thread-pool thread, so a handler whose target is not an ISynchronizeInvoke runs
    /// off the UI thread.
    /// </summary>
    public event EventHandler<EventArgs<DateTime>> RemainingTime;
    public event EventHandler<EventArgs<Exception>> CriticalError;
    public event EventHandler Cancelled;

    #endregion Event Handling 

    #region Abstract (2)

    public abstract void Restart();
    public abstract void Start();

    #endregion Abstract

    #region Virtual (3)

    public abstract void Break();
    /// <summary>
    /// Resets run state but keeps the current profile.
    /// </summary>
    public virtual void Reset()
    {
      Reset(false);
    }
    /// <summary>
    /// Returns the worker to its pre-run state by clearing sizes, status flags, the cached date
    /// suffix and the copy index, and by stopping and dropping the estimate timer. Clearing both
    /// searched flags makes the next AvailableDiskSize read search the drives again. With
    /// clearProfile true the profile becomes null, and the next WorkerProfile read creates an empty
    /// Profile. _lastRestoreProfile, _startTime, the stored progress arguments and IsRunning keep
    /// their values.
    /// </summary>
    public virtual void Reset(bool clearProfile)
    {
      if( clearProfile )
        _profile = null;

      _fastzip = null;
      _backupSize = 0;
      _backupSizeCompressed = 0;
      _availableDisksize = 0;

      _isBackupsizeSearched = false;
      _isDiskspaceSearched = false;
      _finished = false;
      _stopped = false;
      _breaked = false;
      _datetimeExtension = null;
      _copiedIndex = 0;

      if( _estimatedEndTimer != null ) {
        _estimatedEndTimer.Enabled = false;
        _estimatedEndTimer.Dispose();
      }
      _estimatedEndTimer = null;
      System.GC.Collect();
    }
    public abstract void Stop();

    #endregion Virtual

    #region Event Delegates (14)

    /// <summary>
    /// Raises the <see cref="CurrentCopiedFile"/> event.
    /// </summary>
    /// <param name="e">An <see cref="EventArgs{T}"/> that contains the event data.</param>
    protected virtual void OnCurrentCopiedFile(EventArgs<FileInfo> e)
    {
      // Pattern shared by every raiser. Each handler in the invocation list is called on its own,
      // so it can be marshalled to its own target's thread. A handler that throws is silenced
      // without stopping later handlers. Invoke is synchronous, so the raising thread waits until
      // the UI thread has run the handler.
      if( CurrentCopiedFile != null ) {
        foreach( EventHandler<EventArgs<FileInfo>> eh in CurrentCopiedFile.GetInvocationList() ) {
          ISynchronizeInvoke si = eh.Target as ISynchronizeInvoke;

          try {
            if( si != null && si.InvokeRequired )
              si.Invoke(eh, new Object[] { this, e });
            else
              eh(this, e);
          } catch { }
        }
      }
    }

    /// <summary>
    /// Raises the <see cref="ProtocolMessage"/> event.
    /// </summary>
    /// <param name="e">An <see cref="ProtocolEventArgs"/> that contains the event data.</param>
    protected virtual void OnProtocolMessage(ProtocolEventArgs e)
    {
      if( ProtocolMessage != null ) {
        foreach( EventHandler<ProtocolEventArgs> eh in ProtocolMessage.GetInvocationList() ) {
          ISynchronizeInvoke si = eh.Target as ISynchronizeInvoke;

          try {
            if( si != null && si.InvokeRequired )
              si.Invoke(eh, new Object[] { this, e });
            else
              eh(this, e);
          } catch { }
        }
      }
    }

    /// <summary>
    /// Raises the <see cref="FreeDiscSpace"/> event.
    /// </summary>
    /// <param name="e">An <see cref="EventArgs{T}"/> that contains the event data.</param>
    protected virtual void OnFreeDiscSpace(EventArgs<long> e)
    {
      if( FreeDiscSpace != null ) {
        foreach( EventHandler<EventArgs<long>> eh in FreeDiscSpace.GetInvocationList() ) {
          ISynchronizeInvoke si = eh.Target as ISynchronizeInvoke;

          try {
            if( si != null && si.InvokeRequired )
              si.Invoke(eh, new Object[] { this, e });
            else
              eh(this, e);
          } catch { }
        }
      }
    }

    /// <summary>
    /// Raises the <see cref="BackupTotalSize"/> event.
    /// </summary>
    /// <param name="e">An <see cref="EventArgs{T}"/> that contains the event data.</param>
    protected virtual void OnBackupTotalSize(EventArgs<long> e)
    {
      if( BackupTotalSize != null ) {
        foreach( EventHandler<EventArgs<long>> eh in BackupTotalSize.GetInvocationList() ) {
          ISynchronizeInvoke si = eh.Target as ISynchronizeInvoke;

          try {
            if( si != null && si.InvokeRequired )
              si.Invoke(eh, new Object[] { this, e });
            else
              eh(this, e);
          } catch { }
        }
      }
    }

    /// <summary>
    /// Raises the <see cref="CurrentCopiedSize"/> event.
    /// </summary>
    /// <param name="e">An <see cref="EventArgs{T}"/> that contains the event data.</param>
    protected virtual void OnCurrentCopiedSize(EventArgs<long> e)
    {
      if( CurrentCopiedSize != null ) {
        foreach( EventHandler<EventArgs<long>> eh in CurrentCopiedSize.GetInvocationList() ) {
          ISynchronizeInvoke si = eh.Target as ISynchronizeInvoke;

          try {
            if( si != null && si.InvokeRequired )
              si.Invoke(eh, new Object[] { this, e });
            else
              eh(this, e);
          } catch { }
        }
      }
    }

    /// <summary>
    /// Raises the <see cref="CurrentCopiedSizeCompressed"/> event.
    /// </summary>
    /// <param name="e">An <see cref="EventArgs{T}"/> that contains the event data.</param>
    protected virtual void OnCurrentCopiedSizeCompressed(EventArgs<long> e)
    {
      if( CurrentCopiedSizeCompressed != null ) {
        foreach( EventHandler<EventArgs<long>> eh in CurrentCopiedSizeCompressed.GetInvocationList() ) {
          ISynchronizeInvoke si = eh.Target as ISynchronizeInvoke;

          try {
            if( si != null && si.InvokeRequired )
              si.Invoke(eh, new Object[] { this, e });
            else
              eh(this, e);
          } catch { }
        }
      }
    }

    /// <summary>
    /// Raises the <see cref="Finish"/> event.
    /// </summary>
    /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
    protected virtual void OnFinish(EventArgs e)
    {
      // Flags are set before handlers run, so a handler reading IsRunning or IsFinished already
      // sees the finished state. The timer is disposed here so that no estimate arrives after
      // completion.
      IsFinished = true;
      IsStopped = false;
      IsBreak = false;
      IsRunning = false;

      if( _estimatedEndTimer != null ) {
        _estimatedEndTimer.Enabled = false;
        _estimatedEndTimer.Dispose();
      }
      _estimatedEndTimer = null;

      // The log entry and status text go out before the Finish subscribers are called.
      Message(ProtocolType.OK, strings.BackupCompleted);
      this.OnCurrentCopiedStatus(new StringReturnEventArgs(strings.Finish));
      if( Finish != null ) {
        foreach( EventHandler eh in Finish.GetInvocationList() ) {
          ISynchronizeInvoke si = eh.Target as ISynchronizeInvoke;

          try {
            // _stopped is cleared before each handler, so every Finish handler starts with
            // IsStopped false even if an earlier handler set it.
            _stopped = false;
            if( si != null && si.InvokeRequired )
              si.Invoke(eh, new Object[] { this, e });
            else
              eh(this, e);
          } catch { }
        }
      }
    }

    /// <summary>
    /// Raises the <see cref="Cancelled"/> event.
    /// </summary>
    /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
    protected virtual void OnCancelled(EventArgs e)
    {
      // Reaches the same terminal state as OnFinish, but sends no protocol message or status text.
      IsFinished = true;
      IsStopped = false;
      IsBreak = false;
      IsRunning = false;

      if( _estimatedEndTimer != null ) {
        _estimatedEndTimer.Enabled = false;
        _estimatedEndTimer.Dispose();
      }
      _estimatedEndTimer = null;

      if( Cancelled != null ) {
        foreach( EventHandler eh in Cancelled.GetInvocationList() ) {
          ISynchronizeInvoke si = eh.Target as ISynchronizeInvoke;

          try {
            _stopped = false;
            if( si != null && si.InvokeRequired )
              si.Invoke(eh, new Object[] { this, e });
            else
              eh(this, e);
          } catch { }
        }
      }
    }

    /// <summary>
    /// Raises the <see cref="Started"/> event.
    /// </summary>
    /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
    protected virtual void OnStarted(EventArgs e)
    {
      // _startTime is reset here, and the remaining-time estimate measures elapsed time from this
      // point.
      Message(ProtocolType.OK, strings.BackupStarted);
      this._startTime = DateTime.Now;
      IsStopped = false;
      IsFinished = false;
      IsBreak = false;
      IsRunning = true;
      // Reading EstimatedEndTimeTimer creates a new timer if Reset or an earlier terminal raiser
      // disposed the previous one.
      EstimatedEndTimeTimer.Enabled = true;
      IsRunning = true;
      this.OnCurrentCopiedStatus(new StringReturnEventArgs(strings.Started));
      if( Started != null ) {
        foreach( EventHandler eh in Started.GetInvocationList() ) {
          ISynchronizeInvoke si = eh.Target as ISynchronizeInvoke;

          try {
            if( si != null && si.InvokeRequired )
              si.Invoke(eh, new Object[] { this, e });
            else
              eh(this, e);
          } catch { }
        }
      }
    }

    /// <summary>
    /// Raises the <see cref="Breaked"/> event.
    /// </summary>
    /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
    protected virtual void OnBreaked(EventArgs e)
    {
      // A break leaves the estimate timer running, whereas Finish, Cancelled and Stopped dispose
      // it.
      Message(ProtocolType.Warn, strings.StoppedByUser);
      OnCurrentCopiedStatus(new StringReturnEventArgs(strings.Wait));
      IsBreak = true;
      IsRunning = false;
      IsFinished = false;
      IsStopped = false;
      if( Breaked != null ) {
        foreach( EventHandler eh in Breaked.GetInvocationList() ) {
          ISynchronizeInvoke si = eh.Target as ISynchronizeInvoke;

          try {
            _stopped = false;
            if( si != null && si.InvokeRequired )
              si.Invoke(eh, new Object[] { this, e });
            else
              eh(this, e);
          } catch { }
        }
      }
    }

    /// <summary>
    /// Raises the <see cref="Stopped"/> event.
    /// </summary>
    /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
    protected virtual void OnStopped(EventArgs e)
    {
      Message(ProtocolType.Error, strings.CancelledByUser);
      OnCurrentCopiedStatus(new StringReturnEventArgs(strings.Cancelled));
      IsStopped = true;
      IsBreak = false;
      IsRunning = false;
      IsFinished = false;

      if( _estimatedEndTimer != null ) {
        _estimatedEndTimer.Enabled = false;
        _estimatedEndTimer.Dispose();
      }
      _estimatedEndTimer = null;
      if( Stopped != null ) {
        foreach( EventHandler eh in Stopped.GetInvocationList() ) {
          ISynchronizeInvoke si = eh.Target as ISynchronizeInvoke;

          try {
            // This is the reverse of the other raisers: _stopped is set true before each handler,
            // so each Stopped handler sees IsStopped true.
            _stopped = true;
            if( si != null && si.InvokeRequired )
              si.Invoke(eh, new Object[] { this, e });
            else
              eh(this, e);
          } catch { }
        }
      }
    }

    /// <summary>
    /// Raises the <see cref="Progress"/> event.
    /// </summary>
    /// <param name="e">An <see cref="ProcessEventArgs"/> that contains the event data.</param>
    protected virtual void OnProgress(ProcessEventArgs e)
    {
      if( Progress != null ) {
        // EstimatedEndTimeTimer_Elapsed reads this reference from the timer thread, so the
        // estimate follows whatever arguments were raised last.
        _progressEventForEstimatedEndTimeTimer = e;
        foreach( EventHandler<ProcessEventArgs> eh in Progress.GetInvocationList() ) {
          ISynchronizeInvoke si = eh.Target as ISynchronizeInvoke;

          try {
            if( si != null && si.InvokeRequired )
              si.Invoke(eh, new Object[] { this, e });
            else
              eh(this, e);
          } catch { }
        }
      }
    }

    /// <summary>
    /// Raises the <see cref="CurrentCopiedStatus"/> event.
    /// </summary>
    /// <param name="e">An <see cref="StringReturnEventArgs"/> that contains the event data.</param>
    protected virtual void OnCurrentCopiedStatus(StringReturnEventArgs e)
    {
      if( CurrentCopiedStatus != null ) {
        foreach( StringReturnEventHandler eh in CurrentCopiedStatus.GetInvocationList() ) {
          ISynchronizeInvoke si = eh.Target as ISynchronizeInvoke;

          try {
            if( si != null && si.InvokeRequired )
              si.Invoke(eh, new Object[] { this, e });
            else
              eh(this, e);
          } catch { }
        }
      }
    }

    /// <summary>
    /// Raises the <see cref="RemainingTime"/> event.
    /// </summary>
    /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
    protected virtual void OnRemainingTime(EventArgs<DateTime> e)
    {
      if( RemainingTime != null ) {
        foreach( EventHandler<EventArgs<DateTime>> eh in RemainingTime.GetInvocationList() ) {
          ISynchronizeInvoke si = eh.Target as ISynchronizeInvoke;

          try {
            if( si != null && si.InvokeRequired )
              si.Invoke(eh, new Object[] { this, e });
            else
              eh(this, e);
          } catch { }
        }
      }
    }

    protected virtual void OnCriticalError(EventArgs<Exception> e)
    {
      if( CriticalError != null ) {
        foreach( EventHandler<EventArgs<Exception>> eh in CriticalError.GetInvocationList() ) {
          ISynchronizeInvoke si = eh.Target as ISynchronizeInvoke;

          try {
            if( si != null && si.InvokeRequired )
              si.Invoke(eh, new Object[] { this, e });
            else
              eh(this, e);
          } catch { }
        }
      }
    }

    #endregion Event Delegates

    #region Protected (1)

    /// <summary>
    /// Wraps the text and the current time into ProtocolEventArgs and raises ProtocolMessage.
    /// Because the method is virtual, derived workers can override it to change how log output is
    /// produced.
    /// </summary>
    protected virtual void Message(ProtocolType protocolType, String text)
    {
      OnProtocolMessage(new ProtocolEventArgs(protocolType, DateTime.Now, text));
    }

    #endregion Protected

    #region Public (1)

    /// <summary>
    /// Switches to the given profile, zeroes the cached free space and clears both searched flags,
    /// then runs a fresh lookup. Unlike AvailableDiskSize, it always queries the drives.
    /// </summary>
    public virtual long AvailableFreeDiskSpace(Profile profile)
    {
      _profile = profile;
      _availableDisksize = 0;
      _isBackupsizeSearched = false;
      _isDiskspaceSearched = false;
      return AvailableFreeDiskSpace();
    }

    #endregion Public

    #endregion Events

    #region Properties (25)


    public IFrameBase Frame
    {
      get { return _frame; }
    }

    /// <summary>
    /// Never returns null: when the profile is missing, a new empty Profile is created and kept.
    /// </summary>
    public virtual Profile WorkerProfile
    {
      get
      {
        if( _profile == null )
          _profile = new Profile();

        return _profile;
      }
      set { _profile = value; }
    }

    /// <summary>
    /// Returns the newest *.xml file in the profile's BackupPath whose name contains the profile's
    /// Name, judged by LastWriteTime and loaded through Profile.GetUserProfile. The name test is a
    /// case-sensitive substring match. A found profile is cached for the life of the instance, and
    /// Reset does not clear it. If no file matches, the result is null and the folder is scanned
    /// again on the next read.
    /// </summary>
    public virtual Profile LastBackupProfile
    {
      get
      {
        DateTime dateTime = DateTime.MinValue;
        FileInfo backupProfile = null;
        if( _lastRestoreProfile == null ) {
          // DirectoryInfo.GetFiles throws when BackupPath does not exist, and nothing in this
          // getter catches it.
          DirectoryInfo directoryInfo = new DirectoryInfo(WorkerProfile.BackupPath);
          foreach( FileInfo fileInfo in directoryInfo.GetFiles("*.xml") ) {
            if( fileInfo.Name.IndexOf(WorkerProfile.Name) != -1 && dateTime < fileInfo.LastWriteTime ) {
              dateTime = fileInfo.LastWriteTime;
              backupProfile = fileInfo;
            }
          }
          if( backupProfile != null )
            _lastRestoreProfile = Profile.GetUserProfile(backupProfile.FullName);
        }
        return _lastRestoreProfile;
      }
    }

    public abstract Profile RestoreProfile { get; }

    /// <summary>
    /// Created lazily on first use and dropped by Reset, so each run after a Reset gets a new
    /// FastZip instance.
    /// </summary>
    protected FastZip FastZip
    {
      get
      {
        if( _fastzip == null )
          _fastzip = new FastZip();
        return _fastzip;
      }
    }

    internal PasswordGenerator PwdGenerator
    {
      get
      {
        if( _pwdgen == null )
          _pwdgen = new PasswordGenerator();
        return _pwdgen;
      }
    }

    public abstract String RestoreFile { get; }

    public abstract String RestorePath { get; }

    public abstract string RestoreFilePath { get; }

    public long BackupSize
    {
      get { return _backupSize; }
    }

    public long BackupSizeCompressed
    {
      get { return _backupSizeCompressed; }
    }

    public String FormatedBackupSize
    {
      get { return Helper.FormatedSpace(BackupSize); }
    }

    public String FormatedBackupSizeCompressed
    {
      get { return Helper.FormatedSpace(BackupSizeCompressed); }
    }

    /// <summary>
    /// The drive lookup runs only while _isDiskspaceSearched is false. The protected setter lets a
    /// derived worker store a value and mark it as searched in one step.
    /// </summary>
    public long AvailableDiskSize
    {
      get
      {
        if( !_isDiskspaceSearched )
          this.AvailableFreeDiskSpace();
        return _availableDisksize;
      }
      protected set
      {
        _availableDisksize = value;
        _isDiskspaceSearched = true;
      }
    }

    public String FormatedAvailableDiskSize
    {
      get { return Helper.FormatedSpace(AvailableDiskSize); }
    }

    public virtual bool CanBreak
    {
      get { return true; }
    }

    /// <summary>
    /// Built once per run from DateTime.Now as "_" followed by year, month and day, then "_"
    /// followed by hour, minute and second, and cached until Reset. The parts are not zero-padded,
    /// so month 3 and day 5 give "35" and the length of the suffix varies. Each part reads
    /// DateTime.Now separately.
    /// </summary>
    protected String DateTimeExtension
    {
      get
      {
        if( _datetimeExtension == null )
          _datetimeExtension = '_' + DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString() +
                               '_' + DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString();
        return _datetimeExtension;
      }
    }

    /// <summary>
    /// Setting any of IsStopped, IsFinished or IsBreak to true also clears IsRunning. Setting one
    /// of them to false leaves IsRunning untouched.
    /// </summary>
    public bool IsStopped
    {
      get { return _stopped; }
      set
      {
        if( value )
          IsRunning = false;
        _stopped = value;
      }
    }

    public bool IsFinished
    {
      get { return _finished; }
      set
      {
        if( value )
          IsRunning = false;
        _finished = value;
      }
    }

    public bool IsBreak
    {
      get { return _breaked; }
      set
      {
        if( value )
          IsRunning = false;
        _breaked = value;
      }
    }

    public bool IsRunning
    {
      get { return _isRunning; }
      protected set { _isRunning = value; }
    }

    protected Int32 CopiedIndex
    {
      get { return _copiedIndex; }
      set { _copiedIndex = value; }
    }

    /// <summary>
    /// Falls back to the time of the first read when OnStarted has not set _startTime.
    /// </summary>
    private DateTime StartTime
    {
      get {
        if( _startTime == DateTime.MinValue )
          _startTime = DateTime.Now;
        return _startTime;
      }
    }

    /// <summary>
    /// Created lazily with a 1000 ms interval and already enabled. Elapsed fires on a thread-pool
    /// thread. Reset and the terminal raisers dispose the timer and null the field, so the next
    /// read builds a new one.
    /// </summary>
    private System.Timers.Timer EstimatedEndTimeTimer
    {
      get
      {
        if( _estimatedEndTimer == null ) {
          _estimatedEndTimer = new System.Timers.Timer(1000);
          _estimatedEndTimer.Elapsed += new ElapsedEventHandler(EstimatedEndTimeTimer_Elapsed);
          _estimatedEndTimer.Enabled = true;
        }
        return _estimatedEndTimer;
      }
    }

    #endregion Properties

    #region Methods (7)


    /// <summary>
    /// Looks up free space for WorkerProfile.BackupDrive in three stages: the frame's local drive
    /// list, then DriveInfo.GetDrives, then the frame's network connections. The first stage always
    /// runs, and each later stage runs only while the result is still 0 or less. This method does
    /// not zero _availableDisksize itself; AvailableFreeDiskSpace(Profile) and Reset do that. Any
    /// exception is traced and the value found so far is returned.
    /// </summary>
    private long AvailableFreeDiskSpace()
    {
      try {
        Trace.WriteLine(null, TraceLevel.Info, "AvailableFreeDiskSpace ->");
        string find = WorkerProfile.BackupDrive;

        Trace.WriteLine(null, TraceLevel.Verbose, string.Format("Search: {0}", find));
        {
          LogicalDisk lgdisk = Frame.Windows.AvailableLocalDrives.Find(find);
          if( lgdisk != null && lgdisk.IsReady ) {
            try {
              Trace.WriteLine(null, TraceLevel.Verbose, string.Format("LogicalDisk: {0} Total: {1} Free: {2}", lgdisk.Name, lgdisk.TotalSize, lgdisk.FreeSpace));
              // A negative FreeSpace is clamped to 0, which lets the following stages try.
              _availableDisksize = lgdisk.FreeSpace < 0 ? 0 : Convert.ToInt64(lgdisk.FreeSpace);
              Trace.WriteLine(null, TraceLevel.Verbose, "Drive found");
              if( _availableDisksize > 0 )
                Message(ProtocolType.Info, string.Format("{0} {1} ({2})", strings.BackupTarget, lgdisk.VolumeName, lgdisk.Name));
            } catch( IOException io ) {
              Trace.WriteLine(null, TraceLevel.Warning, io);
            }
          }
        }
        if( _availableDisksize <= 0 ) {
          foreach( DriveInfo dInfo in DriveInfo.GetDrives() ) {
            try {
              if( !dInfo.IsReady )
                continue;
              Trace.WriteLine(null, TraceLevel.Verbose, string.Format("DriveInfo: {0} Total: {1} Free: {2}", dInfo.Name, dInfo.TotalFreeSpace, dInfo.AvailableFreeSpace));
              // The match against the root name that DriveInfo reports is exact and ignores case,
              // so BackupDrive must be in that form for this stage to succeed. The loop does not
              // stop at a match.
              if( dInfo.Name.Equals(find, StringComparison.InvariantCultureIgnoreCase) ) {
                _availableDisksize = dInfo.AvailableFreeSpace;
                Trace.WriteLine(null, TraceLevel.Verbose, "Drive found");
                if( _availableDisksize > 0 )
                  Message(ProtocolType.Info, string.Format("{0} {1} ({2})", strings.BackupTarget, dInfo.VolumeLabel, dInfo.Name));
              }
            } catch( IOException io ) {
              Trace.WriteLine(null, TraceLevel.Warning, io);
            }
          }
        }
        {
          NetworkConnection ncon;
          if( _availableDisksize <= 0 ) {
            ncon = Frame.Windows.AvailableNetworkConnections.Find(find);
            if( ncon != null && ncon.IsReady ) {
              try {
                Trace.WriteLine(null, TraceLevel.Verbose, string.Format("NetworkConnection: {0} Total: {1}", ncon.Name, ncon.TotalSize));
                // A connection is accepted only when the backup drive string starts with its Name,
                // and the value taken is the connection's TotalSize.
                if( find.StartsWith(ncon.Name) ) {
                  _availableDisksize = ncon.TotalSize < 0 ? 0 : Convert.ToInt64(ncon.TotalSize);
                  Trace.WriteLine(null, TraceLevel.Verbose, "Drive found");
                  if( _availableDisksize > 0 )
                    Message(ProtocolType.Info, string.Format("{0} {1} ({2})", strings.BackupTarget, ncon.VolumeName, ncon.Name));
                }
              } catch( IOException io ) {
                Trace.WriteLine(null, TraceLevel.Warning, io);
              }
            }
          }
          // Raised whatever the outcome, including 0 when no stage found the drive, as long as
          // nothing above threw.
          OnFreeDiscSpace(new EventArgs<long>(_availableDisksize));
          _isDiskspaceSearched = true;
          Trace.WriteLine(null, TraceLevel.Info, "AvailableFreeDiskSpace <-");
        }
      } catch( Exception ex ) {
        Trace.WriteLine(null, TraceLevel.Error, ex);
      }

      return _availableDisksize;
    }

    /// <summary>
    /// Estimates a file's size inside an archive from its extension alone, without reading its
    /// content. Already-compressed types keep their full length, the second list is divided by 1.2,
    /// and everything else is divided by 2. A null or missing file gives 0. For example, a
    /// 1,000-byte .dll gives 1000 / 1.2 = 833.33, rounded to 833; a 1,000-byte .txt gives 500; a
    /// .zip stays at 1,000.
    /// </summary>
    private long FindCompressedSize(FileInfo fi)
    {
      long compressedSize = 0;
      if( fi == null || !fi.Exists )
        return compressedSize;

      string extension = ".zip.rar.7z.pdf.arc.lha.cab.tar.gz.xpi.wsz.wal.ear.war.qwk.pk3.rep.r00.r01.001.lzh.ace.arj.jar.arc.zoo.bh.taz.bz2.bz.tbz2.tbz.enc.uue.uu.xxe.b64.mim.ntx.pae.pbs.img.iso.chm.jpg.gif.mp3.mpg.mpeg.pst.ost";

      // The extension is searched for anywhere inside the list string, ignoring case. A file with
      // no extension passes an empty string, which IndexOf finds at position 0, so such a file
      // takes this branch and keeps its full length.
      if( extension.IndexOf(fi.Extension, StringComparison.InvariantCultureIgnoreCase) != -1 ) {
        compressedSize = fi.Length;
      } else if( ".exe.dll.ocx.dol.hlp.wav.db.mdb.mdf.ldf".IndexOf(fi.Extension, StringComparison.InvariantCultureIgnoreCase) != -1 ) {
        compressedSize = Convert.ToInt64(fi.Length / 1.2);
      } else {
        compressedSize = Convert.ToInt64(fi.Length / 2.0);
      }

      return compressedSize;
    }

    /// <summary>
    /// Extrapolates linearly: remaining = elapsed × (Maximum − Value) / Value. For example, 30 s
    /// elapsed at Value 25 of Maximum 100 gives 30 × 75 / 25 = 90 s, raised as a DateTime holding
    /// 90 seconds of ticks. Nothing is raised until a Progress event with Value above 0 has been
    /// stored. Exceptions are swallowed inside this handler.
    /// </summary>
    private void EstimatedEndTimeTimer_Elapsed(object sender, ElapsedEventArgs e)
    {
      try {
        if( e != null ) {
          if( _progressEventForEstimatedEndTimeTimer != null && _progressEventForEstimatedEndTimeTimer.Value > 0 ) {
            int stepsRemaining = _progressEventForEstimatedEndTimeTimer.Maximum - _progressEventForEstimatedEndTimeTimer.Value;
            TimeSpan timeSpan = e.SignalTime.Subtract(_startTime);
            long estimatedTicks = (timeSpan.Ticks * stepsRemaining) / _progressEventForEstimatedEndTimeTimer.Value;
            OnRemainingTime(new EventArgs<DateTime>(new DateTime(estimatedTicks)));
          }
        }
      } catch { }
    }

    /// <summary>
    /// Rebuilds the size totals from zero and expands each Folder entry of the profile into File
    /// entries in BackupFileList. Entries of other types are not walked and add nothing to the
    /// totals. With onlyNewOrChangedFiles, files that are unchanged since LastBackupProfile are
    /// neither counted nor added. The method ends by raising BackupTotalSize and logging the raw
    /// size, plus the estimated compressed size when Compress is set.
    /// </summary>
    protected void FindFilesToBackup(bool onlyNewOrChangedFiles)
    {
      int oldCount = WorkerProfile.BackupFileList.Count;

      _backupSize = 0;

      _backupSizeCompressed = 0;

      // FindAll returns a separate list, so files appended to BackupFileList during the walk do
      // not affect this loop.
      List<BackupFile> rootFolders = WorkerProfile.BackupFileList.FindAll(delegate(BackupFile backupFile)
      {
        return backupFile.Type == BackupElementType.Folder;
      });
      foreach( BackupFile directory in rootFolders )
        FindFilesToBackup(new DirectoryInfo(directory.Name), onlyNewOrChangedFiles);

      // Only growth is reported. Files already in the list are not counted twice, because the walk
      // does not add names that are already present.
      if( oldCount < WorkerProfile.BackupFileList.Count )
        Message(ProtocolType.Info, string.Format(strings.NewFilesAdded, (WorkerProfile.BackupFileList.Count - oldCount)));

      OnBackupTotalSize(new EventArgs<long>(_backupSize));
      Message(ProtocolType.Info, string.Format("{0} {1}", strings.BackupSize, FormatedBackupSize));
      if( WorkerProfile.Compress )
        Message(ProtocolType.Info, string.Format(strings.CompressedBackupSize, FormatedBackupSizeCompressed));
    }

    /// <summary>
    /// Walks depth-first. A directory and its whole subtree are skipped when it matches an
    /// ExceptionList entry through BackupFile.Equals on its full path, or when listing its files
    /// throws UnauthorizedAccessException. Each file that is not excluded is added to the totals,
    /// then checked against the last backup, then appended unless an entry with the same full name,
    /// ignoring case, already exists.
    /// </summary>
    private void FindFilesToBackup(DirectoryInfo directory, bool onlyNewOrChangedFiles)
    {
      if( directory == null || WorkerProfile.ExceptionList.Exists(delegate(BackupFile filePath)
      {
        return filePath.Equals(directory.FullName);
      }) )
        return;

      FileInfo[] files;
      try {
        files = directory.GetFiles();
      } catch( UnauthorizedAccessException ex ) {
        Trace.WriteLine(null, TraceLevel.Warning, ex);
        return;
      }
      BackupFile existingBakcFile;
      foreach( FileInfo file in files ) {
        if( WorkerProfile.ExceptionList.Exists(delegate(BackupFile filePath)
        {
          return filePath.Equals(file.FullName);
        }) )
          continue;

        _backupSize += file.Length;
        _backupSizeCompressed += FindCompressedSize(file);

        // A file counts as unchanged only when the last profile has an entry for it, the path
        // recorded in that entry still exists, and its LastWriteDate equals the file's
        // LastWriteTime exactly. In that case the sizes just added are subtracted again, so the
        // totals cover only files that will be copied.
        if( onlyNewOrChangedFiles && this.LastBackupProfile != null ) {
          existingBakcFile = LastBackupProfile.BackupFileList.FindByFileName(LastBackupProfile, file.FullName);
          if( existingBakcFile != null && File.Exists(existingBakcFile.Name) && existingBakcFile.LastWriteDate == file.LastWriteTime ) {
            _backupSize -= file.Length;
            _backupSizeCompressed -= FindCompressedSize(file);
            continue;
          }
        }

        if( !WorkerProfile.BackupFileList.Exists(delegate(BackupFile backupFile)
        {
          return string.Equals(backupFile.Name, file.FullName, StringComparison.InvariantCultureIgnoreCase);
        }) ) {
          WorkerProfile.BackupFileList.Add(new BackupFile(file.FullName, BackupElementType.File));
        }
      }

      // Exceptions from GetDirectories are not caught here and propagate out to the caller of
      // FindFilesToBackup(bool).
      if( directory.GetDirectories().Length > 0 ) {
        foreach( DirectoryInfo subdirectory in directory.GetDirectories() )
          FindFilesToBackup(subdirectory, onlyNewOrChangedFiles);
      }
    }

    /// <summary>
    /// Writes the profile's settings to the trace at construction. A password appears as "****"
    /// when set and as an empty value when null, never as its text.
    /// </summary>
    private void SetupTrace()
    {
      Trace.WriteLine(null, TraceLevel.Info, string.Format("Profile name: {0}", WorkerProfile.Name));
      Trace.WriteLine(null, TraceLevel.Info, string.Format("Backup drive: {0}", WorkerProfile.BackupDrive));
      Trace.WriteLine(null, TraceLevel.Info, string.Format("Backup path: {0}", WorkerProfile.BackupPath));
      Trace.WriteLine(null, TraceLevel.Info, string.Format("Count of files: {0}", WorkerProfile.BackupFileList.Count));
      Trace.WriteLine(null, TraceLevel.Info, string.Format("Compression: {0}", WorkerProfile.Compress));
      Trace.WriteLine(null, TraceLevel.Info, string.Format("Create date: {0}", WorkerProfile.CreateDate));
      Trace.WriteLine(null, TraceLevel.Info, string.Format("Password decrypted: {0}", WorkerProfile.DecryptedPassword != null ? "****" : string.Empty));
      Trace.WriteLine(null, TraceLevel.Info, string.Format("Password encrypted: {0}", WorkerProfile.EncryptedPassword != null ? "****" : string.Empty));
      Trace.WriteLine(null, TraceLevel.Info, string.Format("Description: {0}", WorkerProfile.Description));
      Trace.WriteLine(null, TraceLevel.Info, string.Format("Only new or changed files: {0}", WorkerProfile.OnlyNewOrChangedFiles));
      Trace.WriteLine(null, TraceLevel.Info, string.Format("Profile file name: {0}", WorkerProfile.ProfileFileName));
      Trace.WriteLine(null, TraceLevel.Info, string.Format("Profile path: {0}", WorkerProfile.ProfilePath));
      Trace.WriteLine(null, TraceLevel.Info, string.Format("Profil type: {0}", WorkerProfile.Type));
    }

    #endregion Methods

    #region Fields (32)

    private readonly IFrameBase _frame;

    private Profile _profile;
    /// <summary>
    /// Cache behind LastBackupProfile, filled on the first scan that finds a matching file.
    /// </summary>
    private Profile _lastRestoreProfile;

    private bool _isBackupsizeSearched;
    /// <summary>
    /// While false, reading AvailableDiskSize runs a drive lookup before returning.
    /// </summary>
    private bool _isDiskspaceSearched;

    private long _backupSize;
    private long _backupSizeCompressed;
    private long _availableDisksize;

    private bool _finished;
    private bool _stopped;
    private bool _breaked;

    private String _datetimeExtension;
    /// <summary>
    /// Exposed to derived workers through CopiedIndex; Reset sets it back to 0.
    /// </summary>
    private Int32 _copiedIndex;
    /// <summary>
    /// Set by OnStarted and read directly by EstimatedEndTimeTimer_Elapsed rather than through
    /// StartTime.
    /// </summary>
    private DateTime _startTime;

    private System.Timers.Timer _estimatedEndTimer;
    /// <summary>
    /// Written by OnProgress on the raising thread and read by the timer thread; this class only
    /// replaces the reference as a whole and never modifies the stored arguments.
    /// </summary>
    private ProcessEventArgs _progressEventForEstimatedEndTimeTimer;

    /// <summary>
    /// Cleared when IsStopped, IsFinished or IsBreak is set true; only the raisers here and derived
    /// workers set it true.
    /// </summary>
    private bool _isRunning;

    private FastZip _fastzip;
    private PasswordGenerator _pwdgen;

    #endregion Fields
  }
}
