using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Evrefen.Common.PluginBase;
using Evrefen.FileSystem;
using Evrefen.OneClick.Forms;
using Evrefen.RAMDefrag;
using Evrefen.Registry;
using Xunit;

namespace Evrefen.Tools.Tests
{
    public class OneClickTests : ToolsFixture
    {
        [Fact]
        public void StartRunsTheSelectedRegistryCleaning()
        {
            CreateBrokenUninstallEntry();
            using (FormWizard form = new FormWizard())
            {
                Call(form, "PluginLoginTimer_Tick", form, EventArgs.Empty);
                object tasks = Get(form, "TasksListView");
                foreach (KeyValuePair<ListViewItem, ICleaning> task in (Dictionary<ListViewItem, ICleaning>)Get(tasks, "SelectedTasks"))
                    task.Key.Checked = task.Value is RegScan;

                // The run ends with a success message box.
                CloseMessageBoxes(() => Call(form, "StartButton_Click", form, EventArgs.Empty));

                Assert.False(BrokenUninstallEntryExists());
                var selected = (Dictionary<ListViewItem, ICleaning>)Get(tasks, "SelectedTasks");
                ListViewItem regScanLine = Assert.Single(selected).Key;
                Assert.EndsWith("problems cleaned", regScanLine.SubItems[1].Text);
            }
        }

        [Fact]
        public void StartRunsTheOtherSelectedCleanings()
        {
            using (FormWizard form = new FormWizard())
            {
                Call(form, "PluginLoginTimer_Tick", form, EventArgs.Empty);
                var tasks = (Dictionary<ListViewItem, ICleaning>)Get(Get(form, "TasksListView"), "SelectedTasks");
                foreach (KeyValuePair<ListViewItem, ICleaning> task in tasks)
                {
                    // Temp cleaning empties this process's real temp folder (Mono reads TMPDIR once):
                    // Evrefen.Lima.Tests runs it on a fixture folder in a process of its own.
                    task.Key.Checked = !(task.Value is RegScan || task.Value is TempFileAutoCleaner);
                    // The RAM defrag fills all free memory in 1 MB blocks: cancelled after 40 here.
                    if (task.Value is Optimize optimize)
                        optimize.OptimizeProgress += (s, e) => optimize.IsCanceled |= e.Value >= 2;
                }

                // HDD analysis (WMI), recycle bin and recent files (shell32) stop in their hosts under
                // Mono: the wizard traces that and goes on with the next task.
                Assert.Equal(new[] { "Optimization finished" }, CloseMessageBoxes(() => Call(form, "StartButton_Click", form, EventArgs.Empty)));
                Assert.EndsWith(" MB freed", tasks.Single(t => t.Value is Optimize).Key.SubItems[1].Text);
                Assert.DoesNotContain(tasks.Keys, line => line.SubItems[1].Text == "Optimizing...");
            }
        }
    }
}
