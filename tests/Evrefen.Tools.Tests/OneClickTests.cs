using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Evrefen.Common.PluginBase;
using Evrefen.OneClick.Forms;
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

                // The run ends with a success message box; close it when it comes up.
                var closer = new Timer { Interval = 200 };
                closer.Tick += (s, e) =>
                {
                    foreach (Form open in Application.OpenForms)
                        if (open != form) { open.Close(); break; }
                };
                closer.Start();
                Call(form, "StartButton_Click", form, EventArgs.Empty);
                closer.Stop();

                Assert.False(BrokenUninstallEntryExists());
                var selected = (Dictionary<ListViewItem, ICleaning>)Get(tasks, "SelectedTasks");
                ListViewItem regScanLine = Assert.Single(selected).Key;
                Assert.EndsWith("problems cleaned", regScanLine.SubItems[1].Text);
            }
        }
    }
}
