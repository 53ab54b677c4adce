using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.IDeviceLib.Data;
using Evrefen.IDeviceManager.Limitation;
using Evrefen.IDeviceManager.Resources;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.IDeviceManager.Controls
{
    /// <summary>
    /// The contacts of the device's address book, exported as vCard files (one per contact);
    /// each export counts against the export limit.
    /// </summary>
    [Limitation]
    public class ContactControl : BaseUserControl
    {
        private readonly ListView PersonListView;

        public ContactControl(Frame frame)
            : base(frame, ListType.Contact)
        {
            // Details view with full-row selection; the second column has an empty header and
            // holds the organization.
            PersonListView = new ListView { Name = "PersonListView", Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            PersonListView.Columns.Add(Strings.Contacts, 300);
            PersonListView.Columns.Add(string.Empty, 200);
            PersonListView.ContextMenuStrip = new ContextMenuStrip();
            PersonListView.ContextMenuStrip.Items.Add(Strings.DownloadOneContactPerFile, null, ExportToolStripMenuItem_Click);
            Controls.Add(PersonListView);
            // The list fills on Load; LoadPersons returns at once when no device is connected, so
            // the list stays empty until it is called again.
            Load += (sender, e) => LoadPersons();
        }

        /// <summary>
        /// Every OnLoading is matched by an OnLoaded in the finally block, even when reading fails;
        /// failures are only traced.
        /// </summary>
        public void LoadPersons()
        {
            if (!Frame.Device.IsConnected)
                return;
            OnLoading(new EventArgs<string>(Strings.ReadAndExportContacts));
            try
            {
                PersonListView.BeginUpdate();
                PersonListView.Items.Clear();
                foreach (IPerson person in Frame.Device.Contact.GetPersons(true, false))
                {
                    // The row keeps its IPerson in Tag, which ExportPersons casts back.
                    var item = new ListViewItem(person.ConcatedDisplayName) { Tag = person };
                    item.SubItems.Add(person.Organization);
                    PersonListView.Items.Add(item);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex, Strings.ERROR_CouldNotLoadContacts);
            }
            finally
            {
                PersonListView.EndUpdate();
                OnLoaded(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Writes each selected contact as a vCard file into the folder.
        /// </summary>
        public void ExportPersons(string destinationPath)
        {
            // File names already used in this run, so two contacts with the same display name do
            // not write to the same file.
            var names = new System.Collections.Generic.HashSet<string>();
            foreach (ListViewItem item in PersonListView.SelectedItems)
            {
                // The limit is checked before every contact, so a selection larger than the
                // allowance stops partway, with the earlier files already written.
                if (IsLimitReached(LimitationType.Export, GetType(), true))
                    return;
                var person = (IPerson)item.Tag;
                var card = new StringBuilder()
                    .AppendLine("BEGIN:VCARD").AppendLine("VERSION:3.0")
                    .AppendLine("N:" + person.LastName + ";" + person.FirstName + ";" + person.MiddleName + ";" + person.Prefix + ";" + person.Suffix)
                    .AppendLine("FN:" + person.ConcatedDisplayName);
                if (!person.Organization.IsNullOrTrimmedEmpty())
                    card.AppendLine("ORG:" + person.Organization);
                // Only PhoneFax entries become TEL lines; a null Contacts list counts as none.
                foreach (IContact contact in (person.Contacts ?? new IContact[0]).Where(c => c.Property == PropertyType.PhoneFax))
                    card.AppendLine("TEL:" + contact.Address);
                card.AppendLine("END:VCARD");
                // One file per contact: the name, and the row id where a name is missing or taken.
                string name = string.Concat((person.ConcatedDisplayName ?? string.Empty).Split(Path.GetInvalidFileNameChars()));
                // "A/B" becomes "AB"; a second "AB" becomes "AB 17" with ID 17; an empty name
                // becomes "17". Suffixed names are not added to the set.
                if (name.IsNullOrTrimmedEmpty() || !names.Add(name))
                    name = (name + " " + person.ID).Trim();
                // An existing file of the same name in the folder is overwritten.
                File.WriteAllText(Path.Combine(destinationPath, name + ".vcf"), card.ToString(), Encoding.UTF8);
                // One unit is counted only after the file is written; a write error leaves
                // ExportPersons without counting it.
                GetLimitProvider(LimitationType.Export)?.Subtract(GetType());
            }
        }

        private void ExportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var dialog = new FolderBrowserDialog { Description = Strings.ExportFolderBrowserDialogDesc })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    ExportPersons(dialog.SelectedPath);
            }
        }
    }
}
