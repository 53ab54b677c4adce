using System;
using System.ComponentModel;

namespace Evrefen.Common
{
  /// <summary>
  /// Runs a method without parameters asynchronously and calls the finished callback with its
  /// result (the parameterless form of <see cref="AsyncExecutionFinishedCallback{T, TResult}"/>).
  /// </summary>
  /// <typeparam name="TResult">Type of the method's result</typeparam>
  public class AsyncExecutionFinishedCallback<TResult> : AsyncExecutionBase
  {
    private AsyncExecutionFinishedCallback(ActionWithReturn<TResult> del, Action<AsyncResult<TResult>> delOnFinishedAction)
    {
      // The work starts here, so Execute returns after it has begun.
      Start(new ActionContainer<TResult>(del, delOnFinishedAction));
    }

    public static AsyncExecutionFinishedCallback<TResult> Execute(
        ActionWithReturn<TResult> asyncMethod,
        Action<AsyncResult<TResult>> finishedCallback)
    {
      return new AsyncExecutionFinishedCallback<TResult>(asyncMethod, finishedCallback);
    }

    protected internal override void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      // Any worker exception drops the result, so the callback is not called.
      Object[] arrArguments = e.Error == null ? e.Result as Object[] : null;
      if (CancellationPending || arrArguments == null || arrArguments.Length < 2)
      {
        return;
      }
      var recentActionContainer = arrArguments[0] as ActionContainer<TResult>;
      if (recentActionContainer != null)
      {
        // Gets null when the second element is not an AsyncResult of TResult.
        recentActionContainer.OnFinishedAction(arrArguments[1] as AsyncResult<TResult>);
      }
      Cancel();
    }

    protected internal override void Worker_DoWork(object sender, DoWorkEventArgs e)
    {
      var recentActionContainer = e.Argument as ActionContainer<TResult>;
      if (recentActionContainer != null)
      {
        // Container first, result second, the order RunWorkerCompleted relies on.
        e.Result = new Object[] { recentActionContainer, recentActionContainer.Action() };
      }
    }
  }
}
