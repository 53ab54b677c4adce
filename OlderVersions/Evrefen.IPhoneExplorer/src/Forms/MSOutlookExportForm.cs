/*
 * Shows a modal dialog for picking one of five default Outlook mail folders and whether the
 * exported items count as read, and returns the choice as an OutlookFolder value. The owning frame
 * supplies a form slider and a culture-change event. The constructor subscribes to both and fills
 * the combo box and captions from localized resources. ShowDialog slides the form in and blocks, a
 * close starts the slide-out, and the slider's end event finally closes the form, after which the
 * selection is read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Evrefen.Controls;

namespace Evrefen.IPhoneExplorer.Forms {
    public class MSOutlookExportForm : Form {
        #region fields

        /// <summary>
        /// Set only by the frame constructor, and ShowDialog and every event handler dereference
        /// it.
        /// </summary>
        private readonly Frame _frame;

        private IContainer components;
        private GlassButton OKButton;
        private GlassButton CancelButton;
        private ComboBox FoldersComboBox;
        private Label FolderLabel;
        private Label WarningLabel;
        private CheckBox ReadCheckBox;

        #endregion

        #region ctors

        public MSOutlookExportForm() {
            InitializeComponent();
        }

        public MSOutlookExportForm(Frame frame)
            : this() {
            if (frame == null) {
                throw new ArgumentNullException("frame", "The parameter 'frame' can not be null.");
            }
            _frame = frame;
            // The slider belongs to the frame, so this handler stays attached until a slide-out
            // ends.
            _frame.FormSlider.SliderEnd += FormSlider_SliderEnd;
            _frame.CultureChanged += Frame_CultureChanged;
            // Runs the handler once so the folder list and labels show in the current language
            // before any culture change.
            Frame_CultureChanged(null, EventArgs.Empty);
        }

        #endregion

        #region methods

        /// <summary>
        /// Slides the form in, blocks until it closes, then returns the combo selection. The form's
        /// DialogResult is OK only when the OK button closed it, so the caller can tell a cancel.
        /// </summary>
        public OutlookFolder ShowDialog(IWin32Window owner) {
            _frame.FormSlider.StartFormSlider(this, true);
            base.ShowDialog(owner);
            // This runs after the modal loop returns whatever the DialogResult, so a cancelled
            // dialog still yields the current selection.
            return GetSelection();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region events

        /// <summary>
        /// A user close also starts the slide-out animation.
        /// </summary>
        private void MSOutlookExportForm_FormClosing(object sender, FormClosingEventArgs e) {
            if (e.CloseReason == CloseReason.UserClosing) {
                e.Cancel = false;
                _frame.FormSlider.StartFormSlider(this, false);
            }
        }

        /// <summary>
        /// Only the end of a slide-out (false) closes the form; the end of the slide-in is ignored.
        /// </summary>
        private void FormSlider_SliderEnd(object sender, EventArgs<bool> e) {
            if (!e.Value) {
                // Detaching first keeps the later slides of this shared slider from reaching a
                // closed form.
                _frame.FormSlider.SliderEnd -= FormSlider_SliderEnd;
                Close();
            }
        }

        private void OKButton_Click(object sender, EventArgs e) {
            // The button's DialogResult is already OK, so this call only sends the close through
            // FormClosing and the slide-out.
            Close();
        }

        private void Frame_CultureChanged(object sender, EventArgs e) {
            List<OutlookFolder> items = new List<OutlookFolder>();
            // Walks every OlDefaultFolders value and keeps just the five mail folders tested
            // below.
            foreach (OlDefaultFolders folder in Enum.GetValues(typeof (OlDefaultFolders))) {
                if (folder == OlDefaultFolders.olFolderDrafts
                    || folder == OlDefaultFolders.olFolderInbox
                    || folder == OlDefaultFolders.olFolderJunk
                    || folder == OlDefaultFolders.olFolderOutbox
                    || folder == OlDefaultFolders.olFolderSentMail
                    ) {
                    // The enum member name is the resource key, so each of the five folders needs
                    // a matching string.
                    items.Add(new OutlookFolder() { Folder = folder, Name = Resources.Strings.ResourceManager.GetString(folder.ToString()) });
                }
            }
            // Sorting by the localized name makes the list order follow the current language.
            items.Sort((f1, f2) => string.Compare(f1.Name, f2.Name));
            // Rebinding on each culture change replaces the whole list with freshly localized
            // names.
            FoldersComboBox.DataSource = items;
            FoldersComboBox.DisplayMember = "Name";

            Text = Resources.Strings.OutlookExportFormHeader;
            FolderLabel.Text = Resources.Strings.Folder;
            ReadCheckBox.Text = Resources.Strings.Read;
            WarningLabel.Text = Resources.Strings.OutlookExportDateWarning;
            OKButton.Text = Resources.Strings.OK;
            CancelButton.Text = Resources.Strings.Cancel;
        }

        #endregion

        #region helper

        /// <summary>
        /// With no ValueMember set, SelectedValue is the bound OutlookFolder item itself, and the
        /// cast fails if nothing is selected.
        /// </summary>
        private OutlookFolder GetSelection() {
            // Unboxing copies the struct, so setting IsRead changes only the returned value and
            // not the list item.
            OutlookFolder folder = ((OutlookFolder) FoldersComboBox.SelectedValue);
            folder.IsRead = ReadCheckBox.Checked;
            return folder;
        }

        #endregion

        #region designer

        /// <summary>
        /// ReadCheckBox starts checked, so IsRead is true unless the user clears it. The
        /// CancelButton field hides Form.CancelButton, which is why the form property is set
        /// through base.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof (MSOutlookExportForm));
            OKButton = new GlassButton();
            CancelButton = new GlassButton();
            FoldersComboBox = new ComboBox();
            FolderLabel = new Label();
            WarningLabel = new Label();
            ReadCheckBox = new CheckBox();
            SuspendLayout();
            // 
            // OKButton
            // 
            OKButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            OKButton.Location = new Point(121, 107);
            OKButton.Name = "OKButton";
            OKButton.Size = new Size(75, 23);
            OKButton.TabIndex = 4;
            OKButton.DialogResult = DialogResult.OK;
            OKButton.Text = "OK";
            OKButton.Click += OKButton_Click;
            // 
            // CancelButton
            // 
            CancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            CancelButton.DialogResult = DialogResult.Cancel;
            CancelButton.Location = new Point(202, 107);
            CancelButton.Name = "CancelButton";
            CancelButton.Size = new Size(75, 23);
            CancelButton.TabIndex = 5;
            CancelButton.Text = "Cancel";
            // 
            // FoldersComboBox
            // 
            FoldersComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            FoldersComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            FoldersComboBox.FormattingEnabled = true;
            FoldersComboBox.Location = new Point(10, 25);
            FoldersComboBox.Name = "FoldersComboBox";
            FoldersComboBox.Size = new Size(175, 21);
            FoldersComboBox.Sorted = false;
            FoldersComboBox.TabIndex = 2;
            // 
            // FolderLabel
            // 
            FolderLabel.AutoSize = true;
            FolderLabel.ForeColor = SystemColors.ControlText;
            FolderLabel.Location = new Point(7, 9);
            FolderLabel.Name = "FolderLabel";
            FolderLabel.Size = new Size(39, 13);
            FolderLabel.TabIndex = 3;
            FolderLabel.Text = "Folder:";
            // 
            // WarningLabel
            // 
            WarningLabel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            WarningLabel.ForeColor = SystemColors.ControlText;
            WarningLabel.Location = new Point(7, 53);
            WarningLabel.Name = "WarningLabel";
            WarningLabel.Size = new Size(270, 51);
            WarningLabel.TabIndex = 4;
            WarningLabel.Text = "Warning";
            // 
            // ReadCheckBox
            // 
            ReadCheckBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            ReadCheckBox.AutoSize = true;
            ReadCheckBox.Checked = true;
            ReadCheckBox.CheckState = CheckState.Checked;
            ReadCheckBox.ForeColor = SystemColors.ControlText;
            ReadCheckBox.Location = new Point(204, 27);
            ReadCheckBox.Name = "ReadCheckBox";
            ReadCheckBox.Size = new Size(52, 17);
            ReadCheckBox.TabIndex = 3;
            ReadCheckBox.Text = "Read";
            ReadCheckBox.UseVisualStyleBackColor = true;
            // 
            // MSOutlookExportForm
            // 
            AcceptButton = OKButton;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = CancelButton;
            ClientSize = new Size(285, 137);
            Controls.Add(ReadCheckBox);
            Controls.Add(WarningLabel);
            Controls.Add(FolderLabel);
            Controls.Add(FoldersComboBox);
            Controls.Add(CancelButton);
            Controls.Add(OKButton);
            Icon = ((Icon) (resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "MSOutlookExportForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            Text = "Export nach Microsoft Outlook";
            TopMost = true;
            FormClosing += MSOutlookExportForm_FormClosing;
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        #region struct OutlookFolder

        /// <summary>
        /// A value type, so the combo list and the caller each hold separate copies.
        /// </summary>
        public struct OutlookFolder {
            public string Name { get; set; }
            public OlDefaultFolders Folder { get; set; }

            /// <summary>
            /// Left false in the list items and filled only in the copy that GetSelection returns.
            /// </summary>
            public bool IsRead { get; set; }
        }

        #endregion
    }
}
