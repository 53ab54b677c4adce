/*
 * Lets the user check contacts from the connected device and give them a ringtone that was handed
 * in earlier through RingtoneToAssign. The Load event and device connection both call
 * LoadPersonsAsync, which reads the contacts in the background and rebuilds the list in
 * LoadPersonsUpdateUI. Checking and unchecking items keeps _assignedPersons up to date. Start sets
 * the ringtone on each checked person, serializes those persons to files, uploads them, and then
 * clears the selection. Cancel clears the selection and raises AssignmentCancelled.
 */
namespace Evrefen.IDeviceManager.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Windows.Forms;
    using ID3Lib;

    using Evrefen.Common;
    using Evrefen.IDeviceLib;
    using Evrefen.IDeviceLib.Data;
    using Evrefen.IDeviceManager.DataTransfer;
    using Evrefen.Shared.Data;

    using Strings = Evrefen.IDeviceManager.Resources.Strings;
    using Trace = Evrefen.Common.Trace;

    public partial class RingtoneMakerAssignmentControl : BaseUserControl
    {
        public event EventHandler AssignmentFinished;
        public event EventHandler AssignmentCancelled;

        /// <summary>
        /// Persons whose list items are checked, with no duplicates. Start reads it, and
        /// ClearAssignments empties it.
        /// </summary>
        private readonly List<IPerson> _assignedPersons;
        /// <summary>
        /// Set only by RingtoneToAssign. While it is null, Start returns without doing anything.
        /// </summary>
        private IMediaData _ringtone;

        /// <summary>
        /// This constructor subscribes to no device or culture events, so the texts stay as
        /// InitializeComponent set them.
        /// </summary>
        public RingtoneMakerAssignmentControl()
        {
            InitializeComponent();
            _assignedPersons = new List<IPerson>();
        }

        public RingtoneMakerAssignmentControl(Frame frame)
            : base(frame, ListType.Contact)
        {
            InitializeComponent();

            _assignedPersons = new List<IPerson>();

            frame.Device.Connected += Frame_IPhoneConnected;
            frame.Device.Disconnected += Frame_IPhoneDisconnected;
            frame.CultureChanged += Frame_CultureChanged;
            // Called directly so the localized texts are shown at once, not only after the first
            // culture change. The handler does not use sender.
            Frame_CultureChanged(null, EventArgs.Empty);
        }

        protected virtual void OnAssignmentFinished(EventArgs e)
        {
            // The handler is copied to a local so an unsubscribe between the null check and the
            // call cannot leave a null delegate.
            EventHandler handler = AssignmentFinished;
            if (handler != null) handler(this, e);
        }

        protected virtual void OnAssignmentCancelled(EventArgs e)
        {
            EventHandler handler = AssignmentCancelled;
            if (handler != null) handler(this, e);
        }

        private void RingtoneMakerAssignmentControl_Load(object sender, EventArgs e)
        {
            OnHideInfoStrip(e);
            this.LoadPersonsAsync(false);
        }

        private void Frame_CultureChanged(object sender, EventArgs e)
        {
            Step5Label.Text = Evrefen.IDeviceManager.Resources.Strings.ConvertToRingtoneStep5;
            Step6Label.Text = Evrefen.IDeviceManager.Resources.Strings.ConvertToRingtoneStep6;

            PersonNameColumnHeader.Text = Strings.AssignedToPerson;
            StreetColumnHeader.Text = Strings.Street;
            ZIPColumnHeader.Text = Strings.Postalcode;
            CityColumnHeader.Text = Strings.City;
            CountryColumnHeader.Text = Strings.CountryName;

            CancelButton.Text = Strings.LaterButton;
            StartAssignmentButton.Text = Strings.StartRingtoneAssignmentButton;
        }

        private void Frame_IPhoneConnected(object sender, ConnectEventArgs e)
        {
            this.LoadPersonsAsync(false);
        }

        /// <summary>
        /// Only disables input. The list items and the checked persons are kept until the next load
        /// or clear.
        /// </summary>
        private void Frame_IPhoneDisconnected(object sender, ConnectEventArgs args)
        {
            PersonListView.Enabled = false;
            StartAssignmentButton.Enabled = false;
            CancelButton.Enabled = false;
        }

        /// <summary>
        /// An async void handler, so every exception has to be caught here. The early returns are
        /// inside the try, so the finally block still resets the cursor.
        /// </summary>
        private async void StartAssignmentButton_Click(object sender, EventArgs e)
        {
            try
            {
                Trace.WriteLine(null, TraceLevel.Info, "StartAssignmentButton_Click =>");
                if (!this.Frame.Device.IsConnected) return;
                if (_ringtone == null || _assignedPersons.Count == 0) return;

                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                foreach (var person in _assignedPersons)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "set ringtone '{0}' to person '{1}' =>".FormatPlaceHolders(_ringtone.Title, person.ConcatedDisplayName));
                    // Changes the person objects in memory. Those same objects are then serialized
                    // and uploaded below.
                    person.SetPhoneRingtone(_ringtone);
                }

                OnLoading(new EventArgs<String>(Strings.SaveChanges));
                Trace.WriteLine(null, TraceLevel.Verbose, "save ringtones =>");
                var fileTransfer = new Evrefen.IDeviceManager.DataTransfer.FileTransfer(this.Frame);
                fileTransfer.Uploading += UploadStatus;
                // The status text starts with a null placeholder, because no file name is known
                // until UploadStatus reports the first file.
                OnUploading(new EventArgs<String>(Strings.UploadFile.FormatPlaceHolders(null)));
                var serializer = new PersonSerializer(this.Frame.UserSettings.CustomTempPath);
                // The person files are written under the user's custom temp path, and their names
                // are passed on to the upload.
                var fileNames = await serializer.CreateFileAsync(_assignedPersons);
                bool successUpload = await fileTransfer.SendFilesAsync(fileNames);

                Trace.WriteLine(null, TraceLevel.Verbose, "save ringtones <=");

                if (successUpload == false)
                {
                    Trace.WriteLine(null, TraceLevel.Error, Strings.ERROR_RingtoneAssignmentFailed);
                    MessageBox.Show(this, Strings.ERROR_RingtoneAssignmentFailed, Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show(this, Strings.RingtoneAssignmentFinish, Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    OnAssignmentFinished(e);
                }

                // Runs after both a failed and a successful upload. If an exception is thrown it
                // is skipped, so the items stay checked.
                this.ClearAssignments();
            }
            catch (DeviceIOException ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
                Trace.WriteLine(this, TraceLevel.Error, ex, Strings.ERROR_RingtoneAssignmentFailed);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
                Trace.WriteLine(this, TraceLevel.Error, ex, Strings.ERROR_RingtoneAssignmentFailed);
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
                Trace.WriteLine(null, TraceLevel.Info, "StartAssignmentButton_Click <=");
            }
        }

        /// <summary>
        /// Raised by FileTransfer for each file. It reports the file name and its position, for
        /// example file 2 of 3 as ProgressEventArgs(2, 3, 0).
        /// </summary>
        private void UploadStatus(object sender, TransferFile file)
        {
            try
            {
                if (file == null) return;

                string fileName = System.IO.Path.GetFileName(file.FilePath);
                OnUploading(new EventArgs<String>(Strings.UploadFile.FormatPlaceHolders(fileName)));
                OnUploadDownloadProgress(new EventArgs<String, ProgressEventArgs>(Strings.UploadFile.FormatPlaceHolders(fileName), new ProgressEventArgs(file.FileNumber, file.TotalFileCount, 0)));
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            this.ClearAssignments();
            OnAssignmentCancelled(e);
        }

        /// <summary>
        /// Only items whose Tag holds an IPerson count. The Contains checks keep the list free of
        /// duplicates and make repeated events harmless.
        /// </summary>
        private void PersonListView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            IPerson person = e.Item.Tag as IPerson;
            if (person == null) return;

            if (e.Item.Checked)
            {
                if (!_assignedPersons.Contains(person)) _assignedPersons.Add(person);
            }
            else
            {
                if (_assignedPersons.Contains(person)) _assignedPersons.Remove(person);
            }
        }

        private void PersonListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            this.ListView_ColumnClick(this.PersonListView, e);
        }

        private void ClearAssignments()
        {
            // Unchecking each item also fires ItemChecked, which removes the person. Clear then
            // empties the list for persons no longer shown.
            foreach (ListViewItem item in this.PersonListView.Items) item.Checked = false;
            _assignedPersons.Clear();
        }

        private void LoadPersonsAsync(Boolean reload)
        {
            // The list can be used only while a device is connected.
            this.PersonListView.Enabled = this.Frame.Device.IsConnected;

            // When the jailbreak-or-backup and version checks hold, all input is disabled and no
            // contacts are loaded.
            if ((this.Frame.Device.IsJailbreak || this.Frame.Device.HasBackup) && (this.Frame.Device.ProductType != ProductType.AppleTV || this.Frame.Device.ProductType != ProductType.iPad || this.Frame.Device.ProductType != ProductType.iPhone) && this.Frame.Device.ProductVersion.Major < 5)
            {
                this.PersonListView.Enabled = false;
                this.CancelButton.Enabled = false;
                this.StartAssignmentButton.Enabled = false;
                return;
            }

            if (!this.Frame.Device.IsConnected) return;
            if (!this.Frame.Device.MultiMedia.IsAccessible) return;

            // The buttons are enabled before loading finishes. Start still needs a ringtone and at
            // least one checked person.
            this.CancelButton.Enabled = true;
            this.StartAssignmentButton.Enabled = true;
            this.Cursor = Cursors.WaitCursor;

            // LoadPersons runs through AsyncExecutionFinishedCallback, and its result goes to
            // LoadPersonsUpdateUI. The reload flag only travels along as Argument1.
            AsyncExecutionFinishedCallback<Boolean, DeviceContact, IPerson[]>.Execute(LoadPersons, reload, this.Frame.Device.Contact, LoadPersonsUpdateUI);
        }

        /// <summary>
        /// Never throws. An exception from GetPersons is stored in result.Exception, so the failure
        /// reaches the UI callback through the result.
        /// </summary>
        private AsyncResult<Boolean, DeviceContact, IPerson[]> LoadPersons(Boolean reload, DeviceContact contact)
        {
            AsyncResult<Boolean, DeviceContact, IPerson[]> result = new AsyncResult<Boolean, DeviceContact, IPerson[]>() { Argument1 = reload, Argument2 = contact };

            try
            {
                result.Result = contact.GetPersons(true, false);
            }
            catch (Exception ex)
            {
                result.Exception = ex;
            }

            return result;
        }

        private void LoadPersonsUpdateUI(AsyncResult<Boolean, DeviceContact, IPerson[]> result)
        {
            try
            {
                // Detaching ItemChecked while the list is rebuilt stops clearing and adding items
                // from changing _assignedPersons. The finally block attaches it again.
                this.PersonListView.ItemChecked -= this.PersonListView_ItemChecked;
                this.PersonListView.BeginUpdate();
                this.PersonListView.Items.Clear();

                if (result.Success)
                {
                    foreach (IPerson person in result.Result)
                    {
                        if (person == null) continue;
                        // Contacts with no first name, last name or organization are skipped.
                        if (person.FirstName.IsNullOrTrimmedEmpty() && person.LastName.IsNullOrTrimmedEmpty() && person.Organization.IsNullOrTrimmedEmpty()) continue;

                        int index;

                        // The icon is chosen by matching the title against the localized strings,
                        // ignoring case: Mr gives 0, Mrs gives 1, Company gives 3, and any other
                        // title gives 2. These are indexes into PersonImageList.
                        if (String.Equals(person.Title, Strings.Mr, StringComparison.InvariantCultureIgnoreCase))
                        {
                            index = 0;
                        }
                        else if (String.Equals(person.Title, Strings.Mrs, StringComparison.InvariantCultureIgnoreCase))
                        {
                            index = 1;
                        }
                        else if (String.Equals(person.Title, Strings.Company, StringComparison.InvariantCultureIgnoreCase))
                        {
                            index = 3;
                        }
                        else
                        {
                            index = 2;
                        }

                        // A person whose display name is empty is skipped even after an icon has
                        // been chosen.
                        if (person.ConcatedDisplayName.IsNullOrTrimmedEmpty()) continue;

                        ListViewItem item = new ListViewItem(person.ConcatedDisplayName) { Tag = person, ImageIndex = index };
                        IAddress[] addresses = person.GetAddresses();

                        if (addresses != null && addresses.Length > 0)
                        {
                            // The home address is preferred, then the work address, then the first
                            // one. For example, [other, work] shows the work address.
                            IAddress address = Array.Find(addresses, a => a.LabelType == Evrefen.IDeviceLib.Data.iOS4.LabelType.universaladdresslabel_home);
                            if (address == null) address = Array.Find(addresses, a => a.LabelType == Evrefen.IDeviceLib.Data.iOS4.LabelType.universaladdresslabel_work);
                            if (address == null) address = addresses[0];
                            // Four sub-items are added in every case, matching the Street,
                            // Postalcode, City and Country columns. Missing values become empty
                            // strings.
                            item.SubItems.Add(address.Street ?? String.Empty);
                            item.SubItems.Add(address.Postalcode ?? String.Empty);
                            item.SubItems.Add(address.City ?? String.Empty);
                            item.SubItems.Add(address.Country ?? String.Empty);
                        }
                        else
                        {
                            item.SubItems.Add(String.Empty);
                            item.SubItems.Add(String.Empty);
                            item.SubItems.Add(String.Empty);
                            item.SubItems.Add(String.Empty);
                        }

                        this.PersonListView.Items.Add(item);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                this.PersonListView.EndUpdate();
                this.PersonListView.ItemChecked += this.PersonListView_ItemChecked;
            }
        }

        /// <summary>
        /// Must be called before Start can do anything. It also resets the cursor to the default.
        /// </summary>
        public void RingtoneToAssign(IMediaData ringtone)
        {
            _ringtone = ringtone;
            this.Cursor = System.Windows.Forms.Cursors.Default;
            Trace.WriteLine(null, TraceLevel.Verbose, "Ringtone to assign: {0}".FormatPlaceHolders(ringtone != null ? _ringtone.Title : "ringtone is null"));
        }
    }
}
