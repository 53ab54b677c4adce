using System;
using System.Diagnostics;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.IDeviceLib.Data;
using Evrefen.IDeviceManager.Limitation;
using Evrefen.IDeviceManager.Resources;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.IDeviceManager.Controls
{
    /// <summary>
    /// The calendar entries of the device, exported as iCal files; each export counts against
    /// the export limit.
    /// </summary>
    [Limitation]
    public class CalendarControl : BaseUserControl
    {
        private readonly ListView CalendarItemsListView;

        public CalendarControl(Frame frame)
            : base(frame)
        {
            CalendarItemsListView = new ListView { Name = "CalendarItemsListView", Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            CalendarItemsListView.Columns.Add(Strings.Calendar, 300);
            // Untitled columns for the start and end dates added in LoadCalendarItems.
            CalendarItemsListView.Columns.Add(string.Empty, 150);
            CalendarItemsListView.Columns.Add(string.Empty, 150);
            CalendarItemsListView.ContextMenuStrip = new ContextMenuStrip();
            CalendarItemsListView.ContextMenuStrip.Items.Add(Strings.Download, null, ExportToolStripMenuItem_Click);
            Controls.Add(CalendarItemsListView);
            // Items are read once, when the control is first loaded.
            Load += (sender, e) => LoadCalendarItems();
        }

        public void LoadCalendarItems()
        {
            // Without a device nothing is read and no Loading or Loaded event is raised.
            if (!Frame.Device.IsConnected)
                return;
            OnLoading(new EventArgs<string>(Strings.LoadingCalendarItems));
            try
            {
                // EndUpdate and Loaded sit in the finally, so the status always ends. After an
                // error, the items read so far stay listed.
                CalendarItemsListView.BeginUpdate();
                CalendarItemsListView.Items.Clear();
                foreach (ICalendarItem item in Frame.Device.Calendar.GetAllCalendarItems(true))
                {
                    var listItem = new ListViewItem(item.Summary) { Tag = item };
                    listItem.SubItems.Add(item.StartDate.ToString(Frame.UserSettings.CultureUIInfo));
                    listItem.SubItems.Add(item.EndDate.ToString(Frame.UserSettings.CultureUIInfo));
                    CalendarItemsListView.Items.Add(listItem);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                CalendarItemsListView.EndUpdate();
                OnLoaded(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Writes the selected entries as iCal files into the folder.
        /// </summary>
        public void ExportCalendarItems(string destinationPath)
        {
            foreach (ListViewItem listItem in CalendarItemsListView.SelectedItems)
            {
                // The limit is checked before each entry. Reaching it stops the remaining entries,
                // with a message.
                if (IsLimitReached(LimitationType.Export, GetType(), true))
                    return;
                ((ICalendarItem)listItem.Tag).ExportAsiCal(destinationPath, true);
                // Counted only after the export returns. If ExportAsiCal throws, nothing is
                // subtracted and the rest are not exported. Without a provider, nothing is
                // counted.
                GetLimitProvider(LimitationType.Export)?.Subtract(GetType());
            }
        }

        private void ExportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var dialog = new FolderBrowserDialog { Description = Strings.ExportFolderBrowserDialogDesc })
            {
                // Cancelling the dialog exports nothing.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    ExportCalendarItems(dialog.SelectedPath);
            }
        }
    }
}
