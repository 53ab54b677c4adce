/*
 * Runs a function with a return value on a background worker, then hands its output to a
 * completion callback. Execute packs the function, its two arguments and the callback into an
 * ActionContainer and passes it to Start; Worker_DoWork expects that container back as e.Argument,
 * calls the function, and stores the pair of container and result in e.Result.
 * Worker_RunWorkerCompleted takes that pair apart, gives the result to the container's
 * OnFinishedAction and then calls Cancel. Only the plain, the two-argument and the parameterless
 * containers are recognised by these handlers.
 */
using System;
using System.ComponentModel;

namespace Evrefen.Common
{
  /// <summary>
  /// Pairs a parameterless function with its callback; both handlers accept it as a fallback
  /// branch.
  /// </summary>
  internal class ActionContainer<TResult>
  {
    internal ActionWithReturn<TResult> Action { get; private set; }
    internal Action<AsyncResult<TResult>> OnFinishedAction { get; private set; }

    internal ActionContainer(ActionWithReturn<TResult> del , Action<AsyncResult<TResult>> delOnFinishedAction)
    {
      Action = del;
      OnFinishedAction = delOnFinishedAction;
    }
  }

  internal class ActionContainer<T, TResult>
  {
    /// <summary>
    /// Settable so callers can fill it with an object initializer after the constructor has taken
    /// the delegates.
    /// </summary>
    internal T Argument { get; set; }
    internal ActionWithReturn<T, TResult> Action { get; private set; }
    internal Action<AsyncResult<T, TResult>> OnFinishedAction { get; private set; }

    internal ActionContainer(ActionWithReturn<T, TResult> del, Action<AsyncResult<T, TResult>> delOnFinishedAction)
    {
      Action = del;
      OnFinishedAction = delOnFinishedAction;
    }
  }

  /// <summary>
  /// The container that Execute builds; the two arguments are filled in by the initializer in the
  /// constructor.
  /// </summary>
  internal class ActionContainer<T1, T2, TResult>
  {
    internal T1 Argument1 { get; set; }
    internal T2 Argument2 { get; set; }
    internal ActionWithReturn<T1, T2, TResult> Action { get; private set; }
    internal Action<AsyncResult<T1, T2, TResult>> OnFinishedAction { get; private set; }

    internal ActionContainer(ActionWithReturn<T1, T2, TResult> del, Action<AsyncResult<T1, T2, TResult>> delOnFinishedAction)
    {
      Action = del;
      OnFinishedAction = delOnFinishedAction;
    }
  }

  internal class ActionContainer<T1, T2, T3, TResult>
  {
    internal T1 Argument1 { get; set; }
    internal T2 Argument2 { get; set; }
    internal T3 Argument3 { get; set; }
    internal ActionWithReturn<T1, T2, T3, TResult> Action { get; private set; }
    internal Action<AsyncResult<T1, T2, T3, TResult>> OnFinishedAction { get; private set; }

    internal ActionContainer(ActionWithReturn<T1, T2, T3, TResult> del, Action<AsyncResult<T1, T2, T3, TResult>> onFinishedAction)
    {
      Action = del;
      OnFinishedAction = onFinishedAction;
    }
  }
  
  /// <summary>
  /// Diese Klasse dient dazu, Methoden mit zwei Parametern asynchron auszuführen.
  /// </summary>  
  /// <typeparam name="T1">Datentyp des ersten Parameters</typeparam>
  /// <typeparam name="T2">Datentyp des zweiten Parameters</typeparam>
  /// <typeparam name="TResult">Datentyp des Rückgabewertes der Methoden</typeparam>  
  public class AsyncExecutionFinishedCallback<T1, T2, TResult> : AsyncExecutionBase
  {
    private AsyncExecutionFinishedCallback(ActionWithReturn<T1, T2, TResult> del, T1 objArgument1, T2 objArgument2, Action<AsyncResult<T1, T2, TResult>> delOnFinishedAction)
    {
      Start (new ActionContainer<T1, T2, TResult>(del, delOnFinishedAction) { Argument1 = objArgument1, Argument2 = objArgument2});
    }

    /// <summary>
    /// Führt die übergebene Methode asynchron aus. 
    /// </summary>
    /// <typeparam name="T1">Datentyp des ersten Parameters</typeparam>
    /// <typeparam name="T2">Datentyp des zweiten Parameters</typeparam>    
    /// <typeparam name="TResult">Datentyp des Rückgabewertes der Funktion</typeparam>
    /// <param name="asyncMethod">die auszuführende Methode</param>
    /// <param name="argument1">Der erste Parameter der Methode</param>
    /// <param name="argument2">Der zweite Parameter der Methode</param>    
    /// <returns>Eine Instanz von <see cref="AsyncExecutionFinishedCallback{T1, T2, TResult}"/></returns>
    public static AsyncExecutionFinishedCallback<T1, T2, TResult> Execute(
        ActionWithReturn<T1, T2, TResult> asyncMethod, 
        T1 argument1, 
        T2 argument2,
        Action<AsyncResult<T1, T2, TResult>> finishedCallback)
    {
      return new AsyncExecutionFinishedCallback<T1, T2, TResult>(asyncMethod , argument1 , argument2 , finishedCallback);
    }

    /// <summary>
    /// <see cref="AsyncExecutionBase.Worker_RunWorkerCompleted"/>
    /// </summary>
    /// <param name="sender"><see cref="AsyncExecutionBase.Worker_RunWorkerCompleted"/></param>
    /// <param name="e"><see cref="AsyncExecutionBase.Worker_RunWorkerCompleted"/></param>
    protected internal override void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      // BackgroundWorker throws when e.Result is read after DoWork failed, so on error the array
      // stays null. The function result of a failed run is never handed to the callback.
      Object[] arrArguments = e.Error == null ? e.Result as Object[] : null;

      // A plain Action leaves e.Result unset, so that case returns here. Early returns skip both
      // the callback and the Cancel call below.
      if (CancellationPending || arrArguments == null || arrArguments.Length < 2)
      {
        return;
      }
      
      if (arrArguments[0] is ActionContainer<T1, T2, TResult>)
      {        
        ActionContainer<T1, T2, TResult> recentActionContainer = arrArguments[0] as ActionContainer<T1, T2, TResult>;                
        // The result is cast with as: if the function returned null or an object of another type,
        // the callback receives null.
        recentActionContainer.OnFinishedAction(arrArguments[1] as AsyncResult<T1, T2, TResult>); 
      }
      else if (arrArguments[0] is ActionContainer<TResult>)
      {

        ActionContainer<TResult> recentActionContainer = arrArguments[0] as ActionContainer<TResult>;
        // AsyncResult<T1, T2, TResult> derives from AsyncResult<TResult>, so the cast result fits
        // this callback's parameter type.
        recentActionContainer.OnFinishedAction(arrArguments[1] as AsyncResult<T1, T2, TResult>); 
      }
      Cancel();
    }

    /// <summary>
    /// <see cref="AsyncExecutionBase.Worker_DoWork"/>
    /// </summary>
    /// <param name="sender"><see cref="AsyncExecutionBase.Worker_DoWork"/></param>
    /// <param name="e"><see cref="AsyncExecutionBase.Worker_DoWork"/></param>
    protected internal override void Worker_DoWork(object sender, DoWorkEventArgs e)
    {
      if (e.Argument is ActionContainer<T1, T2, TResult>)
      {
        ActionContainer<T1, T2, TResult> recentActionContainer = e.Argument as ActionContainer<T1, T2, TResult>;
        // The function runs on the worker thread, and any exception it throws ends up in e.Error
        // instead of e.Result. The container goes first in the array so the completion handler can
        // find its callback.
        e.Result = new Object[] {recentActionContainer , recentActionContainer.Action(recentActionContainer.Argument1, recentActionContainer.Argument2)};
      }
      else if (e.Argument is ActionContainer<TResult>)
      {
        ActionContainer<TResult> recentActionContainer = e.Argument as ActionContainer<TResult>;
        e.Result = new Object[] { recentActionContainer, recentActionContainer.Action() };
      }
      else if (e.Argument is Action)
      {
        Action delAction = e.Argument as Action;
        // A plain Action gives no result, so the completion handler has nothing to deliver.
        delAction();
      }
    }
  }
}
