/*
 * A modal WinForms dialog for editing one registry entry: its root key, subkey path, value name,
 * value type and value. ShowDialog fills the controls from a RegKeyEx, or from defaults when none
 * is given, and blocks while the form is shown. It then returns whatever the OK handler left in
 * _regKeyEx. That field is the only state shared between the button handlers and ShowDialog:
 * Cancel and most validation failures set it to null. The type combo's item order is relied on by
 * index lookups in several methods. Changing the selected type also resizes the value box's hex
 * pane and the form's height.
 */
using System;
using System.Text;
using Evrefen.Common.RegistryLib;
using Evrefen.Registry.Data;
using Microsoft.Win32;

namespace Evrefen.Registry.Forms
{
    using System.Windows.Forms;

    /// <summary>
    /// The owner is passed to ShowDialog, and the resulting entry is read from its return value.
    /// </summary>
    public class FormEditRegistry : Form
    {
        /// <summary>
        /// This is the result slot. ShowDialog clears it before showing, btnOK_Click fills it, and
        /// btnCancel_Click and the validation branches set it back to null.
        /// </summary>
        private RegKeyEx _regKeyEx;
        private Button btnCancel;
        private Button btnOK;
        private Label lblDescription;
        private ComboBox cboMainKey;
        private Label lblKeyValue;
        private Label lblType;
        private ComboBox cboType;
        private TextBox txtKeyName;
        private Label lblKeyName;
        private TextBox txtSubKey;
        private Label lblSubKey;
        private Label lblMainKey;
        private ToolTip toolTip1;
        private Label lblKeyValueBytes;
        private HelpProvider helpProvider1;

        /// <summary>
        /// Holds the value in a text view (TextUniCode) and a binary or hex view (TextBinary,
        /// TextHex). Which view btnOK_Click reads depends on the selected type.
        /// </summary>
        private Controls.HexTextbox hexTextbox1;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// InitializeComponent must run first, because MyInitializeComponent writes to the controls
        /// it creates. A failure in that second step surfaces as an EditorException.
        /// </summary>
        public FormEditRegistry()
        {
            InitializeComponent();
            MyInitializeComponent();
        }

        /// <summary>
        /// The components container owns toolTip1. Any exception raised during disposal is caught
        /// and ignored here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    if (components != null) components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch { }
        }


        /// <summary>
        /// Lays out the controls and wires their events. The "button1" and "label1" texts are
        /// placeholders that SetCultureInfo overwrites. The text boxes are capped at 255 characters
        /// for the name and 130 for the subkey.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEditRegistry));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.lblDescription = new System.Windows.Forms.Label();
            this.lblKeyValueBytes = new System.Windows.Forms.Label();
            this.cboMainKey = new System.Windows.Forms.ComboBox();
            this.lblKeyValue = new System.Windows.Forms.Label();
            this.lblType = new System.Windows.Forms.Label();
            this.cboType = new System.Windows.Forms.ComboBox();
            this.txtKeyName = new System.Windows.Forms.TextBox();
            this.lblKeyName = new System.Windows.Forms.Label();
            this.txtSubKey = new System.Windows.Forms.TextBox();
            this.lblSubKey = new System.Windows.Forms.Label();
            this.lblMainKey = new System.Windows.Forms.Label();
            this.hexTextbox1 = new Evrefen.Controls.HexTextbox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCancel.Location = new System.Drawing.Point(334, 203);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 13;
            this.btnCancel.Text = "button1";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.BackColor = System.Drawing.SystemColors.Control;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnOK.Location = new System.Drawing.Point(244, 203);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 11;
            this.btnOK.Text = "button2";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // lblDescription
            // 
            this.lblDescription.Location = new System.Drawing.Point(27, 9);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(382, 10);
            this.lblDescription.TabIndex = 21;
            this.lblDescription.Text = "label1";
            this.lblDescription.Visible = false;
            // 
            // lblKeyValueBytes
            // 
            this.lblKeyValueBytes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblKeyValueBytes.Location = new System.Drawing.Point(238, 133);
            this.lblKeyValueBytes.Name = "lblKeyValueBytes";
            this.lblKeyValueBytes.Size = new System.Drawing.Size(152, 16);
            this.lblKeyValueBytes.TabIndex = 36;
            this.lblKeyValueBytes.Text = "label1";
            this.lblKeyValueBytes.Visible = false;
            // 
            // cboMainKey
            // 
            this.cboMainKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboMainKey.Location = new System.Drawing.Point(24, 27);
            this.cboMainKey.Name = "cboMainKey";
            this.cboMainKey.Size = new System.Drawing.Size(157, 21);
            this.cboMainKey.TabIndex = 1;
            this.cboMainKey.SelectedIndexChanged += new System.EventHandler(this.cboMainKey_SelectedIndexChanged);
            // 
            // lblKeyValue
            // 
            this.lblKeyValue.Location = new System.Drawing.Point(24, 133);
            this.lblKeyValue.Name = "lblKeyValue";
            this.lblKeyValue.Size = new System.Drawing.Size(208, 16);
            this.lblKeyValue.TabIndex = 31;
            this.lblKeyValue.Text = "label1";
            // 
            // lblType
            // 
            this.lblType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblType.Location = new System.Drawing.Point(241, 91);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(149, 16);
            this.lblType.TabIndex = 30;
            this.lblType.Text = "label1";
            // 
            // cboType
            // 
            this.cboType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cboType.Location = new System.Drawing.Point(241, 107);
            this.cboType.Name = "cboType";
            this.cboType.Size = new System.Drawing.Size(168, 21);
            this.cboType.TabIndex = 7;
            this.cboType.SelectedIndexChanged += new System.EventHandler(this.cboType_SelectedIndexChanged);
            this.cboType.TextChanged += new System.EventHandler(this.cboType_TextChanged);
            // 
            // txtKeyName
            // 
            this.txtKeyName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtKeyName.Location = new System.Drawing.Point(24, 107);
            this.txtKeyName.MaxLength = 255;
            this.txtKeyName.Name = "txtKeyName";
            this.txtKeyName.Size = new System.Drawing.Size(213, 20);
            this.txtKeyName.TabIndex = 5;
            this.txtKeyName.MouseLeave += new System.EventHandler(MouserLeave);
            this.txtKeyName.MouseHover += new System.EventHandler(MouserHover);
            // 
            // lblKeyName
            // 
            this.lblKeyName.Location = new System.Drawing.Point(24, 91);
            this.lblKeyName.Name = "lblKeyName";
            this.lblKeyName.Size = new System.Drawing.Size(192, 16);
            this.lblKeyName.TabIndex = 27;
            this.lblKeyName.Text = "label1";
            // 
            // txtSubKey
            // 
            this.txtSubKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpProvider1.SetHelpKeyword(this.txtSubKey, "");
            this.helpProvider1.SetHelpString(this.txtSubKey, "");
            this.txtSubKey.Location = new System.Drawing.Point(24, 67);
            this.txtSubKey.MaxLength = 130;
            this.txtSubKey.Name = "txtSubKey";
            this.helpProvider1.SetShowHelp(this.txtSubKey, false);
            this.txtSubKey.Size = new System.Drawing.Size(385, 20);
            this.txtSubKey.TabIndex = 3;
            this.txtSubKey.MouseLeave += new System.EventHandler(MouserLeave);
            this.txtSubKey.MouseHover += new System.EventHandler(MouserHover);
            // 
            // lblSubKey
            // 
            this.lblSubKey.Location = new System.Drawing.Point(24, 51);
            this.lblSubKey.Name = "lblSubKey";
            this.lblSubKey.Size = new System.Drawing.Size(385, 16);
            this.lblSubKey.TabIndex = 25;
            this.lblSubKey.Text = "label1";
            // 
            // lblMainKey
            // 
            this.lblMainKey.Location = new System.Drawing.Point(24, 11);
            this.lblMainKey.Name = "lblMainKey";
            this.lblMainKey.Size = new System.Drawing.Size(128, 16);
            this.lblMainKey.TabIndex = 24;
            this.lblMainKey.Text = "label1";
            // 
            // hexTextbox1
            // 
            this.hexTextbox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.hexTextbox1.BackColor = System.Drawing.SystemColors.Control;
            this.hexTextbox1.BackColorHex = System.Drawing.Color.WhiteSmoke;
            this.hexTextbox1.BackColorSplitter = System.Drawing.SystemColors.Control;
            this.hexTextbox1.BackColorUnicode = System.Drawing.Color.White;
            this.hexTextbox1.FontHex = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.hexTextbox1.FontUnicode = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.hexTextbox1.ForeColorHex = System.Drawing.SystemColors.WindowText;
            this.hexTextbox1.ForeColorUnicode = System.Drawing.SystemColors.WindowText;
            this.hexTextbox1.Location = new System.Drawing.Point(24, 150);
            this.hexTextbox1.Name = "hexTextbox1";
            this.hexTextbox1.Size = new System.Drawing.Size(385, 46);
            this.hexTextbox1.TabIndex = 9;
            this.hexTextbox1.WidthHex = 135;
            // 
            // helpProvider1
            // 
            this.helpProvider1.HelpNamespace = "";
            // 
            // FormEditRegistry
            // 
            this.AcceptButton = this.btnOK;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(430, 238);
            this.Controls.Add(this.hexTextbox1);
            this.Controls.Add(this.txtKeyName);
            this.Controls.Add(this.txtSubKey);
            this.Controls.Add(this.lblKeyName);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.lblKeyValue);
            this.Controls.Add(this.lblKeyValueBytes);
            this.Controls.Add(this.lblMainKey);
            this.Controls.Add(this.lblType);
            this.Controls.Add(this.lblSubKey);
            this.Controls.Add(this.cboMainKey);
            this.Controls.Add(this.cboType);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormEditRegistry";
            this.ShowInTaskbar = false;
            this.Text = "FormEditRegistry";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// The steps run in order: localised texts first, then the two combos. Any failure is
        /// rethrown as an EditorException carrying the failing exception's message and its inner
        /// exception.
        /// </summary>
        private void MyInitializeComponent()
        {
            try
            {
                SetCultureInfo();
                SetComboMainKey();
                SetComboType();
            }
            catch (Exception ex)
            {
                throw new EditorException(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Copies resource strings into the title, labels, buttons, tooltips and F1 help strings.
        /// The type combo shares one string for both its tooltip and its help.
        /// </summary>
        private void SetCultureInfo()
        {
            this.Text = strings.T10090;
            lblMainKey.Text = strings.T10092;
            lblSubKey.Text = strings.T10093;
            lblKeyName.Text = strings.T10030;
            lblType.Text = strings.T10031;
            lblKeyValue.Text = strings.T10032;
            lblKeyValueBytes.Text = strings.T10094;
            btnOK.Text = strings.T10095;
            btnCancel.Text = strings.T10096;

            // These tooltips are muted over the text boxes by MouserHover and turned back on by
            // MouserLeave.
            toolTip1.SetToolTip(cboMainKey, strings.T10097);
            toolTip1.SetToolTip(cboType, strings.T10098);
            toolTip1.SetToolTip(txtKeyName, strings.T10099);
            toolTip1.SetToolTip(txtSubKey, strings.T10100);
            toolTip1.SetToolTip(hexTextbox1, strings.T10101);

            helpProvider1.SetHelpString(cboMainKey, strings.T10102);
            helpProvider1.SetHelpString(cboType, strings.T10098);
            helpProvider1.SetHelpString(txtKeyName, strings.T10099);
            helpProvider1.SetHelpString(txtSubKey, strings.T10100);
            helpProvider1.SetHelpString(hexTextbox1, strings.T10103);
        }
        //
        // click Cancel Button
        //
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // A null result makes ShowDialog return null. The button's DialogResult of Cancel
            // would also close the dialog, and so would the Esc key through CancelButton.
            _regKeyEx = null;
            Close();
        }
        //
        // click OK Button
        //
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Builds a new RegKeyEx from the controls. The root text is mapped to a static
            // RegistryKey, and the value is read from the hex box in the form that the chosen type
            // needs. A failed check shows a warning and returns without Close, so the user can
            // correct it.
            try
            {
                // save result
                _regKeyEx = new RegKeyEx();

                // Root names are compared case-insensitively against the RegistryKey.Name values
                // that filled the combo. Typed text that matches none of them stays in the dialog
                // with a warning.
                if (cboMainKey.Text.Equals(Microsoft.Win32.Registry.ClassesRoot.Name, StringComparison.InvariantCultureIgnoreCase))
                {
                    _regKeyEx.MainKey = Microsoft.Win32.Registry.ClassesRoot;
                }
                else if (cboMainKey.Text.Equals(Microsoft.Win32.Registry.CurrentUser.Name, StringComparison.InvariantCultureIgnoreCase))
                {
                    _regKeyEx.MainKey = Microsoft.Win32.Registry.CurrentUser;
                }
                else if (cboMainKey.Text.Equals(Microsoft.Win32.Registry.LocalMachine.Name, StringComparison.InvariantCultureIgnoreCase))
                {
                    _regKeyEx.MainKey = Microsoft.Win32.Registry.LocalMachine;
                }
                else if (cboMainKey.Text.Equals(Microsoft.Win32.Registry.CurrentConfig.Name, StringComparison.InvariantCultureIgnoreCase))
                {
                    _regKeyEx.MainKey = Microsoft.Win32.Registry.CurrentConfig;
                }
                else if (cboMainKey.Text.Equals(Microsoft.Win32.Registry.Users.Name, StringComparison.InvariantCultureIgnoreCase))
                {
                    _regKeyEx.MainKey = Microsoft.Win32.Registry.Users;
                }
                else
                {
                    MessageBox.Show(strings.T10105, // warning:  error of Mainkey
                                    strings.T10104, // warning: error message 
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                                    
                    // Returning without Close keeps the dialog open so the user can correct the
                    // main key.
                    _regKeyEx = null;
                    return;
                }

                // The subkey is taken exactly as typed. If the type text matches none of the four
                // labels, KeyType and KeyValue are left unset and the dialog still closes.
                _regKeyEx.SubKey = txtSubKey.Text;
                // An empty name addresses the key's default value. A null name is normalised to
                // empty.
                _regKeyEx.KeyName = string.IsNullOrEmpty(txtKeyName.Text) ? string.Empty : txtKeyName.Text;

                // check valid key value
                if (cboType.Text.Equals(strings.T10021, StringComparison.InvariantCultureIgnoreCase))
                {
                    // String values are read from the text view, not the binary view.
                    _regKeyEx.KeyType = typeof(string);
                    _regKeyEx.KeyValue = hexTextbox1.TextUniCode;
                }
                else if (cboType.Text.Equals(strings.T10015, StringComparison.InvariantCultureIgnoreCase))
                {
                    // Binary values are taken from the hex box's byte form, not from the text.
                    _regKeyEx.KeyType = typeof(byte[]);
                    _regKeyEx.KeyValue = hexTextbox1.TextBinary;
                }
                else if (cboType.Text.Equals(strings.T10017, StringComparison.InvariantCultureIgnoreCase))
                {
                    _regKeyEx.KeyType = typeof(string[]);
                    // Each line becomes one element. Carriage returns are dropped, so "a\r\nb" is
                    // stored as "a" and "b".
                    _regKeyEx.KeyValue = hexTextbox1.TextUniCode.Replace("\r", "").Split('\n');
                }
                else if (cboType.Text.Equals(strings.T10019, StringComparison.InvariantCultureIgnoreCase))
                {
                    // The value is assigned only after parsing succeeds. For example, "42" stores
                    // 42u, while "-1" or "4294967296" goes to the catch.
                    _regKeyEx.KeyType = typeof(uint);

                    uint uValue;
                    try
                    {
                        // Convert.ToUInt32 throws on negative, non-numeric or too large text, and
                        // also on an empty string. All of these reach the catch below.
                        uValue = Convert.ToUInt32(hexTextbox1.TextUniCode);
                        if (uValue > UInt32.MaxValue || uValue < 0)
                        {
                            MessageBox.Show(strings.T10106, // warning:  error of valid number of DWORD or QWORD
                                            strings.T10104, // warning: error message 
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Warning);
                                            
                            return;
                        }
                    }
                    catch
                    {
                        // Clearing the result means that if the dialog is closed some other way,
                        // ShowDialog returns null instead of a half-built entry.
                        _regKeyEx = null;
                        MessageBox.Show(strings.T10106, // warning:  error of valid number of DWORD or QWORD
                                        strings.T10104, // warning: error message 
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Warning);
                                        
                        return;
                    }
                    _regKeyEx.KeyValue = uValue;
                }
                // Close is reached only after every check passed, so a non-null _regKeyEx means
                // the main key was resolved.
                Close();
            }
            catch (Exception ex)
            {
                // Only the message and the original inner exception are carried over. The failing
                // exception's own stack trace is not kept.
                throw new EditorException(ex.Message, ex.InnerException);
            }

        }
        //
        // Mouser Hover
        //
        private void MouserHover(object sender, EventArgs e)
        {
            // The tooltip is switched off while the mouse is over a text box and switched back on
            // when it leaves.
            if (sender is TextBox) toolTip1.Active = false;
        }

        //
        // Mouser Leave
        //
        private void MouserLeave(object sender, EventArgs e)
        {
            // This restores the tooltips that MouserHover switched off when the pointer entered a
            // text box.
            if (sender is TextBox) toolTip1.Active = true;
        }


        /// <summary>
        /// Normalises typed text to one of the type items. Text that contains an item's label is
        /// replaced by that label; for example, any text containing the string label becomes
        /// exactly that label. Assigning Text raises this handler again, and on that pass the text
        /// matches at once and nothing further changes.
        /// </summary>
        private void cboType_TextChanged(object sender, EventArgs e)
        {
            bool ok = false;

            // Empty text, for example while the user clears the box, is left alone without a
            // warning.
            if (string.IsNullOrEmpty(cboType.Text)) return;

            foreach (Object c in cboType.Items)
            {
                // The multi-string label is accepted as typed before the substring test below.
                // Otherwise it would be replaced by the first item whose text it contains.
                if (cboType.Text.Equals(strings.T10017, StringComparison.InvariantCultureIgnoreCase))
                {
                    ok = true;
                    break;
                }
                else if (cboType.Text.IndexOf(c.ToString(), StringComparison.InvariantCultureIgnoreCase) != -1)
                {
                    // The first item in list order whose label is contained in the text wins. That
                    // is why the binary label, at index 0, is checked before the string label.
                    cboType.Text = c.ToString();
                    ok = true;
                    break;
                }
            }
            if (!ok)
            {
                MessageBox.Show(strings.T10107, // warning:  invalid value of Type
                                strings.T10104, // warning: error message 
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                                
                // Unrecognised text falls back to the string type. Setting Text re-enters this
                // handler, and that item then matches.
                cboType.Text = cboType.Items[1].ToString(); // String
            }
        }
        /// <summary>
        /// Runs when a different item becomes selected. It adjusts the hex pane first and then the
        /// form height, and resyncs the binary view last.
        /// </summary>
        private void cboType_SelectedIndexChanged(object sender, EventArgs e)
        {
            hexTextbox1_Resize();

            if (cboType.Text.Equals(strings.T10015, StringComparison.InvariantCultureIgnoreCase))
            {   // binary

                // Binary and multi-string values need the taller layout. The form is only
                // enlarged, never shrunk, for these two types.
                if (this.Height < 358) this.Height = 358;
            }
            else if (cboType.Text.Equals(strings.T10017, StringComparison.InvariantCultureIgnoreCase))
            {   //multi strings
                // A form the user has already made taller than 358 keeps its height. Any type
                // other than binary or multi-string resets the height to 244.
                if (this.Height < 358) this.Height = 358;
            }
            else this.Height = 244;

            // The binary pane is rebuilt from the text after a type change, so both views show the
            // same value.
            hexTextbox1.TextBinary = hexTextbox1.ConvertString2ByteArray(hexTextbox1.TextUniCode);

        }
        /// <summary>
        /// Uses the same containment match as cboType_TextChanged, but only when the selection
        /// changes. Root text typed by hand is checked again by btnOK_Click.
        /// </summary>
        private void cboMainKey_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool ok = false;

            if (string.IsNullOrEmpty(cboMainKey.Text)) return;

            foreach (Object c in cboMainKey.Items)
            {
                // A pasted full path such as "HKEY_CURRENT_USER\Software" contains the root name
                // and is trimmed to "HKEY_CURRENT_USER".
                if (cboMainKey.Text.IndexOf(c.ToString(), StringComparison.InvariantCultureIgnoreCase) != -1)
                {
                    cboMainKey.Text = c.ToString();
                    ok = true;
                    break;
                }
            }
            if (!ok)
            {
                MessageBox.Show(strings.T10105, // warning:  invalid value of Mainkey
                                strings.T10104, // warning: error message 
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                // Text that contains no root name falls back to CurrentUser, at index 1.
                cboMainKey.Text = cboMainKey.Items[1].ToString();
            }
        }

        /// <summary>
        /// SuspendLayout and ResumeLayout bracket the width and label changes, so the hex box is
        /// laid out once for both.
        /// </summary>
        private void hexTextbox1_Resize()
        {
            hexTextbox1.SuspendLayout();

            if (cboType.Text.Equals(strings.T10015, StringComparison.InvariantCultureIgnoreCase))
            {   // HEX
                // Binary shows a wide hex pane plus the byte-count label. Other types shrink the
                // hex pane to almost nothing.
                hexTextbox1.WidthHex = 155;
                lblKeyValueBytes.Visible = true;
            }
            else if (cboType.Text.Equals(strings.T10017, StringComparison.InvariantCultureIgnoreCase))
            {   // multi string
                // Multi-string and every other non-binary type share the same narrow hex pane with
                // the byte-count label hidden.
                hexTextbox1.WidthHex = 3;
                lblKeyValueBytes.Visible = false;
            }
            else
            {   // other
                hexTextbox1.WidthHex = 3;
                lblKeyValueBytes.Visible = false;
            }
            hexTextbox1.ResumeLayout();
        }

        private void SetComboMainKey()
        {
            // The order matters here too. Index 1 (CurrentUser) is the fallback main key used in
            // ShowDialog and cboMainKey_SelectedIndexChanged.
            string[] strKeys = new string[]
                { 
                    Microsoft.Win32.Registry.ClassesRoot.Name, 
                    Microsoft.Win32.Registry.CurrentUser.Name, 
                    Microsoft.Win32.Registry.LocalMachine.Name, 
                    Microsoft.Win32.Registry.CurrentConfig.Name, 
                    Microsoft.Win32.Registry.Users.Name 
                };
            // The item strings are the RegistryKey.Name values, which is what btnOK_Click compares
            // against.
            cboMainKey.Items.AddRange(strKeys);
            cboMainKey.Text = strKeys[1];
        }
        private void SetComboType()
        {
            // The order here is the contract behind the index lookups in ShowDialog and
            // cboType_TextChanged: 0 binary, 1 string, 2 multi-string, 3 number. Reordering this
            // array changes which type those indexes pick.
            string[] type = new string[] 
                { 
                    strings.T10015, 
                    strings.T10021, 
                    strings.T10017, 
                    strings.T10019 
                };
            cboType.Items.AddRange(type);
            // String is the type shown after construction. ShowDialog without an entry switches it
            // to binary.
            cboType.Text = type[1];
        }


        /// <summary>
        /// The new Form created here only serves as the owner and is never shown itself.
        /// </summary>
        public RegKeyEx ShowDialog()
        {
            // A fresh Form serves as owner when none is given.
            return ShowDialog(new Form());
        }
        /// <summary>
        /// A null entry takes the reset branch in the overload below.
        /// </summary>
        public RegKeyEx ShowDialog(IWin32Window owner)
        {
            return ShowDialog(owner, null);
        }
        /// <summary>
        /// Fills every control from regKeyEx, or from defaults when it is null, then shows the form
        /// modally. The type is set before the value text is written.
        /// </summary>
        public RegKeyEx ShowDialog(IWin32Window owner, RegKeyEx regKeyEx)
        {
            // With no entry passed in, the fields reset to CurrentUser, binary type and empty
            // text.
            if (regKeyEx == null)
            {
                cboMainKey.Text = cboMainKey.Items[1].ToString();
                cboType.Text = cboType.Items[0].ToString();
                txtKeyName.Text = null;
                txtSubKey.Text = null;
                hexTextbox1.TextUniCode = null;
                hexTextbox1.TextHex = null;
            }
            else
            {
                // A root name such as HKEY_LOCAL_MACHINE matches a combo item. A null MainKey
                // falls back to CurrentUser.
                cboMainKey.Text = (regKeyEx.MainKey != null) ? regKeyEx.MainKey.Name : cboMainKey.Items[1].ToString();
                txtSubKey.Text = regKeyEx.SubKey;
                txtKeyName.Text = regKeyEx.KeyName;
                // The text view is cleared first, then refilled below from KeyValue once the type
                // has been chosen.
                hexTextbox1.TextUniCode = null;

                // Signed and unsigned integers both map to the number item.
                if (regKeyEx.KeyType == typeof(int))
                {
                    cboType.Text = cboType.Items[3].ToString();
                }
                else if (regKeyEx.KeyType == typeof(uint))
                {
                    cboType.Text = cboType.Items[3].ToString();
                }
                else if (regKeyEx.KeyType == typeof(string))
                {
                    cboType.Text = cboType.Items[1].ToString();
                }
                else if (regKeyEx.KeyType == typeof(string[]))
                {
                    cboType.Text = cboType.Items[2].ToString();
                }
                else if (regKeyEx.KeyType == typeof(byte))
                {
                    // The single byte, byte array and Array types all select the binary item. Any
                    // KeyType not listed, including null, selects string.
                    cboType.Text = cboType.Items[0].ToString();
                }
                else if (regKeyEx.KeyType == typeof(byte[]))
                {
                    cboType.Text = cboType.Items[0].ToString();
                }
                else if (regKeyEx.KeyType == typeof(Array))
                {
                    cboType.Text = cboType.Items[0].ToString();
                }
                else
                {
                    cboType.Text = cboType.Items[1].ToString();
                }

                // A null value leaves the text view empty whatever the type.
                if (regKeyEx.KeyValue == null)
                {
                    hexTextbox1.TextUniCode = null;
                }
                else if (regKeyEx.KeyValue.GetType() == typeof(byte[]))
                {
                    // Bytes are turned into text for the text view. The binary view is refreshed
                    // from that text when the type changes.
                    hexTextbox1.TextUniCode = RegistryFunctions.ConvertByteArray2Text((byte[])regKeyEx.KeyValue);
                }
                else if (regKeyEx.KeyValue.GetType() == typeof(string[]))
                {
                    // The elements are joined into one text, one element per line.
                    hexTextbox1.TextUniCode = string.Join(Environment.NewLine, (string[])regKeyEx.KeyValue);
                }
                else
                {
                    // Numbers and strings are shown through ToString.
                    hexTextbox1.TextUniCode = regKeyEx.KeyValue.ToString();
                }
            }
            // Cleared before showing so that a result from an earlier showing of this same form is
            // never returned. base.ShowDialog returns only once Close has run.
            _regKeyEx = null;
            base.ShowDialog(owner);
            // Callers read the entry from this field, not from the DialogResult. The OK button
            // sets no DialogResult, and Cancel clears the field to null.
            return _regKeyEx;
        }
    }
}
