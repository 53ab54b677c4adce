namespace Evrefen.OneClick.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    using Evrefen.Common.PluginBase;
    using Evrefen.OneClick.Resources;

    /// <summary>
    /// The wizard's task list: one checked line per cleaning task, grouped by category, with a
    /// status column that shows the running task and each task's result.
    /// </summary>
    public class TaskServiceListControl : UserControl
    {
        private readonly ListView _listView;
        private ListViewItem _currentTask;
        /// <summary>
        /// Set while AddTasks runs. Adding lines that are already checked raises ItemChecked, which
        /// must not be reported as a user click.
        /// </summary>
        private bool _adding;

        /// <summary>A task was checked or unchecked.</summary>
        public event EventHandler<EventArgs<ICleaning>> ServiceTaskClick;

        public TaskServiceListControl()
        {
            _listView = new ListView
            {
                Dock = DockStyle.Fill,
                View = View.Details,
                CheckBoxes = true,
                FullRowSelect = true,
                HeaderStyle = ColumnHeaderStyle.Nonclickable
            };
            _listView.Columns.Add(Strings.Task, 260);
            _listView.Columns.Add(Strings.Status, 170);
            _listView.ItemChecked += this.ListView_ItemChecked;
            this.Controls.Add(_listView);
        }

        /// <summary>The checked tasks, by their line.</summary>
        public Dictionary<ListViewItem, ICleaning> SelectedTasks
        {
            get
            {
                Dictionary<ListViewItem, ICleaning> tasks = new Dictionary<ListViewItem, ICleaning>();
                foreach (ListViewItem item in _listView.Items)
                {
                    if (item.Checked)
                        tasks.Add(item, item.Tag as ICleaning);
                }
                return tasks;
            }
        }

        /// <summary>Adds the tasks, checked, under their category.</summary>
        public void AddTasks(IEnumerable<ICleaning> tasks)
        {
            if (tasks == null)
                return;
            _adding = true;
            _listView.BeginUpdate();
            foreach (ICleaning task in tasks)
            {
                if (task == null)
                    continue;
                // The empty second cell creates the status column, which SubItems[1] in the status
                // methods relies on.
                ListViewItem item = new ListViewItem(new[] { task.Name, string.Empty })
                {
                    Tag = task,
                    Checked = true,
                    Group = this.GetGroup(task.PluginCategory)
                };
                _listView.Items.Add(item);
            }
            _listView.EndUpdate();
            _adding = false;
        }

        /// <summary>
        /// Marks the line as running. SetCurrentTaskResult writes to this line until
        /// CurrentRunningTaskFinished clears it.
        /// </summary>
        public void CurrentRunningTask(ListViewItem task)
        {
            _currentTask = task;
            if (task != null)
            {
                task.SubItems[1].Text = Strings.OptimizingStarted;
                task.EnsureVisible();
            }
        }

        /// <summary>Writes the result into the status column of the running task.</summary>
        public void SetCurrentTaskResult(string result)
        {
            if (_currentTask != null)
                _currentTask.SubItems[1].Text = result;
        }

        public void CurrentRunningTaskFinished(ListViewItem task)
        {
            // The status is cleared only if it still shows the started text, so a result written
            // meanwhile stays visible.
            if (task != null && task.SubItems[1].Text == Strings.OptimizingStarted)
                task.SubItems[1].Text = string.Empty;
            _currentTask = null;
        }

        private ListViewGroup GetGroup(PluginCategory category)
        {
            string name = category.ToString();
            // Groups are keyed by the category name and created on first use. Any category not
            // listed gets the HardDisk header but still has its own group.
            ListViewGroup group = _listView.Groups[name];
            if (group == null)
            {
                string header;
                switch (category)
                {
                    case PluginCategory.Registry: header = Strings.PluginCategory_Registry; break;
                    case PluginCategory.HardDiskDefrag: header = Strings.PluginCategory_HardDiskDefrag; break;
                    case PluginCategory.Memory: header = Strings.PluginCategory_Memory; break;
                    case PluginCategory.ShortcutsRecent: header = Strings.PluginCategory_ShortcutsRecent; break;
                    default: header = Strings.PluginCategory_HardDisk; break;
                }
                group = _listView.Groups.Add(name, header);
            }
            return group;
        }

        private void ListView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Only checks made after loading reach listeners, each with the task of that line.
            if (!_adding)
                this.ServiceTaskClick?.Invoke(this, new EventArgs<ICleaning>(e.Item.Tag as ICleaning));
        }
    }
}
