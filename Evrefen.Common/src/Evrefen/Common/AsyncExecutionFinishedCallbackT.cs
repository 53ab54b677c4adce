using System;
using System.ComponentModel;

namespace Evrefen.Common
{
  /// <summary>
  /// Runs a method with one parameter asynchronously and calls the finished callback with its
  /// result (the one-parameter form of <see cref="AsyncExecutionFinishedCallback{T1, T2, TResult}"/>).
  /// </summary>
  /// <typeparam name="T">Type of the parameter</typeparam>
  /// <typeparam name="TResult">Type of the method's result</typeparam>
  public class AsyncExecutionFinishedCallback<T, TResult> : AsyncExecutionBase
  {
    private AsyncExecutionFinishedCallback(ActionWithReturn<T, TResult> del, T objArgument, Action<AsyncResult<T, TResult>> delOnFinishedAction)
    {
      Start(new ActionContainer<T, TResult>(del, delOnFinishedAction) { Argument = objArgument });
    }

    public static AsyncExecutionFinishedCallback<T, TResult> Execute(
        ActionWithReturn<T, TResult> asyncMethod,
        T argument,
        Action<AsyncResult<T, TResult>> finishedCallback)
    {
      return new AsyncExecutionFinishedCallback<T, TResult>(asyncMethod, argument, finishedCallback);
    }

    protected internal override void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      Object[] arrArguments = e.Error == null ? e.Result as Object[] : null;
      if (CancellationPending || arrArguments == null || arrArguments.Length < 2)
      {
        return;
      }
      var recentActionContainer = arrArguments[0] as ActionContainer<T, TResult>;
      if (recentActionContainer != null)
      {
        recentActionContainer.OnFinishedAction(arrArguments[1] as AsyncResult<T, TResult>);
      }
      Cancel();
    }

    protected internal override void Worker_DoWork(object sender, DoWorkEventArgs e)
    {
      var recentActionContainer = e.Argument as ActionContainer<T, TResult>;
      if (recentActionContainer != null)
      {
        e.Result = new Object[] { recentActionContainer, recentActionContainer.Action(recentActionContainer.Argument) };
      }
    }
  }
}
