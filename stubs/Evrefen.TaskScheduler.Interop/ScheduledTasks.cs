// Stand-in for ScheduledTasks of the Task Scheduler 1.0 wrapper (Windows Task Scheduler host is absent under Mono).
// Task names are listed as "<name>.job", as the Windows scheduler folder shows them.
using System;
using System.Collections.Generic;

namespace Evrefen.TaskScheduler
{
    public class ScheduledTasks : IDisposable
    {
        public ScheduledTasks() { }

        public ScheduledTasks(string computer)
        {
            TargetComputer = computer;
        }

        /// <summary>Kept for callers; every computer shares the one local task file.</summary>
        public string TargetComputer { get; set; }

        public string[] GetTaskNames()
        {
            List<string> names = new List<string>();
            foreach (Task task in TaskStore.Load())
                names.Add(task.Name + ".job");
            return names.ToArray();
        }

        /// <summary>The saved task of that name (with or without ".job"), or null.</summary>
        public Task OpenTask(string name)
        {
            return TaskStore.Find(TaskStore.StripJob(name));
        }

        /// <summary>A new, not yet saved task; an existing name is refused.</summary>
        public Task CreateTask(string name)
        {
            name = TaskStore.StripJob(name);
            if (TaskStore.Find(name) != null)
                throw new ArgumentException("The task already exists: " + name);
            return new Task(name);
        }

        public bool DeleteTask(string name)
        {
            return TaskStore.Delete(TaskStore.StripJob(name));
        }

        public void Dispose()
        {
        }
    }

    /// <summary>Task list of the older wrapper API; only the target computer is used.</summary>
    public class TaskList
    {
        public string TargetComputer { get; set; }
    }
}
