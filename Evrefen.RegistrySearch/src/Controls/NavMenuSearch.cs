/*
 * Provides a user control where the user enters a registry search term, picks a search area and
 * sets options, then starts or cancels a search. The start button acts as a toggle whose current
 * text decides the branch: the start label validates the input, saves it to settings, fills one
 * reused SearchParams and raises SearchStart, while any other label raises SearchAbout.
 * SearchFinish, called from outside, puts the button back into its idle state. On load the control
 * sets localized texts and restores the last saved input. The button's ImageIndex doubles as a
 * state flag, 0 meaning idle, and gates status-text updates.
 */
namespace Evrefen.RegistrySearch.Controls
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Microsoft.Win32;
	using Evrefen.Common;
	using Evrefen.Common.RegistryLib;
	using Evrefen.Common.Logging;
	using Evrefen.Common.Settings;

	internal class NavMenuSearch : UserControl
	{
		/// <summary>
		/// Carries the shared SearchParams instance, so every raise passes the same object with its
		/// fields overwritten.
		/// </summary>
		internal event SearchHandler SearchStart;
		internal event EventHandler SearchAbout;
		/// <summary>
		/// Receives the hovered control's tooltip on hover and an empty string on leave, only while
		/// the button shows image 0.
		/// </summary>
		internal event StringReturnEventHandler StatusText;

		#region Objekte

		private Evrefen.Common.Logging.Log _logger;

		private SearchParams _searchparams;
		/// <summary>
		/// Settings section under which ChangeButtonText saves, and NavMenuSearch_Load restores,
		/// the search word and check box states.
		/// </summary>
		const string XMLSECTION = "Search";
		#endregion

		#region Controls

		private System.Windows.Forms.TextBox txtSearchText;
		private System.Windows.Forms.Label lblSearchText;
		private System.Windows.Forms.CheckBox ckbOnlyKeys;
		private Evrefen.Controls.XPButton btnSearchStart;
		private System.Windows.Forms.ToolTip toolTip1;
		private SteepValley.Windows.Forms.XPBalloonTip xpBalloonTip1;
		private TD.Eyefinder.HeaderControl headerSearchDetails;
		private System.Windows.Forms.ImageList _smallImages;
		private System.Windows.Forms.ListBox lstMainKeys;
		private System.Windows.Forms.Label lblSearchArea;
		private System.Windows.Forms.CheckBox ckbSelectAllMainKeys;
		/// <summary>
		/// Serves as the anchor for balloon tips that point at the area list.
		/// </summary>
		private System.Windows.Forms.TextBox txtLstSearchAreaDummy;
		private System.Windows.Forms.CheckBox ckbCaseSensitiv;
		private System.Windows.Forms.CheckBox ckbPhrase;
		private SteepValley.Windows.Forms.XPFocusProvider xpFocusProvider1;
		private System.ComponentModel.IContainer components;

		#endregion


		#region Eigenschaften

		private string SearchString
		{
			get { return this.txtSearchText.Text; }
			set { this.txtSearchText.Text = value; }
		}

		private bool OnlyInKeys
		{
			get { return this.ckbOnlyKeys.Checked; }
			set { this.ckbOnlyKeys.Checked = value; }
		}

		private bool AllMainKeys
		{
			get { return this.ckbSelectAllMainKeys.Checked; }
			set { this.ckbSelectAllMainKeys.Checked = value; }
		}

		private bool Phrase
		{
			get { return this.ckbPhrase.Checked; }
			set { this.ckbPhrase.Checked = value; }
		}

		private bool CaseSensitiv
		{
			get { return this.ckbCaseSensitiv.Checked; }
			set { this.ckbCaseSensitiv.Checked = value; }
		}

		/// <summary>
		/// Created on first access and kept for the control's lifetime, so values from an earlier
		/// search remain unless ChangeButtonText overwrites them.
		/// </summary>
		private SearchParams oSearchParams
		{
			get
			{
				if (_searchparams == null)
				{
					_searchparams = new SearchParams();
				}
				return _searchparams;
			}
		}

		#endregion

		#region Konstruktoren

		internal NavMenuSearch()
		{
			this._logger = LogManager.GetLogger(typeof(NavMenuSearch));
			InitializeComponent();
		}

		#endregion

		/// <summary>
		/// The logger reference is dropped only after base disposal has run.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);

			_logger = null;
		}

		#region Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(NavMenuSearch));
			this.txtSearchText = new System.Windows.Forms.TextBox();
			this.lblSearchText = new System.Windows.Forms.Label();
			this.ckbOnlyKeys = new System.Windows.Forms.CheckBox();
			this.headerSearchDetails = new TD.Eyefinder.HeaderControl();
			this.ckbPhrase = new System.Windows.Forms.CheckBox();
			this.ckbCaseSensitiv = new System.Windows.Forms.CheckBox();
			this.ckbSelectAllMainKeys = new System.Windows.Forms.CheckBox();
			this.lblSearchArea = new System.Windows.Forms.Label();
			this.lstMainKeys = new System.Windows.Forms.ListBox();
			this.btnSearchStart = new Evrefen.Controls.XPButton();
			this._smallImages = new System.Windows.Forms.ImageList(this.components);
			this.txtLstSearchAreaDummy = new System.Windows.Forms.TextBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.xpBalloonTip1 = new SteepValley.Windows.Forms.XPBalloonTip(this.components);
			this.xpFocusProvider1 = new SteepValley.Windows.Forms.XPFocusProvider(this.components);
			this.headerSearchDetails.SuspendLayout();
			this.SuspendLayout();
			// 
			// txtSearchText
			// 
			this.txtSearchText.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
			this.txtSearchText.Location = new System.Drawing.Point(0, 40);
			this.xpFocusProvider1.SetMargin(this.txtSearchText, 0);
			this.txtSearchText.Name = "txtSearchText";
			this.xpFocusProvider1.SetShowFocus(this.txtSearchText, true);
			this.txtSearchText.Size = new System.Drawing.Size(176, 20);
			this.txtSearchText.TabIndex = 0;
			this.txtSearchText.Text = "";
			this.txtSearchText.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSearchText_KeyPress);
			this.txtSearchText.MouseHover += new System.EventHandler(this.MouserHover);
			this.txtSearchText.MouseLeave += new System.EventHandler(this.MouserLeave);
			// 
			// lblSearchText
			// 
			this.lblSearchText.Location = new System.Drawing.Point(0, 24);
			this.lblSearchText.Name = "lblSearchText";
			this.lblSearchText.Size = new System.Drawing.Size(176, 16);
			this.lblSearchText.TabIndex = 1;
			this.lblSearchText.Text = "begriff";
			// 
			// ckbOnlyKeys
			// 
			this.ckbOnlyKeys.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ckbOnlyKeys.Location = new System.Drawing.Point(0, 172);
			this.xpFocusProvider1.SetMargin(this.ckbOnlyKeys, 0);
			this.ckbOnlyKeys.Name = "ckbOnlyKeys";
			this.xpFocusProvider1.SetShowFocus(this.ckbOnlyKeys, true);
			this.ckbOnlyKeys.Size = new System.Drawing.Size(176, 16);
			this.ckbOnlyKeys.TabIndex = 6;
			this.ckbOnlyKeys.Text = "checkBox1";
			this.ckbOnlyKeys.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSearchText_KeyPress);
			this.ckbOnlyKeys.MouseHover += new System.EventHandler(this.MouserHover);
			this.ckbOnlyKeys.MouseLeave += new System.EventHandler(this.MouserLeave);
			// 
			// headerSearchDetails
			// 
			this.headerSearchDetails.Controls.AddRange(new System.Windows.Forms.Control[] {
																							  this.ckbPhrase,
																							  this.ckbCaseSensitiv,
																							  this.ckbSelectAllMainKeys,
																							  this.lblSearchArea,
																							  this.lstMainKeys,
																							  this.btnSearchStart,
																							  this.ckbOnlyKeys,
																							  this.lblSearchText,
																							  this.txtSearchText,
																							  this.txtLstSearchAreaDummy});
			this.headerSearchDetails.HeaderFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.headerSearchDetails.HeaderStyle = TD.Eyefinder.HeaderStyle.Mac;
			this.headerSearchDetails.Location = new System.Drawing.Point(8, 8);
			this.headerSearchDetails.Name = "headerSearchDetails";
			this.headerSearchDetails.Size = new System.Drawing.Size(176, 248);
			this.headerSearchDetails.TabIndex = 3;
			this.headerSearchDetails.Text = "headerControl1";
			// 
			// ckbPhrase
			// 
			this.ckbPhrase.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ckbPhrase.Location = new System.Drawing.Point(0, 150);
			this.xpFocusProvider1.SetMargin(this.ckbPhrase, 0);
			this.ckbPhrase.Name = "ckbPhrase";
			this.xpFocusProvider1.SetShowFocus(this.ckbPhrase, true);
			this.ckbPhrase.Size = new System.Drawing.Size(176, 16);
			this.ckbPhrase.TabIndex = 5;
			this.ckbPhrase.Text = "checkBox1";
			this.ckbPhrase.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSearchText_KeyPress);
			this.ckbPhrase.MouseHover += new System.EventHandler(this.MouserHover);
			this.ckbPhrase.MouseLeave += new System.EventHandler(this.MouserLeave);
			// 
			// ckbCaseSensitiv
			// 
			this.ckbCaseSensitiv.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ckbCaseSensitiv.Location = new System.Drawing.Point(0, 194);
			this.xpFocusProvider1.SetMargin(this.ckbCaseSensitiv, 0);
			this.ckbCaseSensitiv.Name = "ckbCaseSensitiv";
			this.xpFocusProvider1.SetShowFocus(this.ckbCaseSensitiv, true);
			this.ckbCaseSensitiv.Size = new System.Drawing.Size(176, 16);
			this.ckbCaseSensitiv.TabIndex = 7;
			this.ckbCaseSensitiv.Text = "checkBox1";
			this.ckbCaseSensitiv.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSearchText_KeyPress);
			this.ckbCaseSensitiv.MouseHover += new System.EventHandler(this.MouserHover);
			this.ckbCaseSensitiv.MouseLeave += new System.EventHandler(this.MouserLeave);
			// 
			// ckbSelectAllMainKeys
			// 
			this.ckbSelectAllMainKeys.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ckbSelectAllMainKeys.Location = new System.Drawing.Point(0, 128);
			this.xpFocusProvider1.SetMargin(this.ckbSelectAllMainKeys, 0);
			this.ckbSelectAllMainKeys.Name = "ckbSelectAllMainKeys";
			this.xpFocusProvider1.SetShowFocus(this.ckbSelectAllMainKeys, true);
			this.ckbSelectAllMainKeys.Size = new System.Drawing.Size(176, 16);
			this.ckbSelectAllMainKeys.TabIndex = 4;
			this.ckbSelectAllMainKeys.Text = "checkBox1";
			this.ckbSelectAllMainKeys.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSearchText_KeyPress);
			this.ckbSelectAllMainKeys.MouseHover += new System.EventHandler(this.MouserHover);
			this.ckbSelectAllMainKeys.MouseLeave += new System.EventHandler(this.MouserLeave);
			this.ckbSelectAllMainKeys.CheckedChanged += new System.EventHandler(this.ckbSelectAllMainKeys_CheckedChanged);
			// 
			// lblSearchArea
			// 
			this.lblSearchArea.Location = new System.Drawing.Point(0, 64);
			this.lblSearchArea.Name = "lblSearchArea";
			this.lblSearchArea.Size = new System.Drawing.Size(176, 16);
			this.lblSearchArea.TabIndex = 5;
			this.lblSearchArea.Text = "label1";
			// 
			// lstMainKeys
			// 
			this.lstMainKeys.ColumnWidth = 500;
			this.lstMainKeys.Location = new System.Drawing.Point(0, 80);
			this.lstMainKeys.MultiColumn = true;
			this.lstMainKeys.Name = "lstMainKeys";
			this.lstMainKeys.Size = new System.Drawing.Size(176, 43);
			this.lstMainKeys.TabIndex = 3;
			this.lstMainKeys.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSearchText_KeyPress);
			this.lstMainKeys.MouseHover += new System.EventHandler(this.MouserHover);
			this.lstMainKeys.MouseLeave += new System.EventHandler(this.MouserLeave);
			// 
			// btnSearchStart
			// 
			this.btnSearchStart.AdjustImageLocation = new System.Drawing.Point(0, 0);
			this.btnSearchStart.BtnShape = Evrefen.Controls.emunType.BtnShape.Rectangle;
			this.btnSearchStart.BtnStyle = Evrefen.Controls.emunType.XPStyle.Standard;
			this.btnSearchStart.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnSearchStart.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnSearchStart.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnSearchStart.ImageIndex = 0;
			this.btnSearchStart.ImageList = this._smallImages;
			this.btnSearchStart.Location = new System.Drawing.Point(0, 224);
			this.xpFocusProvider1.SetMargin(this.btnSearchStart, 0);
			this.btnSearchStart.Name = "btnSearchStart";
			this.btnSearchStart.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.xpFocusProvider1.SetShowFocus(this.btnSearchStart, true);
			this.btnSearchStart.Size = new System.Drawing.Size(176, 24);
			this.btnSearchStart.TabIndex = 10;
			this.btnSearchStart.Text = "xpButton1";
			this.btnSearchStart.Click += new System.EventHandler(this.btnSearchStart_Click);
			this.btnSearchStart.MouseHover += new System.EventHandler(this.MouserHover);
			this.btnSearchStart.MouseLeave += new System.EventHandler(this.MouserLeave);
			// 
			// _smallImages
			// 
			this._smallImages.ImageSize = new System.Drawing.Size(16, 16);
			this._smallImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_smallImages.ImageStream")));
			this._smallImages.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// txtLstSearchAreaDummy
			// 
			this.txtLstSearchAreaDummy.Location = new System.Drawing.Point(8, 96);
			this.txtLstSearchAreaDummy.Name = "txtLstSearchAreaDummy";
			this.txtLstSearchAreaDummy.Size = new System.Drawing.Size(160, 20);
			this.txtLstSearchAreaDummy.TabIndex = 7;
			this.txtLstSearchAreaDummy.Text = "";
			this.txtLstSearchAreaDummy.MouseHover += new System.EventHandler(this.MouserHover);
			this.txtLstSearchAreaDummy.MouseLeave += new System.EventHandler(this.MouserLeave);
			// 
			// xpBalloonTip1
			// 
			this.xpBalloonTip1.Enabled = true;
			// 
			// NavMenuSearch
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.headerSearchDetails});
			this.Name = "NavMenuSearch";
			this.Size = new System.Drawing.Size(196, 268);
			this.Load += new System.EventHandler(this.NavMenuSearch_Load);
			this.MouseHover += new System.EventHandler(this.MouserHover);
			this.headerSearchDetails.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Methoden

		/// <summary>
		/// Does nothing when no handler is attached; the same guard applies to the two raisers
		/// below.
		/// </summary>
		protected void OnSearchStart(SearchParams searchParams)
		{
			if (this.SearchStart != null)
			{
				this.SearchStart(searchParams);
			}
		}

		protected void OnSearchAbout(EventArgs e)
		{
			if (this.SearchAbout != null)
			{
				this.SearchAbout(this, e);
			}
		}

		protected void OnStatusText(StringReturnEventArgs e)
		{
			if (StatusText != null)
			{
				StatusText(this, e);
			}
		}


		/// <summary>
		/// Setzt den Text für das Control aus der Sprachdatei
		/// </summary>
		private void SetCultureText()
		{
			// The list items are added as 10014, 10050, 10051, so index 0 maps to StartSubKey =
			// null in ChangeButtonText and indices 1 and 2 are the hive groups that
			// ckbSelectAllMainKeys_CheckedChanged selects by index.
			this.lblSearchText.Text = Language.GetString(10032);
			this.headerSearchDetails.Text = Language.GetString(10027);
			this.ckbOnlyKeys.Text = Language.GetString(10033);
			this.ckbSelectAllMainKeys.Text = Language.GetString(10036);
			this.ckbCaseSensitiv.Text = Language.GetString(10057);
			this.ckbPhrase.Text = Language.GetString(10074);
			this.btnSearchStart.Text = Language.GetString(10003);
			this.lblSearchArea.Text = Language.GetString(10031);
			this.lstMainKeys.Items.Add(Language.GetString(10014));
			this.lstMainKeys.Items.Add(Language.GetString(10050));
			this.lstMainKeys.Items.Add(Language.GetString(10051));

			this.toolTip1.SetToolTip(this.txtSearchText, Language.GetString(10039));
			this.toolTip1.SetToolTip(this.ckbOnlyKeys, Language.GetString(10037));
			this.toolTip1.SetToolTip(this.ckbSelectAllMainKeys, Language.GetString(10038));
			this.toolTip1.SetToolTip(this.btnSearchStart, Language.GetString(10024));
			this.toolTip1.SetToolTip(this.lstMainKeys, Language.GetString(10052));
			this.toolTip1.SetToolTip(this.ckbCaseSensitiv, Language.GetString(10058));
			this.toolTip1.SetToolTip(this.ckbPhrase, Language.GetString(10075));
		}

		/// <summary>
		/// Both the button click and the Enter key (through txtSearchText_KeyPress) end up in the
		/// same start-or-cancel toggle.
		/// </summary>
		private void btnSearchStart_Click(object sender, System.EventArgs e)
		{
			ChangeButtonText();
		}


		private void MouserHover(object sender, System.EventArgs e)
		{
			// The type checks use exact type equality, so only plain TextBox and ListBox senders
			// get a balloon, while the check boxes and the XPButton go straight to the status
			// text.
			if (sender.GetType() == typeof(Evrefen.Controls.XPButton))
			{
				this.btnSearchStart.Cursor = Cursors.Default;
			}
			// Shows the wait cursor while the button carries the running label (10004) and the
			// default cursor otherwise.
			if (this.btnSearchStart.Text.Equals(Language.GetString(10004)))
			{
				this.Cursor = Cursors.WaitCursor;
			}
			else
			{
				this.Cursor = Cursors.Default;
			}
			if (sender.GetType() == typeof(TextBox))
			{
				// Switches off the standard tooltip so its text appears only once, inside the
				// balloon.
				this.toolTip1.Active = false;
				this.xpBalloonTip1.Show(this.txtSearchText, Language.GetString(10032), this.toolTip1.GetToolTip(sender as Control), SteepValley.Windows.Forms.BalloonTipAPI.ToolTipIcon.Info, 10);
			}
			else if (sender.GetType() == typeof(ListBox))
			{
				this.toolTip1.Active = false;
				this.xpBalloonTip1.Show(this.txtLstSearchAreaDummy, Language.GetString(10031), this.toolTip1.GetToolTip(sender as Control), SteepValley.Windows.Forms.BalloonTipAPI.ToolTipIcon.Info, 10);
			}
			// Forwards status text only in the idle state (image 0); while a search runs (image 1)
			// the status text is left alone.
			if (btnSearchStart.ImageIndex == 0)
			{
				OnStatusText(new StringReturnEventArgs(this.toolTip1.GetToolTip(sender as Control)));
			}
		}

		private void MouserLeave(object sender, System.EventArgs e)
		{
			// Turns the tooltip back on after MouserHover disabled it for the balloon.
			this.toolTip1.Active = true;
			if (btnSearchStart.ImageIndex == 0)
			{
				OnStatusText(new StringReturnEventArgs(""));
			}
			if (sender.GetType() == typeof(TextBox))
			{
				this.xpBalloonTip1.Hide(sender as Control);
			}
			else if (sender.GetType() == typeof(ListBox))
			{
				this.xpBalloonTip1.Hide(this.txtLstSearchAreaDummy);
			}

		}

		/// <summary>
		/// Runs the same toggle as a button click for callers outside the control.
		/// </summary>
		internal void SearchActivate(object sender, System.EventArgs e)
		{
			ChangeButtonText();
		}

		internal void SearchFinish(object sender, System.EventArgs e)
		{
			// Restoring the start label (10003) makes the next ChangeButtonText call take the
			// start branch again.
			this.btnSearchStart.Text = Language.GetString(10003);
			this.btnSearchStart.ImageIndex = 0;
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// The state is read from the button text: if it equals the start label (10003) a search
		/// starts, and any other text cancels.
		/// </summary>
		private void ChangeButtonText()
		{
			if ((this.btnSearchStart).Text.Equals(Language.GetString(10003)))
			{
				this.Cursor = Cursors.WaitCursor;
				// An empty word or an empty area selection focuses the control at fault, shows an
				// error balloon and returns without raising SearchStart.
				if (txtSearchText.Text == null || txtSearchText.Text.Equals(string.Empty))
				{
					this.txtSearchText.Focus();
					this.xpBalloonTip1.Show(this.txtSearchText, Language.GetString(10053), Language.GetString(10054), SteepValley.Windows.Forms.BalloonTipAPI.ToolTipIcon.Error, 10);
					return;
				}
				if (this.lstMainKeys.SelectedItems.Count == 0)
				{
					lstMainKeys.Focus();
					this.xpBalloonTip1.Show(this.txtLstSearchAreaDummy, Language.GetString(10053), Language.GetString(10055), SteepValley.Windows.Forms.BalloonTipAPI.ToolTipIcon.Error, 10);
					return;
				}
				// Switches to the running state before the event is raised; Refresh repaints now
				// instead of waiting for the message loop.
				this.btnSearchStart.Text = Language.GetString(10004);
				this.btnSearchStart.ImageIndex = 1;
				this.btnSearchStart.Refresh();

				//speichern des abgesendeten Begriffes
				Settings.SetValue(XMLSECTION, "Word", this.txtSearchText.Text);
				// These keys match the ones NavMenuSearch_Load reads back.
				Settings.SetValue(XMLSECTION, "AllMainKeys", this.ckbSelectAllMainKeys.Checked);
				Settings.SetValue(XMLSECTION, "CaseSensitiv", this.ckbCaseSensitiv.Checked);
				Settings.SetValue(XMLSECTION, "OnlyKeys", this.ckbOnlyKeys.Checked);
				Settings.SetValue(XMLSECTION, "Phrase", this.ckbPhrase.Checked);

				oSearchParams.SearchWord = this.txtSearchText.Text;
				oSearchParams.OnlyKeys = this.ckbOnlyKeys.Checked;
				// The flag handed on matches the check box: checking case sensitivity
				// sets SearchParams.CaseSensitiv to true.
				oSearchParams.CaseSensitiv = this.ckbCaseSensitiv.Checked;
				oSearchParams.Phrase = this.ckbPhrase.Checked;
				// The array has five fixed slots: item 10050 fills 0–2 (CurrentUser,
				// CurrentConfig, Users) and item 10051 fills 3–4 (ClassesRoot, LocalMachine); a
				// group that isn't selected leaves its slots null. With both groups selected all
				// five slots are filled and StartSubKey is empty, while selecting only item 10014
				// leaves all five null and sets StartSubKey to null.
				RegistryKey[] keys = new RegistryKey[5];
				for (int i = 0; i < this.lstMainKeys.SelectedItems.Count; i++)
				{
					if (this.lstMainKeys.SelectedItems[i].ToString() == Language.GetString(10050))
					{
						keys[0] = Microsoft.Win32.Registry.CurrentUser;
						keys[1] = Microsoft.Win32.Registry.CurrentConfig;
						keys[2] = Microsoft.Win32.Registry.Users;
						oSearchParams.StartSubKey = string.Empty;
					}
					else if (this.lstMainKeys.SelectedItems[i].ToString() == Language.GetString(10051))
					{
						keys[3] = Microsoft.Win32.Registry.ClassesRoot;
						keys[4] = Microsoft.Win32.Registry.LocalMachine;
						oSearchParams.StartSubKey = string.Empty;
					}
					else if (this.lstMainKeys.SelectedItems[i].ToString() == Language.GetString(10014))
					{
						oSearchParams.StartSubKey = null;
					}
					// The same array is assigned on each pass, so after the loop MainKeys holds
					// every slot filled by the selected items.
					oSearchParams.MainKeys = keys;
				}
				OnSearchStart(oSearchParams);
			}
			else
			{
				// The cancel branch resets the button to idle and tells subscribers through
				// SearchAbout.
				this.Cursor = Cursors.Default;
				this.btnSearchStart.Text = Language.GetString(10003);
				this.btnSearchStart.ImageIndex = 0;
				OnSearchAbout(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Only the button is toggled; the input controls stay editable.
		/// </summary>
		internal void SetControlEnabled(bool Value)
		{
			this.btnSearchStart.Enabled = Value;
		}

		/// <summary>
		/// When checked, the list becomes multi-select, item 0 is deselected and every item from
		/// index 1 on is selected, for example indices 1 and 2 for both hive groups, and then the
		/// list is locked. When unchecked, it goes back to single selection with index 0 selected.
		/// </summary>
		private void ckbSelectAllMainKeys_CheckedChanged(object sender, System.EventArgs e)
		{
			//setzen der Selektion
			if (this.ckbSelectAllMainKeys.Checked == true)
			{
				this.lstMainKeys.SelectionMode = SelectionMode.MultiSimple;
				this.lstMainKeys.SetSelected(0, false);
				for (int i = 1; i < this.lstMainKeys.Items.Count; i++)
				{
					this.lstMainKeys.SetSelected(i, true);
				}
				this.lstMainKeys.Enabled = false;
			}
			else
			{
				this.lstMainKeys.SelectionMode = SelectionMode.One;
				for (int i = 0; i <= this.lstMainKeys.SelectedItems.Count; i++)
				{
					this.lstMainKeys.SetSelected(i, false);
				}
				// Reselecting index 0 keeps a selection in place, so the empty-area check in
				// ChangeButtonText does not fire after the box is unchecked.
				this.lstMainKeys.SelectedIndex = 0;
				this.lstMainKeys.Enabled = true;
			}
		}

		/// <summary>
		/// Return wird weitergegeben, als wenn der Button gedrückt worden wäre
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void txtSearchText_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Enter ('\r') on any control wired to this handler counts as a button click, and
			// other keys pass through.
			if (e.KeyChar.Equals('\r'))
			{
				btnSearchStart_Click(sender, EventArgs.Empty);
			}
		}

		private void NavMenuSearch_Load(object sender, System.EventArgs e)
		{
			// The thread culture is set first so that the Language lookups below and later ones
			// use the application culture.
			System.Threading.Thread.CurrentThread.CurrentCulture = Common.ApplicationCulture.GetAppCulture;
			this.BackColor = Color.White;
			// The list items must exist before SelectedIndex = 0 and before ckbSelectAllMainKeys
			// is restored, because restoring it as checked triggers its handler, which selects
			// items by index.
			SetCultureText();
			lstMainKeys.SelectedIndex = 0;

			// The casts expect the same types that ChangeButtonText saves under these keys.
			txtSearchText.Text = (string)Settings.GetValue(XMLSECTION, "Word", string.Empty);
			ckbSelectAllMainKeys.Checked = (bool)Settings.GetValue(XMLSECTION, "AllMainKeys", false);
			ckbCaseSensitiv.Checked = (bool)Settings.GetValue(XMLSECTION, "CaseSensitiv", false);
			ckbOnlyKeys.Checked = (bool)Settings.GetValue(XMLSECTION, "OnlyKeys", false);
			ckbPhrase.Checked = (bool)Settings.GetValue(XMLSECTION, "Phrase", false);
		}
		#endregion
	}
}
