namespace Evrefen.SystemControl.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    using Microsoft.Win32;

    using Evrefen.SystemControl.Resources;

    using Trace = Evrefen.Common.Trace;

    /// <summary>
    /// Autostart manager: lists the Run/RunOnce values of HKCU and HKLM and the files of the startup folders,
    /// adds, disables (the entry is moved into Frame.AutostartBackupPath), enables (moved back) and deletes them.
    /// </summary>
    public class AutostartControl : BaseControl
    {
        public const string RUN_KEY = "Software\\Microsoft\\Windows\\CurrentVersion\\Run";
        public const string RUNONCE_KEY = "Software\\Microsoft\\Windows\\CurrentVersion\\RunOnce";
        private const string DISABLED_FILE = "DisabledAutostart.xml";

        /// <summary>One autostart entry: a registry value (Hive, SubKey, Name, Command) or a startup-folder file (FilePath).</summary>
        [Serializable]
        public class AutostartEntry
        {
            public string Hive { get; set; }
            public string SubKey { get; set; }
            public string Name { get; set; }
            public string Command { get; set; }
            public string FilePath { get; set; }
            public bool Enabled { get; set; }

            internal RegistryKey MainKey
            {
                // Anything other than "HKLM" maps to HKCU, including the null Hive of
                // startup-folder entries.
                get { return Hive == "HKLM" ? Registry.LocalMachine : Registry.CurrentUser; }
            }

            public override string ToString()
            {
                // Shown in the Section column: the file path for folder entries, otherwise hive
                // and key, e.g. "HKCU\Software\Microsoft\Windows\CurrentVersion\Run".
                return FilePath ?? string.Format("{0}\\{1}", Hive, SubKey);
            }
        }

        private ListView lvwAutostart;
        private Label lblHeader;

        public AutostartControl(IFrame frame)
            : base(frame)
        {
            InitializeComponent();
            Frame.CultureChanged += SetDefaultTexts;
            SetDefaultTexts(null, EventArgs.Empty);
            // The list is first filled when the control loads, not in the constructor.
            Load += (sender, e) => RefreshList();
        }

        public ListView ListView
        {
            get { return lvwAutostart; }
        }

        private string DisabledFile
        {
            get { return Path.Combine(Frame.AutostartBackupPath, DISABLED_FILE); }
        }

        private static string[] StartupFolders
        {
            get
            {
                return new[]
                    {
                        Environment.GetFolderPath(Environment.SpecialFolder.Startup),
                        Environment.GetFolderPath(Environment.SpecialFolder.CommonStartup)
                    };
            }
        }

        public List<AutostartEntry> ReadEntries()
        {
            var entries = new List<AutostartEntry>();
            foreach (var hive in new[] { "HKCU", "HKLM" })
            {
                foreach (var subKey in new[] { RUN_KEY, RUNONCE_KEY })
                {
                    // This entry only serves to resolve the hive's root key.
                    var entry = new AutostartEntry { Hive = hive, SubKey = subKey };
                    try
                    {
                        using (var key = entry.MainKey.OpenSubKey(subKey))
                        {
                            if (key == null)
                            {
                                // A missing Run or RunOnce key is skipped. The continue still
                                // leaves the using block normally.
                                continue;
                            }
                            foreach (var name in key.GetValueNames())
                            {
                                entries.Add(new AutostartEntry { Hive = hive, SubKey = subKey, Name = name, Command = Convert.ToString(key.GetValue(name)), Enabled = true });
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure reading one key is logged, and the remaining hives, keys and
                        // folders are still read.
                        Trace.WriteLine(null, TraceLevel.Info, ex);
                    }
                }
            }
            foreach (var folder in StartupFolders)
            {
                // GetFolderPath returns an empty string when the special folder does not exist on
                // the system.
                if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                {
                    continue;
                }
                foreach (var file in Directory.GetFiles(folder))
                {
                    entries.Add(new AutostartEntry { Name = Path.GetFileNameWithoutExtension(file), Command = file, FilePath = file, Enabled = true });
                }
            }
            // Disabled entries exist only in the XML file and are appended after the live ones
            // with Enabled false.
            entries.AddRange(ReadDisabled());
            return entries;
        }

        public void RefreshList()
        {
            // Redrawing is suspended while the whole list is rebuilt.
            lvwAutostart.BeginUpdate();
            lvwAutostart.Items.Clear();
            foreach (var entry in ReadEntries())
            {
                // Tag carries the entry; SelectedEntries casts it back, so every item must hold an
                // AutostartEntry.
                var item = new ListViewItem(entry.Name) { Tag = entry, Checked = entry.Enabled };
                item.SubItems.Add(entry.Command);
                item.SubItems.Add(entry.ToString());
                item.SubItems.Add(entry.Enabled ? strings.Enable : strings.Disable);
                lvwAutostart.Items.Add(item);
            }
            lvwAutostart.EndUpdate();
        }

        /// <summary>Asks for name and command line and adds the entry to HKCU Run.</summary>
        public void Add()
        {
            using (var form = new Form { Text = strings.AutostartNewItem, Width = 480, Height = 170, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false })
            {
                var txtName = new TextBox { Left = 10, Top = 10, Width = 440 };
                var txtCommand = new TextBox { Left = 10, Top = 40, Width = 440 };
                var btnOk = new Button { Text = "OK", Left = 290, Top = 80, DialogResult = DialogResult.OK };
                var btnCancel = new Button { Text = strings.Cancel, Left = 375, Top = 80, DialogResult = DialogResult.Cancel };
                form.Controls.AddRange(new Control[] { txtName, txtCommand, btnOk, btnCancel });
                form.AcceptButton = btnOk;
                form.CancelButton = btnCancel;
                // Cancelling, or leaving the name or the command blank after trimming, adds
                // nothing.
                if (form.ShowDialog(this) == DialogResult.OK && txtName.Text.Trim().Length > 0 && txtCommand.Text.Trim().Length > 0)
                {
                    Add(txtName.Text.Trim(), txtCommand.Text.Trim());
                }
            }
        }

        public void Add(string name, string command)
        {
            // CreateSubKey opens or creates the key. SetValue overwrites an existing value with
            // the same name.
            using (var key = Registry.CurrentUser.CreateSubKey(RUN_KEY))
            {
                key.SetValue(name, command);
            }
            RefreshList();
        }

        public void SelectedItemDelete()
        {
            foreach (var entry in SelectedEntries())
            {
                try
                {
                    if (!entry.Enabled)
                    {
                        var disabled = ReadDisabled();
                        // A record is matched on Name, SubKey, Hive and FilePath together.
                        disabled.RemoveAll(d => d.Name == entry.Name && d.SubKey == entry.SubKey && d.Hive == entry.Hive && d.FilePath == entry.FilePath);
                        WriteDisabled(disabled);
                        if (entry.FilePath != null && File.Exists(entry.FilePath))
                        {
                            File.Delete(entry.FilePath);
                        }
                    }
                    else if (entry.FilePath != null)
                    {
                        File.Delete(entry.FilePath);
                    }
                    else
                    {
                        // Opened writable. DeleteValue with false does not throw when the value is
                        // already gone.
                        using (var key = entry.MainKey.OpenSubKey(entry.SubKey, true))
                        {
                            if (key != null)
                            {
                                key.DeleteValue(entry.Name, false);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(this, TraceLevel.Error, ex);
                }
            }
            RefreshList();
        }

        public void SelectedItemDisable()
        {
            // The disabled list is read once, extended per entry and written once after the loop.
            var disabled = ReadDisabled();
            foreach (var entry in SelectedEntries())
            {
                if (!entry.Enabled)
                {
                    continue;
                }
                try
                {
                    if (entry.FilePath != null)
                    {
                        // The file keeps its name in the backup folder. Command is overwritten
                        // with the new location, which SelectedItemEnable moves back to FilePath.
                        string target = Path.Combine(Frame.AutostartBackupPath, Path.GetFileName(entry.FilePath));
                        File.Move(entry.FilePath, target);
                        entry.Command = target;
                    }
                    else
                    {
                        using (var key = entry.MainKey.OpenSubKey(entry.SubKey, true))
                        {
                            if (key != null)
                            {
                                // After this the value's name and command survive only in the
                                // disabled file.
                                key.DeleteValue(entry.Name, false);
                            }
                        }
                    }
                    // Reached only when the move or delete succeeded. A failed entry is not
                    // recorded as disabled.
                    entry.Enabled = false;
                    disabled.Add(entry);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(this, TraceLevel.Error, ex);
                }
            }
            WriteDisabled(disabled);
            RefreshList();
        }

        public void SelectedItemEnable()
        {
            var disabled = ReadDisabled();
            foreach (var entry in SelectedEntries())
            {
                if (entry.Enabled)
                {
                    continue;
                }
                try
                {
                    if (entry.FilePath != null)
                    {
                        File.Move(entry.Command, entry.FilePath);
                    }
                    else
                    {
                        // CreateSubKey recreates the Run or RunOnce key if it has vanished
                        // meanwhile.
                        using (var key = entry.MainKey.CreateSubKey(entry.SubKey))
                        {
                            key.SetValue(entry.Name, entry.Command);
                        }
                    }
                    // The record is dropped only after the restore succeeded. A failed restore
                    // stays listed as disabled.
                    disabled.RemoveAll(d => d.Name == entry.Name && d.SubKey == entry.SubKey && d.Hive == entry.Hive && d.FilePath == entry.FilePath);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(this, TraceLevel.Error, ex);
                }
            }
            WriteDisabled(disabled);
            RefreshList();
        }

        private List<AutostartEntry> SelectedEntries()
        {
            var list = new List<AutostartEntry>();
            foreach (ListViewItem item in lvwAutostart.SelectedItems)
            {
                list.Add((AutostartEntry)item.Tag);
            }
            return list;
        }

        private List<AutostartEntry> ReadDisabled()
        {
            try
            {
                // A missing or unreadable file yields an empty list; read errors are only logged.
                if (File.Exists(DisabledFile))
                {
                    using (var stream = File.OpenRead(DisabledFile))
                    {
                        return (List<AutostartEntry>)new XmlSerializer(typeof(List<AutostartEntry>)).Deserialize(stream);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Info, ex);
            }
            return new List<AutostartEntry>();
        }

        private void WriteDisabled(List<AutostartEntry> entries)
        {
            // File.Create replaces the whole file, so the list passed in must be the complete set
            // of disabled entries.
            using (var stream = File.Create(DisabledFile))
            {
                new XmlSerializer(typeof(List<AutostartEntry>)).Serialize(stream, entries);
            }
        }

        private void SetDefaultTexts(object sender, EventArgs e)
        {
            lblHeader.Text = strings.Autostart;
            // Column indexes follow the order in which InitializeComponent adds the columns.
            lvwAutostart.Columns[0].Text = strings.Name;
            lvwAutostart.Columns[1].Text = strings.Command;
            lvwAutostart.Columns[2].Text = strings.Section;
            lvwAutostart.Columns[3].Text = strings.Status;
        }

        private void InitializeComponent()
        {
            lblHeader = new Label { Dock = DockStyle.Top, Height = 24, Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold) };
            lvwAutostart = new ListView { Name = "lvwAutostart", Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false };
            lvwAutostart.Columns.Add("Name", 150);
            lvwAutostart.Columns.Add("Command", 300);
            lvwAutostart.Columns.Add("Section", 200);
            lvwAutostart.Columns.Add("Status", 60);
            lvwAutostart.ColumnClick += GeneralListView_ColumnClick;
            lvwAutostart.ListViewItemSorter = ListViewSorter;
            Controls.Add(lvwAutostart);
            Controls.Add(lblHeader);
            Name = "AutostartControl";
        }
    }
}
