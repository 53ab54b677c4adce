using System;
using System.ComponentModel;

namespace Evrefen.Common
{
  /// <summary>
  /// Runs the work of the derived AsyncExecution classes on a BackgroundWorker.
  /// </summary>
  public abstract class AsyncExecutionBase
  {
    private BackgroundWorker _worker;

    /// <summary>
    /// True once Cancel was called.
    /// </summary>
    protected bool CancellationPending
    {
      get { return _worker == null || _worker.CancellationPending; }
    }

    /// <summary>
    /// Starts the worker with the given argument.
    /// </summary>
    protected void Start(object argument)
    {
      _worker = new BackgroundWorker();
      _worker.WorkerSupportsCancellation = true;
      _worker.DoWork += Worker_DoWork;
      _worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
      _worker.RunWorkerAsync(argument);
    }

    /// <summary>
    /// Cancels the worker and releases it.
    /// </summary>
    public void Cancel()
    {
      if (_worker == null)
        return;
      if (_worker.IsBusy)
        _worker.CancelAsync();
      _worker.DoWork -= Worker_DoWork;
      _worker.RunWorkerCompleted -= Worker_RunWorkerCompleted;
      _worker.Dispose();
    }

    /// <summary>
    /// Runs on the worker thread.
    /// </summary>
    protected internal abstract void Worker_DoWork(object sender, DoWorkEventArgs e);

    /// <summary>
    /// Runs when the work has finished.
    /// </summary>
    protected internal abstract void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e);
  }
}
