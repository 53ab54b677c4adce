using System;

namespace Evrefen.TaskScheduler {
   [Serializable]
   class Scheduler {
      private TaskList tasks;

      /// <summary>
      /// Creates a scheduler
      /// </summary>
      internal Scheduler() {
         tasks = new TaskList();
      }

      /// <summary>
      /// Creates a scheduler for the given computer.
      /// You can change it by changing the TargetComputer property.
      /// </summary>
      /// <param name="computer">Computer</param>
      internal Scheduler(string computer) {
         tasks = new TaskList();
         // tasks must be created before this assignment, because the TargetComputer setter writes
         // straight through to tasks.TargetComputer.
         TargetComputer = computer;
      }

      /// <summary>
      /// Gets/sets the target computer
      /// </summary>
      internal string TargetComputer {
         // The computer name is kept only on the task list, so Scheduler and its Tasks always
         // report the same target.
         get { return tasks.TargetComputer; }
         set { tasks.TargetComputer = value; }
      }

      /// <summary>
      /// Gets the tasks collection
      /// </summary>
      internal TaskList Tasks {
         get { return tasks; }
      }
   }
}
