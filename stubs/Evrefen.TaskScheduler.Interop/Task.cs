// Stand-in for the Task class of the Task Scheduler 1.0 wrapper (Windows Task Scheduler host is absent under Mono).
// A task lives in memory until Save() writes it into the stand-in's task file (see ScheduledTasks).
using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Evrefen.TaskScheduler
{
    public class Task : IDisposable
    {
        private TriggerList _triggers = new TriggerList();

        public Task()
        {
            MaxRunTime = TimeSpan.FromHours(72);
            Priority = ProcessPriorityClass.Normal;
        }

        internal Task(string name) : this()
        {
            Name = name;
        }

        /// <summary>Task name without the ".job" extension.</summary>
        public string Name { get; set; }

        public string ApplicationName { get; set; }

        public string Parameters { get; set; }

        public string WorkingDirectory { get; set; }

        public string Comment { get; set; }

        public string Creator { get; set; }

        public TaskFlags Flags { get; set; }

        public ProcessPriorityClass Priority { get; set; }

        public short IdleWaitMinutes { get; set; }

        /// <summary>Only the account name is kept; a password is never stored.</summary>
        public string AccountName { get; set; }

        [XmlIgnore]
        public TimeSpan MaxRunTime { get; set; }

        [XmlElement("MaxRunTime")]
        public long MaxRunTimeTicks
        {
            get { return MaxRunTime.Ticks; }
            set { MaxRunTime = new TimeSpan(value); }
        }

        public TriggerList Triggers
        {
            get { return _triggers; }
            set { _triggers = value ?? new TriggerList(); }
        }

        /// <summary>Start of the first trigger that has a start time, or MinValue.</summary>
        [XmlIgnore]
        public DateTime NextRunTime
        {
            get
            {
                foreach (Trigger trigger in Triggers)
                {
                    if (trigger is OnIdleTrigger || trigger is OnLogonTrigger || trigger is OnSystemStartTrigger)
                        continue;

                    return trigger.BeginDate.AddHours(trigger.StartHour).AddMinutes(trigger.StartMinute);
                }

                return DateTime.MinValue;
            }
        }

        [XmlIgnore]
        public TaskStatus Status
        {
            get
            {
                if ((Flags & TaskFlags.Disabled) == TaskFlags.Disabled)
                    return TaskStatus.Disabled;
                if (Triggers.Count == 0)
                    return TaskStatus.NoTriggers;
                return TaskStatus.Ready;
            }
        }

        public void SetAccountInformation(string accountName, string password)
        {
            AccountName = accountName;
        }

        /// <summary>Writes the task into the task file, replacing a task of the same name.</summary>
        public void Save()
        {
            if (string.IsNullOrEmpty(Name) || Name.Trim().Length == 0)
                throw new ArgumentException("The task has no name.");

            TaskStore.Save(this);
        }

        /// <summary>No system property sheet exists here; nothing is shown.</summary>
        public void DisplayPropertySheet(PropPages pages)
        {
        }

        public void Close()
        {
        }

        public void Dispose()
        {
            Close();
        }
    }
}
