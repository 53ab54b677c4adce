using System;

namespace Evrefen.Common
{
  /// <summary>
  /// Shared state of async results: Success is derived from Exception and FailureReasonMessage.
  /// </summary>
  public abstract class ResultBase
  {
    private const string ARGUMENT_PROCESS_IS_NULL_EXCEPTION_TEXT = "The argument 'progress' can not be null.";

    private string _failureReasonMessage;
    
    /// <summary>
    /// liefert oder setzt den Wert, ob keine Exception aufgetreten ist.
    /// </summary>
    public bool Success
    {
      // Success is false as soon as either an exception or a non-empty failure message exists.
      get { return Exception == null && string.IsNullOrEmpty(FailureReasonMessage); }     
    }

    /// <summary>
    /// liefert oder setzt eventuell aufgetretenene Exception..
    /// </summary>
    public Exception Exception
    {
      get;
      set;
    }

    /// <summary>
    /// liefert oder setzt den Grund, warum die Anweisung fehlgeschlagen ist oder null.
    /// </summary>
    public string FailureReasonMessage
    {
      get 
      {
        // An explicit message wins over the exception text; setting null falls back to
        // Exception.Message again.
        if (_failureReasonMessage != null)
        {
          return _failureReasonMessage;
        }
        else if (Exception != null)
        {
          return Exception.Message;
        }
        else
        {
          return null;
        }
      }
      set
      {
          _failureReasonMessage = value;
      }
    }

    /// <summary>
    /// Invokes the callback synchronously on the calling thread; a null callback throws
    /// ArgumentNullException.
    /// </summary>
    public void Progress<T>(Action<T> progress, T value)
    {
      if (progress == null)
      {
        throw new ArgumentNullException("progress", ARGUMENT_PROCESS_IS_NULL_EXCEPTION_TEXT);
      }
      else
      {
        progress(value);
      }
    }

    public void Progress<T1, T2>(Action<T1, T2> progress, T1 value1, T2 value2)
    {
      if (progress == null)
      {
        throw new ArgumentNullException("progress", ARGUMENT_PROCESS_IS_NULL_EXCEPTION_TEXT);
      }
      else
      {
        progress(value1, value2);
      }
    }

    public void Progress<T1, T2, T3>(Action<T1, T2, T3> progress, T1 value1, T2 value2, T3 value3)
    {
      if (progress == null)
      {
        throw new ArgumentNullException("progress", ARGUMENT_PROCESS_IS_NULL_EXCEPTION_TEXT);
      }
      else
      {
        progress(value1, value2, value3);
      }
    }
  } // ResultBase

  /// <summary>
  /// Diese Klasse dient dazu, ein Ergebnis nach Ausführung einer Funktion ohne Parameter automatisch zu übergeben.
  /// </summary>  
  /// <typeparam name="TResult">Datentyp des Parameters</typeparam>
  public class AsyncResult<TResult> : ResultBase
  {
    /// <summary>
    /// liefert oder setzt das Ergebnis.
    /// </summary>
    public TResult Result
    {
      get;
      set;
    }
  } // AsyncResult<TResult>

  /// <summary>
  /// Diese Klasse dient dazu, ein Ergebnis nach Ausführung einer Funktion mit einem Parameter automatisch zu übergeben.
  /// </summary>
  /// <typeparam name="TParam">Datentyp des Parameters</typeparam>
  /// <typeparam name="TResult">Datentyp des Parameters</typeparam>
  public class AsyncResult<TParam, TResult> : AsyncResult<TResult>
  {
    /// <summary>
    /// liefert oder setzt den Wert des einzigen Parameter.
    /// </summary>
    public TParam Argument
    {
      get;
      set;
    }
  } // AsyncResult<TParam, TResult>

  /// <summary>
  /// Diese Klasse dient dazu, ein Ergebnis nach Ausführung einer Funktion mit zwei Parametern automatisch zu übergeben.
  /// </summary>
  /// <typeparam name="TParam1">Datentyp des ersten Parameters</typeparam>
  /// <typeparam name="TParam2">Datentyp des zweiten Parameters</typeparam>  
  /// <typeparam name="TResult">Datentyp des Parameters</typeparam>
  public class AsyncResult<TParam1, TParam2, TResult> : AsyncResult<TResult>
  {
    /// <summary>
    /// liefert oder setzt den Wert des ersten Parameter.
    /// </summary>
    public TParam1 Argument1
    {
      get;
      set;
    }

    /// <summary>
    /// liefert oder setzt den Wert des zweiten Parameter.
    /// </summary>
    public TParam2 Argument2
    {
      get;
      set;
    }
  } // AsyncResult<TParam1, TParam2, TResult> 

  /// <summary>
  /// Diese Klasse dient dazu, ein Ergebnis nach Ausführung einer Funktion mit drei Parametern automatisch zu übergeben.
  /// </summary>
  /// <typeparam name="TParam1">Datentyp des ersten Parameters</typeparam>
  /// <typeparam name="TParam2">Datentyp des zweiten Parameters</typeparam>  
  /// <typeparam name="TParam3">Datentyp des dritten Parameters</typeparam>
  /// <typeparam name="TResult">Datentyp des Parameters</typeparam>
  public class AsyncResult<TParam1, TParam2, TParam3, TResult> : AsyncResult<TResult>
  {
    /// <summary>
    /// liefert oder setzt den Wert des ersten Parameter.
    /// </summary>
    public TParam1 Argument1
    {
      get;
      set;
    }

    /// <summary>
    /// liefert oder setzt den Wert des zweiten Parameter.
    /// </summary>
    public TParam2 Argument2
    {
      get;
      set;
    }

    /// <summary>
    /// liefert oder setzt den Wert des dritten Parameter.
    /// </summary>
    public TParam3 Argument3
    {
      get;
      set;
    }
  } // AsyncResult<TParam1, TParam2, TParam3, TResult>  
}
