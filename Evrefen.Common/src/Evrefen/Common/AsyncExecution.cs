using System;
using System.ComponentModel;

namespace Evrefen.Common
{
  /// <summary>
  /// Diese Klasse dient dazu, Methoden mit drei Parametern asynchron auszuführen.
  /// </summary>
  /// <typeparam name="T1">Datentyp des ersten Parameters</typeparam>
  /// <typeparam name="T2">Datentyp des zweiten Parameters</typeparam>
  /// <typeparam name="T3">Datentyp des dritten Parameters</typeparam>
  public class AsyncExecution<T1, T2, T3> : AsyncExecutionBase
  {
    /// <summary>
    /// Packs the delegate and arguments in order; Worker_DoWork reads them back by the same
    /// indices.
    /// </summary>
    private AsyncExecution(Action<T1, T2, T3> delAction, T1 objParameter1, T2 objParameter2, T3 param3)
    {
      Start(new object[] { delAction, objParameter1, objParameter2, param3 });
    }

    /// <summary>
    /// Führt die übergebene Methode asynchron aus. 
    /// </summary>
    /// <typeparam name="T1">Datentyp des ersten Parameters</typeparam>
    /// <typeparam name="T2">Datentyp des zweiten Parameters</typeparam>
    /// <typeparam name="T3">Datentyp des dritten Parameters</typeparam>
    /// <param name="delAction">die auszuführende Methode</param>
    /// <param name="objParameter1">Der erste Parameter der Methode</param>
    /// <param name="objParameter2">Der zweite Parameter der Methode</param>
    /// <param name="param3">Der dritte Parameter der Methode</param>
    /// <returns>Eine Instanz von <see cref="AsyncExecution{T1, T2, T3}"/></returns>
    public static AsyncExecution<T1, T2, T3> Execute(Action<T1, T2, T3> delAction, T1 objParameter1, T2 objParameter2, T3 param3)
    {
      return new AsyncExecution<T1, T2, T3>(delAction, objParameter1, objParameter2, param3);
    }

    /// <summary>
    /// <see cref="AsyncExecutionBase.Worker_RunWorkerCompleted"/>
    /// </summary>
    /// <param name="sender"><see cref="AsyncExecutionBase.Worker_RunWorkerCompleted"/></param>
    /// <param name="e"><see cref="AsyncExecutionBase.Worker_RunWorkerCompleted"/></param>
    protected internal override void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      // Runs after every completion, whether the action ended normally or threw.
      Cancel();
    }

    /// <summary>
    /// <see cref="AsyncExecutionBase.Worker_DoWork"/>
    /// </summary>
    /// <param name="sender"><see cref="AsyncExecutionBase.Worker_DoWork"/></param>
    /// <param name="e"><see cref="AsyncExecutionBase.Worker_DoWork"/></param>
    protected internal override void Worker_DoWork(object sender, DoWorkEventArgs e)
    {
      // An object array means the Execute path with parameters; a bare Action is still accepted
      // too.
      if (e.Argument is Object[])
      {
        Object[] objArgumentArray = (Object[])e.Argument;
        // A delegate of another type becomes null and is skipped silently, but the argument casts
        // above still run.
        Action<T1, T2, T3> delAction = objArgumentArray[0] as Action<T1, T2, T3>;
        // Unboxing casts throw if a null array element is cast to a value type.
        T1 objParameter1 = (T1)objArgumentArray[1];
        T2 objParameter2 = (T2)objArgumentArray[2];
        T3 objParameter3 = (T3)objArgumentArray[3];

        if (delAction != null)
        {
          // Exceptions thrown here end up in RunWorkerCompletedEventArgs.Error, which the
          // completion handler does not read.
          delAction(objParameter1, objParameter2, objParameter3);
        }
      }
      else if (e.Argument is Action)
      {
        Action delAction = e.Argument as Action;
        delAction();
      }
    }

  }

  /// <summary>
  /// Diese Klasse dient dazu, Methoden mit zwei Parametern asynchron auszuführen.
  /// </summary>
  /// <typeparam name="T1">Datentyp des ersten Parameters</typeparam>
  /// <typeparam name="T2">Datentyp des zweiten Parameters</typeparam>  
  public class AsyncExecution<T1, T2> : AsyncExecutionBase
  {
    private AsyncExecution(Action<T1, T2> delAction, T1 objParameter1, T2 objParameter2)
    {
      // Element order must match the indices read in Worker_DoWork.
      Start(new object[] { delAction, objParameter1, objParameter2 });
    }

    /// <summary>
    /// Führt die übergebene Methode asynchron aus. 
    /// </summary>
    /// <typeparam name="T1">Datentyp des ersten Parameters</typeparam>
    /// <typeparam name="T2">Datentyp des zweiten Parameters</typeparam>    
    /// <param name="delAction">die auszuführende Methode</param>
    /// <param name="objParameter1">Der erste Parameter der Methode</param>
    /// <param name="objParameter2">Der zweite Parameter der Methode</param>    
    /// <returns>Eine Instanz von <see cref="AsyncExecution{T1, T2}"/></returns>
    public static AsyncExecution<T1, T2> Execute(Action<T1, T2> delAction, T1 objParameter1, T2 objParameter2)
    {
      return new AsyncExecution<T1, T2>(delAction, objParameter1, objParameter2);
    }

    /// <summary>
    /// < see cref="AsyncExecutionBase.Worker_RunWorkerCompleted"/>
    /// </summary>
    /// <param name="sender"><see cref="AsyncExecutionBase.Worker_RunWorkerCompleted"/></param>
    /// <param name="e"><see cref="AsyncExecutionBase.Worker_RunWorkerCompleted"/></param>
    protected internal override void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      Cancel();
    }

    /// <summary>
    /// <see cref="AsyncExecutionBase.Worker_DoWork"/>
    /// </summary>
    /// <param name="sender"><see cref="AsyncExecutionBase.Worker_DoWork"/></param>
    /// <param name="e"><see cref="AsyncExecutionBase.Worker_DoWork"/></param>
    protected internal override void Worker_DoWork(object sender, DoWorkEventArgs e)
    {
      if (e.Argument is Object[])
      {
        Object[] objArgumentArray = (Object[])e.Argument;
        // A mismatched delegate type turns into null and the call is skipped.
        Action<T1, T2> delAction = objArgumentArray[0] as Action<T1, T2>;
        T1 objParameter1 = (T1)objArgumentArray[1];
        T2 objParameter2 = (T2)objArgumentArray[2];        
        
        if (delAction != null)
        {
          delAction(objParameter1, objParameter2);
        }        
      }
      else if (e.Argument is Action)
      {
        Action delAction = e.Argument as Action;
        delAction();
      }
    }
  }

  /// <summary>
  /// Diese Klasse dient dazu, Methoden mit einem Parameter asynchron auszuführen.
  /// </summary>
  /// <typeparam name="T">Datentyp des Parameters</typeparam>
  public class AsyncExecution<T> : AsyncExecutionBase
  {
    private AsyncExecution(Action<T> delAction, T objParameter)
    {
      // Index 0 holds the delegate and index 1 the parameter.
      Start(new object[] { delAction, objParameter });
    }

    /// <summary>
    /// Führt die übergebene Methode asynchron aus. 
    /// </summary>
    /// <typeparam name="T">Datentyp des ersten Parameters</typeparam>    
    /// <param name="delAction">die auszuführende Methode</param>
    /// <param name="objParameter">Der erste Parameter der Methode</param>  
    /// <returns>Eine Instanz von <see cref="AsyncExecution{T}"/></returns>
    public static AsyncExecution<T> Execute(Action<T> delAction, T objParameter)
    {
      return new AsyncExecution<T>(delAction, objParameter);
    }

    /// <summary>
    /// < see cref="AsyncExecutionBase.Worker_RunWorkerCompleted"/>
    /// </summary>
    /// <param name="sender"><see cref="AsyncExecutionBase.Worker_RunWorkerCompleted"/></param>
    /// <param name="e"><see cref="AsyncExecutionBase.Worker_RunWorkerCompleted"/></param>
    protected internal override void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      Cancel();
    }

    /// <summary>
    /// <see cref="AsyncExecutionBase.Worker_DoWork"/>
    /// </summary>
    /// <param name="sender"><see cref="AsyncExecutionBase.Worker_DoWork"/></param>
    /// <param name="e"><see cref="AsyncExecutionBase.Worker_DoWork"/></param>
    protected internal override void Worker_DoWork(object sender, DoWorkEventArgs e)
    {
      if (e.Argument is Object[])
      {
        Object[] objArgumentArray = (Object[])e.Argument;
        Action<T> delAction = objArgumentArray[0] as Action<T>;
        // Casting a null element to a value type T throws.
        T objParameter = (T)objArgumentArray[1];        
        
        if (delAction != null)
        {
          delAction(objParameter);
        }        
      }
      else if (e.Argument is Action)
      {
        Action delAction = e.Argument as Action;
        delAction();
      }
    }
  }

  /// <summary>
  /// Diese Klasse dient dazu, Methoden ohne Parameter asynchron auszuführen.
  /// </summary>
  public partial class AsyncExecution : AsyncExecutionBase
  {
    private AsyncExecution(Action delAction)
    {
      // The delegate itself is the worker argument, so no array is built.
      Start(delAction);
    }

    /// <summary>
    /// Führt die übergebene Methode asynchron aus. 
    /// </summary>
    /// <param name="delAction">die auszuführende Methode</param>  
    /// <returns>Eine Instanz von <see cref="AsyncExecution"/></returns>
    public static AsyncExecution Execute(Action delAction)
    {
      return new AsyncExecution(delAction);
    }

    /// <summary>
    /// <see cref="AsyncExecutionBase.Worker_RunWorkerCompleted"/>
    /// </summary>
    /// <param name="sender"><see cref="AsyncExecutionBase.Worker_RunWorkerCompleted"/></param>
    /// <param name="e"><see cref="AsyncExecutionBase.Worker_RunWorkerCompleted"/></param>
    protected internal override void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      Cancel();
    }

    /// <summary>
    /// <see cref="AsyncExecutionBase.Worker_DoWork"/>
    /// </summary>
    /// <param name="sender"><see cref="AsyncExecutionBase.Worker_DoWork"/></param>
    /// <param name="e"><see cref="AsyncExecutionBase.Worker_DoWork"/></param>
    protected internal override void Worker_DoWork(object sender, DoWorkEventArgs e)
    {
      // Any other argument type is ignored without error.
      if (e.Argument is Action)
      {
        Action delAction = e.Argument as Action;
        delAction();
      }
    }
  }
}
