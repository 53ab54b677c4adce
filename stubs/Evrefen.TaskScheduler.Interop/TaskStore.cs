// Stand-in store of the Task Scheduler host: the tasks are kept in one XML file.
// Default: %APPDATA%/Evrefen/TaskScheduler/Tasks.xml; the environment variable EVREFEN_TASKS_FILE names another file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Evrefen.TaskScheduler
{
    [XmlRoot("tasks")]
    public class TaskFile
    {
        [XmlElement("task")]
        public List<Task> Tasks = new List<Task>();
    }

    internal static class TaskStore
    {
        private static readonly object _lock = new object();
        private static readonly XmlSerializer _serializer = new XmlSerializer(typeof(TaskFile));

        internal static string FilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("EVREFEN_TASKS_FILE");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Path.Combine(Path.Combine(
                        Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Evrefen"), "TaskScheduler"), "Tasks.xml");
                return path;
            }
        }

        internal static string StripJob(string name)
        {
            if (name != null && name.EndsWith(".job", StringComparison.InvariantCultureIgnoreCase))
                name = name.Substring(0, name.Length - 4);
            return name;
        }

        internal static List<Task> Load()
        {
            lock (_lock)
            {
                string path = FilePath;
                if (!File.Exists(path))
                    return new List<Task>();
                using (FileStream stream = File.OpenRead(path))
                    return ((TaskFile)_serializer.Deserialize(stream)).Tasks;
            }
        }

        internal static Task Find(string name)
        {
            if (name == null)
                return null;
            return Load().Find(t => string.Equals(t.Name, name, StringComparison.InvariantCultureIgnoreCase));
        }

        internal static void Save(Task task)
        {
            lock (_lock)
            {
                List<Task> tasks = Load();
                tasks.RemoveAll(t => string.Equals(t.Name, task.Name, StringComparison.InvariantCultureIgnoreCase));
                tasks.Add(task);
                Write(tasks);
            }
        }

        internal static bool Delete(string name)
        {
            lock (_lock)
            {
                List<Task> tasks = Load();
                int removed = tasks.RemoveAll(t => string.Equals(t.Name, name, StringComparison.InvariantCultureIgnoreCase));
                if (removed > 0)
                    Write(tasks);
                return removed > 0;
            }
        }

        private static void Write(List<Task> tasks)
        {
            string path = FilePath;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (FileStream stream = File.Create(path))
                _serializer.Serialize(stream, new TaskFile { Tasks = tasks });
        }
    }
}
