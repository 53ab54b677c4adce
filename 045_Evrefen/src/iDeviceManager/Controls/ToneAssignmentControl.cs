using System;
using System.Windows.Forms;
using Evrefen.IDeviceLib.Data;
using Evrefen.IDeviceManager.Resources;

namespace Evrefen.IDeviceManager.Controls
{
    /// <summary>
    /// Ring and SMS tones for contacts: pick one of the device's ringtones, then assign it to
    /// contacts in the assignment view (RingtoneMakerAssignmentControl).
    /// </summary>
    public class ToneAssignmentControl : BaseUserControl
    {
        private readonly ListView RingtonesListView;
        private readonly RingtoneMakerAssignmentControl AssignmentControl;

        public ToneAssignmentControl(Frame frame)
            : base(frame, ListType.Ringtone)
        {
            RingtonesListView = new ListView { Name = "RingtonesListView", Dock = DockStyle.Left, Width = 260, View = View.Details, FullRowSelect = true, MultiSelect = false };
            RingtonesListView.Columns.Add(Strings.Ringtones, 250);
            RingtonesListView.SelectedIndexChanged += RingtonesListView_SelectedIndexChanged;
            AssignmentControl = new RingtoneMakerAssignmentControl(frame) { Dock = DockStyle.Fill };
            AssignmentControl.LimitReached += (sender, e) => OnLimitReached(e);
            Controls.Add(AssignmentControl);
            Controls.Add(RingtonesListView);
            Load += (sender, e) => LoadRingtones();
        }

        public void LoadRingtones()
        {
            if (!Frame.Device.IsConnected)
                return;
            OnLoading(new EventArgs<string>(Strings.LoadingRingtones));
            RingtonesListView.Items.Clear();
            foreach (IMediaData ringtone in Frame.Device.MultiMedia.GetAllRingtones(Frame.CurrentUICultureInfo))
                RingtonesListView.Items.Add(new ListViewItem(ringtone.Title) { Tag = ringtone });
            OnLoaded(EventArgs.Empty);
        }

        private void RingtonesListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (RingtonesListView.SelectedItems.Count == 1)
                AssignmentControl.RingtoneToAssign((IMediaData)RingtonesListView.SelectedItems[0].Tag);
        }
    }
}
