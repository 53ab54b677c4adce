using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Evrefen.TaskScheduler;
using Evrefen.TaskScheduler.Controls;
using Xunit;

namespace Evrefen.SystemTools.Tests
{
    public class TaskSchedulerTests : TestBase
    {
        [Fact]
        public void ScheduledRegistryCleanIsSavedToTheTaskFileAndReadBack()
        {
            string tasksFile = Path.Combine(Root, "Tasks.xml");
            Environment.SetEnvironmentVariable("EVREFEN_TASKS_FILE", tasksFile);
            try
            {
                string program = Path.Combine(Root, "Evrefen.SystemControl.exe");
                File.WriteAllText(program, string.Empty);

                var manager = new TaskManager();
                TaskControl control = manager.CreateTaskEx("Registry clean", program, "/reg");
                using (var form = new Form())
                {
                    form.Controls.Add(control);
                    form.Show();
                    Assert.True(control.Save(null, EventArgs.Empty));
                }

                Assert.True(File.Exists(tasksFile));
                Assert.Contains("Registry clean.job", TaskManager.TaskList());
                Task task = manager.OpenTask("Registry clean");
                Assert.Equal(program, task.ApplicationName);
                Assert.Equal("\"/reg\"", task.Parameters);
                Assert.IsType<DailyTrigger>(task.Triggers.Single());
                Assert.False(string.IsNullOrEmpty(manager.GetTriggerSettings("Registry clean")));
            }
            finally
            {
                Environment.SetEnvironmentVariable("EVREFEN_TASKS_FILE", null);
            }
        }
    }
}
