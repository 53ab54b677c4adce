using System;
using System.Windows.Forms;
using Evrefen.IDeviceLib.Data;
using Evrefen.IDeviceManager.Resources;

namespace Evrefen.IDeviceManager.Controls
{
    /// <summary>
    /// Ring and SMS tones: pick one of the device's ringtones, then make it the default ringtone or
    /// SMS tone, or assign it to contacts in the assignment view (RingtoneMakerAssignmentControl).
    /// </summary>
    public class ToneAssignmentControl : BaseUserControl
    {
        /// <summary>
        /// Only one tone can be selected (MultiSelect is false), so every action below works on a
        /// single tone.
        /// </summary>
        private readonly ListView RingtonesListView;
        private readonly RingtoneMakerAssignmentControl AssignmentControl;
        private readonly Button DefaultRingtoneButton;
        private readonly Button DefaultSMSToneButton;
        private IMediaData _defaultRingtone;
        private IMediaData _defaultSMSTone;

        public ToneAssignmentControl(Frame frame)
            : base(frame, ListType.Ringtone)
        {
            var tonePanel = new Panel { Dock = DockStyle.Left, Width = 260 };
            RingtonesListView = new ListView { Name = "RingtonesListView", Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false };
            RingtonesListView.Columns.Add(Strings.Ringtones, 250);
            RingtonesListView.SelectedIndexChanged += RingtonesListView_SelectedIndexChanged;
            AssignmentControl = new RingtoneMakerAssignmentControl(frame) { Dock = DockStyle.Fill };
            AssignmentControl.LimitReached += (sender, e) => OnLimitReached(e);
            DefaultRingtoneButton = new Button { Name = "DefaultRingtoneButton", Dock = DockStyle.Bottom, Height = 30, Text = Strings.AsDefaultRingtone };
            DefaultSMSToneButton = new Button { Name = "DefaultSMSToneButton", Dock = DockStyle.Bottom, Height = 30, Text = Strings.AsDefaultSMSTone };
            DefaultRingtoneButton.Click += (sender, e) => SetDefaultTone(false);
            DefaultSMSToneButton.Click += (sender, e) => SetDefaultTone(true);
            tonePanel.Controls.Add(RingtonesListView);
            // WinForms docks the last added control first. The list is added first so it fills
            // whatever the two bottom buttons leave, and DefaultRingtoneButton ends up lowest.
            tonePanel.Controls.Add(DefaultSMSToneButton);
            tonePanel.Controls.Add(DefaultRingtoneButton);
            // For the same reason the assignment view is added before the left panel, so it fills
            // the space the panel leaves.
            Controls.Add(AssignmentControl);
            Controls.Add(tonePanel);
            Load += (sender, e) => LoadRingtones();
        }

        public void LoadRingtones()
        {
            // Without a device the list keeps its previous entries.
            if (!Frame.Device.IsConnected)
                return;
            OnLoading(new EventArgs<string>(Strings.LoadingRingtones));
            RingtonesListView.Items.Clear();
            foreach (IMediaData ringtone in Frame.Device.MultiMedia.GetAllRingtones(Frame.CurrentUICultureInfo))
                RingtonesListView.Items.Add(new ListViewItem(ringtone.Title) { Tag = ringtone });
            // Both defaults are read along with the list so that SetDefaultTone can write back the
            // default it does not change.
            _defaultRingtone = Frame.Device.MultiMedia.GetDefaultRingtone();
            _defaultSMSTone = Frame.Device.MultiMedia.GetDefaultSMSTone(Frame.CurrentUICultureInfo);
            OnLoaded(EventArgs.Empty);
        }

        /// <summary>
        /// Writes the selected tone into the device's settings as default ringtone or SMS tone; the
        /// other default stays as it is (a default the device names no known tone for takes the
        /// selected tone as well).
        /// </summary>
        private void SetDefaultTone(bool smsTone)
        {
            // With no selection the buttons do nothing.
            if (RingtonesListView.SelectedItems.Count != 1)
                return;
            var tone = (IMediaData)RingtonesListView.SelectedItems[0].Tag;
            if (!Frame.Device.MultiMedia.SetDefaultTones(smsTone ? _defaultRingtone ?? tone : tone, smsTone ? tone : _defaultSMSTone ?? tone))
            {
                MessageBox.Show(this, Strings.ERROR_RingtoneAssignmentFailed, Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The cached default changes only after the device accepted it, so a failed write
            // leaves it as it was.
            if (smsTone)
                _defaultSMSTone = tone;
            else
                _defaultRingtone = tone;
            MessageBox.Show(this, Strings.DefaultToneAssignmentFinish, Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void RingtonesListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing the selection also raises this event; the assignment view then keeps the
            // tone it had.
            if (RingtonesListView.SelectedItems.Count == 1)
                AssignmentControl.RingtoneToAssign((IMediaData)RingtonesListView.SelectedItems[0].Tag);
        }
    }
}
