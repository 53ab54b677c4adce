using System;
namespace Evrefen.TaskScheduler {
   /// <summary>
   /// TaskEventArgs class
   /// </summary>
   [Serializable]
   public class TaskEventArgs : EventArgs {
      /// <summary>
      /// Because the class is marked Serializable, this field is serialized with it, so a non-null
      /// Task must be serializable too or serialization fails at runtime.
      /// </summary>
      private Task _task;

      /// <summary>
      /// Exposes the task
      /// </summary>
      public Task Task {
         // There is no setter, so the task is fixed at construction and one handler cannot swap it
         // for the handlers that run after it.
         get { return _task; }
      }

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="task">Task to use</param>
      public TaskEventArgs( Task task ) : base() {
         // The task is stored as given and null is not rejected, so handlers should not assume
         // Task is non-null.
         _task = task;
      }
   }

   /// <summary>
   /// TaskException exception type
   /// </summary>
   [Serializable]
   public class TaskException : ApplicationException {

      /// <summary>
      /// Default
      /// </summary>
      /// <param name="message">Message</param>
      public TaskException(string message) : base(message) 
      {}

      /// <summary>
      /// Nested
      /// </summary>
      /// <param name="message">Message</param>
      /// <param name="inner">Inner exception</param>
      public TaskException(string message, Exception inner) : base(message, inner) 
      {}

      /// <summary>
      /// Default
      /// </summary>
      public TaskException() : base() 
      {}
   }

   /// <summary>
   /// TaskNotFoundException exception type
   /// </summary>
   [Serializable]
   public class TaskNotFoundException : TaskException {

      /// <summary>
      /// Default
      /// </summary>
      /// <param name="message">Message</param>
      public TaskNotFoundException(string message) : base(message) 
      {}

      /// <summary>
      /// Nested
      /// </summary>
      /// <param name="message">Message</param>
      /// <param name="taskName">Task name</param>
      public TaskNotFoundException(string message, string taskName) :
         base(message) 
      {}

      /// <summary>
      /// Nested
      /// </summary>
      /// <param name="message">Message</param>
      /// <param name="taskName">Task name</param>
      /// <param name="inner">Inner exception</param>
      public TaskNotFoundException(string message, string taskName, Exception inner) : base(message, inner) 
      {}
   }

   /// <summary>
   /// TaskCOMException exception type
   /// </summary>
   [Serializable]
   public class TaskCOMException : TaskException {

      /// <summary>
      /// Default
      /// </summary>
      /// <param name="message">Message</param>
      public TaskCOMException(string message) : base(message) 
      {}

      /// <summary>
      /// Nested
      /// </summary>
      /// <param name="message">Message</param>
      /// <param name="errorCode">Error code</param>
      public TaskCOMException(string message, int errorCode) : base(message) 
      { }

      /// <summary>
      /// Nested
      /// </summary>
      /// <param name="message">Message</param>
      /// <param name="errorCode">Error code</param>
      /// <param name="inner">Inner exception</param>
      public TaskCOMException(string message, int errorCode, Exception inner) : base(message, inner) 
      {}
   }
}
