using System;

namespace Evrefen.Common
{
  /// <summary>
  /// The finished-callback forms reached through AsyncExecution: the method runs in the
  /// background and the callback gets its result.
  /// </summary>
  public partial class AsyncExecution
  {
    public static AsyncExecutionFinishedCallback<T, TResult> Execute<T, TResult>(ActionWithReturn<T, TResult> asyncMethod, T argument, Action<AsyncResult<T, TResult>> finishedCallback)
    {
      return AsyncExecutionFinishedCallback<T, TResult>.Execute(asyncMethod, argument, finishedCallback);
    }

    public static AsyncExecutionFinishedCallback<T1, T2, T3, TResult> Execute<T1, T2, T3, TResult>(ActionWithReturn<T1, T2, T3, TResult> asyncMethod, T1 argument1, T2 argument2, T3 argument3, Action<AsyncResult<T1, T2, T3, TResult>> finishedCallback)
    {
      return AsyncExecutionFinishedCallback<T1, T2, T3, TResult>.Execute(asyncMethod, argument1, argument2, argument3, finishedCallback);
    }
  }
}
