namespace Evrefen.SystemControl.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Windows.Forms;

    using Evrefen.Common;
    using Evrefen.Common.WMI;
    using Evrefen.SystemControl.Resources;

    using Trace = Evrefen.Common.Trace;

    /// <summary>
    /// Disk defragmentation through WMI (Win32_Volume): lists the fixed drives, analyses the selected one and
    /// defragments it; each row is served by a VolumeDataContainer.
    /// </summary>
    public class DefragWMIControl : BaseControl
    {
        /// <summary>
        /// One container per listed row, cleared and rebuilt together with the rows.
        /// </summary>
        private readonly List<VolumeDataContainer> _containers = new List<VolumeDataContainer>();
        private Label lblHeader;
        private ListView lvwVolumes;
        private Button btnAnalyse;
        private Button btnDefrag;

        public DefragWMIControl(IFrame frame)
            : base(frame)
        {
            InitializeComponent();
            Frame.CultureChanged += SetDefaultTexts;
            SetDefaultTexts(null, EventArgs.Empty);
            Load += (sender, e) => FillVolumes();
        }

        public void FillVolumes()
        {
            lvwVolumes.Items.Clear();
            _containers.Clear();
            foreach (var drive in DriveInfo.GetDrives())
            {
                // Only fixed drives are listed.
                if (drive.DriveType != DriveType.Fixed)
                {
                    continue;
                }
                var disk = new LogicalDisk(drive);
                var item = new ListViewItem(disk.Name);
                item.SubItems.Add(disk.VolumeName);
                // Column index 2 holds the status text that the click and event handlers below
                // write.
                item.SubItems.Add(string.Empty);
                var container = new VolumeDataContainer(this, 2, item, disk);
                container.Analysed += Container_Analysed;
                container.Defragmented += Container_Defragmented;
                item.Tag = container;
                _containers.Add(container);
                lvwVolumes.Items.Add(item);
            }
        }

        private VolumeDataContainer SelectedContainer
        {
            // MultiSelect is off, so the first selected item is the only one. Null when nothing is
            // selected.
            get { return lvwVolumes.SelectedItems.Count == 0 ? null : lvwVolumes.SelectedItems[0].Tag as VolumeDataContainer; }
        }

        private static Volume GetVolume(LogicalDisk disk)
        {
            // Example filter: "DriveLetter = 'C:'". The first match is used; null when WMI returns
            // none.
            foreach (Volume volume in Volume.GetInstances(string.Format("DriveLetter = '{0}:'", disk.DriveLetter)))
            {
                return volume;
            }
            return null;
        }

        private bool PrepareVolume(VolumeDataContainer container)
        {
            try
            {
                // The volume is looked up once and cached. A lookup that found nothing is retried
                // on the next click.
                if (container.Volume == null)
                {
                    container.Volume = GetVolume(container.Disk);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex, strings.ErrorOnWMIDefragAnalysis);
            }
            // False when the lookup failed or found no volume; the click then does nothing.
            return container.Volume != null;
        }

        private void btnAnalyse_Click(object sender, EventArgs e)
        {
            var container = SelectedContainer;
            if (container != null && container.CanAnalysing && PrepareVolume(container))
            {
                container.StartAnalysis();
            }
        }

        private void btnDefrag_Click(object sender, EventArgs e)
        {
            var container = SelectedContainer;
            if (container != null && container.CanDefragmenting && PrepareVolume(container))
            {
                container.Item.SubItems[2].Text = strings.DefragStarted;
                container.StartDefrag();
            }
        }

        private void Container_Analysed(object sender, EventArgs<VolumeDataContainer> e)
        {
            var container = e.Value;
            // A null DefragRecommended is shown as not recommended.
            container.Item.SubItems[2].Text = container.DefragRecommended == true ? strings.DefragRecommended : strings.DefragNotRecommended;
        }

        private void Container_Defragmented(object sender, EventArgs<VolumeDataContainer> e)
        {
            e.Value.Item.SubItems[2].Text = strings.DefragFinished;
        }

        private void SetDefaultTexts(object sender, EventArgs e)
        {
            lblHeader.Text = strings.WMIDefrag;
            btnAnalyse.Text = strings.Analysis;
            btnDefrag.Text = strings.Defrag;
            lvwVolumes.Columns[0].Text = strings.Drive;
            lvwVolumes.Columns[1].Text = strings.Name;
            lvwVolumes.Columns[2].Text = strings.Status;
        }

        private void InitializeComponent()
        {
            lblHeader = new Label { Dock = DockStyle.Top, Height = 24, Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold) };
            lvwVolumes = new ListView { Name = "lvwVolumes", Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = false };
            lvwVolumes.Columns.Add("Drive", 80);
            lvwVolumes.Columns.Add("Name", 200);
            lvwVolumes.Columns.Add("Status", 300);
            var pnlAction = new Panel { Dock = DockStyle.Bottom, Height = 50 };
            btnAnalyse = new Button { Location = new System.Drawing.Point(10, 10), Size = new System.Drawing.Size(200, 30) };
            btnDefrag = new Button { Location = new System.Drawing.Point(220, 10), Size = new System.Drawing.Size(200, 30) };
            btnAnalyse.Click += btnAnalyse_Click;
            btnDefrag.Click += btnDefrag_Click;
            pnlAction.Controls.AddRange(new Control[] { btnAnalyse, btnDefrag });
            Controls.Add(lvwVolumes);
            Controls.Add(pnlAction);
            Controls.Add(lblHeader);
            Name = "DefragWMIControl";
        }
    }
}
