using System;
using System.ComponentModel;

namespace Evrefen.Common
{
  /// <summary>
  /// Runs a method with three parameters asynchronously and calls the finished callback with its
  /// result (the three-parameter form of <see cref="AsyncExecutionFinishedCallback{T1, T2, TResult}"/>).
  /// </summary>
  public class AsyncExecutionFinishedCallback<T1, T2, T3, TResult> : AsyncExecutionBase
  {
    /// <summary>
    /// Starts the work at construction. Execute is the only way to create an instance.
    /// </summary>
    private AsyncExecutionFinishedCallback(ActionWithReturn<T1, T2, T3, TResult> del, T1 argument1, T2 argument2, T3 argument3, Action<AsyncResult<T1, T2, T3, TResult>> delOnFinishedAction)
    {
      Start(new ActionContainer<T1, T2, T3, TResult>(del, delOnFinishedAction) { Argument1 = argument1, Argument2 = argument2, Argument3 = argument3 });
    }

    public static AsyncExecutionFinishedCallback<T1, T2, T3, TResult> Execute(
        ActionWithReturn<T1, T2, T3, TResult> asyncMethod,
        T1 argument1,
        T2 argument2,
        T3 argument3,
        Action<AsyncResult<T1, T2, T3, TResult>> finishedCallback)
    {
      return new AsyncExecutionFinishedCallback<T1, T2, T3, TResult>(asyncMethod, argument1, argument2, argument3, finishedCallback);
    }

    protected internal override void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      // A worker that threw, or a result that is not the container and result pair, leaves the
      // callback uncalled.
      Object[] arrArguments = e.Error == null ? e.Result as Object[] : null;
      // Once cancellation is pending, the finished callback is skipped.
      if (CancellationPending || arrArguments == null || arrArguments.Length < 2)
      {
        return;
      }
      var recentActionContainer = arrArguments[0] as ActionContainer<T1, T2, T3, TResult>;
      if (recentActionContainer != null)
      {
        // The argument is null when the second element is not this AsyncResult type.
        recentActionContainer.OnFinishedAction(arrArguments[1] as AsyncResult<T1, T2, T3, TResult>);
      }
      Cancel();
    }

    protected internal override void Worker_DoWork(object sender, DoWorkEventArgs e)
    {
      var recentActionContainer = e.Argument as ActionContainer<T1, T2, T3, TResult>;
      if (recentActionContainer != null)
      {
        // Always the container first and the method's result second. RunWorkerCompleted reads them
        // in this order.
        e.Result = new Object[] { recentActionContainer, recentActionContainer.Action(recentActionContainer.Argument1, recentActionContainer.Argument2, recentActionContainer.Argument3) };
      }
    }
  }
}
