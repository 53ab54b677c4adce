/*
 * Shows a connected device's mail accounts in a tree and their messages in a collapsible list,
 * with search, delete and export to Outlook, .eml files or the original message files. After Load,
 * a one-shot timer checks the device, fills the contact filter and builds the tree through
 * BindAccounts and AddAccounts. Selecting a node gathers every mailbox whose Url starts with the
 * node's mailbox Url, and FillListView pulls their messages from the device. The lazily fetched
 * Mailboxes array is the state they all share: tree building, selection, refresh and export read
 * it, while disconnect and refresh reset it to null so the next read fetches again. Long
 * operations bracket themselves with InAction(true), InAction(false) and the wait cursor inside
 * try/finally, so the controls come back even when the work fails.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Text;

using Evrefen.Common;
using Evrefen.Controls;
using Evrefen.Controls.Forms;
using Evrefen.Controls.Forms.Themes;
using Evrefen.IO;
using Evrefen.IPhoneExplorer.Forms;
using Evrefen.IPhoneExplorer.Properties;
using Evrefen.IPhoneExplorer.Resources;
using Evrefen.IPhoneLib;
using Evrefen.IPhoneLib.Data;

using Outlook = Microsoft.Office.Interop.Outlook;
using Trace = Evrefen.Common.Trace;
using Application = System.Windows.Forms.Application;

namespace Evrefen.IPhoneExplorer.Controls
{
	public partial class EmailControl : BaseUserControl
	{
		/// <summary>
		/// Backing field for the text detail view; code reaches it through
		/// TextMailMessageDetailControl, which replaces it when it is null or disposed.
		/// </summary>
		private TextMessageDetailControl _mailMessageDetailControl;
		/// <summary>
		/// Backing field for the HTML detail view, replaced on demand by
		/// HtmlMailMessageDetailControl in the same way.
		/// </summary>
		private HtmlMessageDetailControl _htmlMessageDetailControl;

		/// <summary>
		/// Returns one shared read-only text viewer. It is created on first use and again whenever
		/// the previous instance was disposed, so every clicked message reuses the same control,
		/// with a 10 point font in this control's font family.
		/// </summary>
		private TextMessageDetailControl TextMailMessageDetailControl
		{
			get
			{
				if (_mailMessageDetailControl == null || _mailMessageDetailControl.IsDisposed)
					_mailMessageDetailControl = new TextMessageDetailControl { ReadOnly = true, Font = new Font(Font.FontFamily, 10F) };
				return _mailMessageDetailControl;
			}
		}

		/// <summary>
		/// Same lazy, recreate-when-disposed pattern as the text viewer, used for HTML bodies.
		/// </summary>
		private HtmlMessageDetailControl HtmlMailMessageDetailControl
		{
			get
			{
				if (_htmlMessageDetailControl == null || _htmlMessageDetailControl.IsDisposed)
					_htmlMessageDetailControl = new HtmlMessageDetailControl { Font = new Font(Font.FontFamily, 10F) };
				return _htmlMessageDetailControl;
			}
		}

		/// <summary>
		/// Node under the mouse at the last right-click in the tree. The Copy all to handlers
		/// prefer it over the selected node, so the context menu acts on the node that was clicked.
		/// It stays set until the next right-click, and a right-click on empty space stores null,
		/// which falls back to the selection.
		/// </summary>
		private TreeNode _selectedTreeNode;

		/// <summary>
		/// Cache behind Mailboxes; null means not fetched yet or reset.
		/// </summary>
		private IMailbox[] _mailboxes;
		/// <summary>
		/// Reading fetches the device mailboxes once and caches them. When the mailbox service is
		/// not accessible, it shows an error box and returns an empty array without caching
		/// anything, so the next read tries again and can show the box again. Writing null first
		/// clears the old array's slots, then drops the reference.
		/// </summary>
		private IMailbox[] Mailboxes
		{
			get
			{
				if (_mailboxes == null)
				{
					if (!Frame.IDevice.IsMailboxServiceAccessible)
						MessageBox.Show(Frame.Form, Strings.CouldNotConnectToDatabase,
							Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
					else 
						_mailboxes = Frame.IDevice.GetMailboxes();
				}
				return _mailboxes ?? new IMailbox[0];
			}
			set
			{
				// Clearing in place empties the elements of the old array, so any other holder of
				// that same array sees nulls after a reset.
				if (value == null && _mailboxes != null)
					Array.Clear(_mailboxes, 0, _mailboxes.Length);
				_mailboxes = value;
			}
		}

		/// <summary>
		/// Export target chosen by the menu handlers: Text_Format writes .eml files,
		/// Microsoft_Outlook creates Outlook mail items, and File_Copy downloads the message file
		/// stored on the device.
		/// </summary>
		private enum ExportFormat : byte
		{
			Text_Format,
			Microsoft_Outlook,
			File_Copy
		}
		
		/// <summary>
		/// Initializes a new instance of the EmailControl class.
		/// </summary>
		public EmailControl()
		{
			// Used without a frame: only the layout and the mouse-move hook are set up, and no
			// device, culture or theme events are subscribed.
			InitializeComponent();
			EmailListview.MouseMove += FilesListView_MouseMove;
		}
		
		/// <summary>
		/// Initializes a new instance of the EmailControl class.
		/// </summary>
		public EmailControl(Frame frame)
			: base(frame, ListType.Email)
		{
			// With a frame, the control also follows device connect and disconnect, UI culture
			// changes and theme scheme changes.
			InitializeComponent();
			EmailListview.MouseMove += FilesListView_MouseMove;
			frame.IDevice.Connect += Frame_IPhoneConnected;
			frame.IDevice.Disconnect += Frame_IPhoneDisconnected;
			frame.CultureChanged += Frame_CultureChanged;
			// Starts with the criteria hidden. SearchTaskbox_Expanded, which the layout code
			// attaches to both Collapsed and Expanded, sizes the split area for either state.
			SearchTaskbox.Collapse();
			ThemeManager.SchemeChanged += ThemeManager_SchemeChanged;
		}

		/// <summary>
		/// On control load
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void EmailControl_Load(object sender, EventArgs e)
		{
			// Applies the localized texts before any data loads, then starts the 300 ms timer
			// whose first tick does the actual loading after Load has returned.
			Frame_CultureChanged(sender, e);
			TreeLoadTimer.Start();
		}

		/// <summary>
		/// TreeLoadTimer_Tick, handle timer tick.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void TreeLoadTimer_Tick(object sender, EventArgs e)
		{
			try 
			{
				Cursor = Cursors.WaitCursor;
				// Stopping first makes the timer fire once per Start.
				// ResetSearchCriteriaButton_Click also calls this method directly to reload
				// everything.
				TreeLoadTimer.Stop();

				// Device data loads only when the device is connected and jailbroken; otherwise
				// the frame or a shared message tells the user why nothing appears.
				if (Frame.IDevice.IsConnected)
				{
					if (Frame.IDevice.IsJailbreak)
					{
						// Shown while the accounts load; the finally block replaces it with the
						// no-account-selected text whatever happens.
						EmailListview.WaitingText = Strings.LoadEmailAccounts;

						//Initialize the contact combobox.
						FillContactCombo(ContactComboBox);
						// Builds the tree from Mailboxes. Selecting its root at the end raises
						// AccountTreeView_AfterSelect. The contact list is filled first because
						// FillListView filters on ContactComboBox.
						BindAccounts();
					}
					else
						ShowIfNotJailbreakedMessage();
				}
				else
					Frame.ShowNoConnectionToiPhone();
			}
			catch (Exception ex)
			{
				// Load failures are only logged, at Info level; the finally block still restores
				// the cursor and the waiting text.
				Trace.WriteLine(null, TraceLevel.Info, ex, "Error on loading mailboxes");
			}
			finally
			{
				EmailListview.WaitingText = Strings.NonMessageAccountSelected;
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// On theme scheme change.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ThemeManager_SchemeChanged(object sender, EventArgs e)
		{
			// Keeps the list colors in step with the active theme scheme; Frame_CultureChanged
			// applies the same two colors.
			EmailListview.BackColor = ThemeManager.ColorSettings.BackColor;
			EmailListview.WaitingTextForeColor = ThemeManager.ColorSettings.HeaderTextColor;
		}

		/// <summary>
		/// Eventhandler for account selection changed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void AccountTreeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// Lists the messages of the selected node. The sender and recipient combo boxes are
			// emptied first and refilled by FillListView from the addresses it sees. The root node
			// and Exchange directory nodes without a tag clear the list instead.
			try
			{
				Cursor = Cursors.WaitCursor;
				InAction(true);
				SenderComboBox.Items.Clear();
				RecipientComboBox.Items.Clear();

				// Only tagged nodes below the root carry a mailbox. Account nodes and their
				// folders hold an IMailbox, and Exchange .mbox folders hold an ExchangeHelper.
				if (e.Node.Parent != null && e.Node.Tag != null)
				{
					var mailbox = default(IMailbox);
					// Exchange folder nodes hide the three Original email menu items, so copying
					// the stored message files is offered only for nodes tagged with an IMailbox.
					if (e.Node.Tag is ExchangeHelper)
					{
						HarddiskOriginalEmailAllToolStripMenuItem.Visible = false;
						HarddiskOriginalEmailToolStripMenuItem.Visible = false;
						HarddiskOriginalEmailAllDLToolStripMenuItem.Visible = false;
						mailbox = ((ExchangeHelper)e.Node.Tag).MailBox;
					}
					else if (e.Node.Tag is IMailbox)
					{
						HarddiskOriginalEmailAllToolStripMenuItem.Visible = true;
						HarddiskOriginalEmailToolStripMenuItem.Visible = true;
						HarddiskOriginalEmailAllDLToolStripMenuItem.Visible = true;
						mailbox = (IMailbox)e.Node.Tag;
					}

					// A prefix match on Url pulls in the mailbox and everything below it. With an
					// account Url of a/ and folders a/INBOX and a/Sent, selecting the account
					// lists all three. An ExchangeHelper whose MailBox was never matched gives
					// null here, so nothing is listed.
					var selectedMailboxes = mailbox != null ? Array.FindAll(Mailboxes, mailboxInt => mailboxInt.Url.StartsWith(mailbox.Url)) : new IMailbox[0];
					
					FillListView(selectedMailboxes);

					MessagesCountLabel.Text = Strings.MessagesFound.FormatPlaceHolders(EmailListview.Items.Count);
				}
				else
				{
					if (e.Node.Parent != null && e.Node.Tag is ExchangeHelper)
					{
						var exchangeHelper = e.Node.Tag as ExchangeHelper;
						var selectedMailboxes = Array.FindAll(Mailboxes, mailboxInt => mailboxInt.Url.StartsWith(exchangeHelper.MailBox.Url));
						FillListView(selectedMailboxes);
							
						MessagesCountLabel.Text = Strings.MessagesFound.FormatPlaceHolders(EmailListview.Items.Count);
					}
					else
					{
						// Reached for the root and for Exchange directory nodes that carry no tag.
						EmailListview.Items.Clear();
						MessagesCountLabel.Text = Strings.NonMessageAccountSelected;
					}
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(null, TraceLevel.Error, ex);
			}
			finally
			{
				InAction(false);
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// On CultureChanged
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Frame_CultureChanged(object sender, EventArgs e)
		{
			// Re-applies every localized caption. EmailControl_Load also runs this once, so the
			// layout's fixed texts are replaced before first display.
			SenderColumn.Text = Strings.Sender;
			SubjectColumn.Text = Strings.Subject;
			SizeColumn.Text = Strings.Size;
			RefreshDirsToolStripMenuItem.Text = Strings.Refresh;
			RefreshToolStripMenuItem.Text = Strings.Refresh;
			DeleteToolStripMenuItem.Text = Strings.DeleteFolder;
			SelectAllToolStripMenuItem.Text = Strings.SelectAll;
			UnselectAllToolStripMenuItem.Text = Strings.UnselectAll;

			CopyToToolStripMenuItem.Text = Strings.CopyTo;
			MicrosoftOutlookToolStripMenuItem.Text = Strings.MicrosoftOutlook;
			HarddiskToolStripMenuItem.Text = Strings.HarddiskCopy;
			HarddiskOriginalEmailToolStripMenuItem.Text = Strings.HarddiskOriginal;

			CopyAllToToolStripMenuItem.Text = Strings.CopyAllTo;
			MicrosoftOutlookAllToolStripMenuItem.Text = Strings.MicrosoftOutlook;
			HarddiskAllToolStripMenuItem.Text = Strings.HarddiskCopy;
			HarddiskOriginalEmailAllToolStripMenuItem.Text = Strings.HarddiskOriginal;

			MicrosoftOutlookAllDLToolStripMenuItem.Text = Strings.MicrosoftOutlook;
			HarddiskAllDLToolStripMenuItem.Text = Strings.HarddiskCopy;
			HarddiskOriginalEmailAllDLToolStripMenuItem.Text = Strings.HarddiskOriginal;

			EmailListview.WaitingText = Strings.NonMessageAccountSelected;
			EmailListview.BackColor = ThemeManager.ColorSettings.BackColor;
			EmailListview.WaitingTextForeColor = ThemeManager.ColorSettings.HeaderTextColor;

			MessagesCountLabel.Text = null;

			SearchTaskbox.HeaderText = Strings.MessageSearch;
			FromLabel.Text = Strings.Sender;
			ReceiverLabel.Text = Strings.Receiver;
			SubjectLabel.Text = Strings.Subject;
			ReadCheckBox.Text = Strings.Read;
			DeletedCheckBox.Text = Strings.Deleted;
			ReceiveDateLabel.Text = Strings.ReceiveDate;
			SendDateLabel.Text = Strings.SendDate;
			BodyLabel.Text = Strings.Text;
			ContactLabel.Text = Strings.Contact;

			SearchButton.Text = string.Format("» {0} »", Strings.Search);

			DownloadButton.Text = string.Format("» {0} »", Strings.Download);
			ResetSearchCriteriaButton.Text = Strings.Reset;

			DownloadDialog.Description = Strings.ExportFolderBrowserDialogDesc;

			DownloadFileDialog.Filter = Strings.EmailFilter;

			// Leaves the label showing the current item count in the FilesCount wording; the next
			// list fill replaces it with the MessagesFound wording.
			MessagesCountLabel.Text = Strings.FilesCount.FormatPlaceHolders(EmailListview.Items.Count);
		}

		#region CONNECT EVENTS

		private void Frame_IPhoneConnected(object sender, ConnectEventArgs e)
		{
			// Rebuilds the account tree for the newly connected device.
			BindAccounts();
		}

		private void Frame_IPhoneDisconnected(object sender, ConnectEventArgs args)
		{
			// Resetting the cache makes the next read of Mailboxes query the device again.
			Mailboxes = null;
			AccountTreeView.Nodes.Clear();
			EmailListview.Items.Clear();
		}
		#endregion

		#region EventHandler
		private void EmailListView_MouseHover(object sender, EventArgs e)
		{
			// Hovering gives the list keyboard focus without a click.
			EmailListview.Focus();
		}

		private void AccountTreeView_MouseHover(object sender, EventArgs e)
		{
			// Hovering focuses the tree, which lets AccountTreeView_KeyDown receive F5 without a
			// click.
			AccountTreeView.Focus();
		}

		private void RefreshDirsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Order matters: the device reloads its databases, the cached mailboxes are dropped,
			// and only then is the tree rebuilt, so BindAccounts reads fresh data.
			Frame.IDevice.ReloadDatabases();
			Mailboxes = null;
			BindAccounts();
		}

		private void RefreshToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				InAction(true);

				// Only IMailbox tags are refreshed. The root and Exchange folder nodes return
				// early, and the finally block still re-enables the controls.
				var selectedMailbox = AccountTreeView.SelectedNode.Tag as IMailbox;
				if (selectedMailbox == null)
					return;

				var selectedMailboxes = Array.FindAll(Mailboxes, mailboxInt => mailboxInt.Url.StartsWith(selectedMailbox.Url));
				FillListView(selectedMailboxes);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(null, TraceLevel.Error, ex);
			}
			finally
			{
				InAction(false);
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Lays out the split area and the search box for the current state. With the layout sizes
		/// (control 435 high, download button 34, box 169), dockerHeight is 435 - 34 - 20 - 169 + 5
		/// = 217. Expanded, the split container becomes 217 high and the box top is 20 + 217 - 14 =
		/// 223.
		/// </summary>
		private void SearchTaskbox_Expanded(object sender, EventArgs e)
		{
			var dockerHeight = Height - DownloadButton.Height - 20 - SearchTaskbox.Height + 5;
			if(SearchTaskbox.IsExpanded)
			{
				SenderComboBox.Focus();
				MessageSplitContainer.Height = dockerHeight;
				SearchTaskbox.Top = MessageSplitContainer.Top + dockerHeight - 14;
			}
			else
			{
				// Collapsed, the split container grows by the box height minus 43, and the box top
				// is set to the button height plus 50 pixels above the control's bottom.
				MessageSplitContainer.Height = dockerHeight + SearchTaskbox.Height - 43;
				SearchTaskbox.Top = Height - DownloadButton.Height - 43 - 7;
			}
			// The search button is visible only while the criteria are shown.
			SearchButton.Visible = SearchTaskbox.IsExpanded;
		}

		private void SearchButton_Click(object sender, EventArgs e)
		{
			try 
			{
				// Refuses to search when no criterion is set: both dates unchecked, every text
				// empty or whitespace, and both check boxes indeterminate.
				if (!ReceiveDateTimePicker.Checked && !SendDateTimePicker.Checked &&
					SenderComboBox.Text.IsNullOrTrimmedEmpty() && ContactComboBox.Text.IsNullOrTrimmedEmpty() &&
					SubjectTextBox.Text.IsNullOrTrimmedEmpty() && BodyTextTextBox.Text.IsNullOrTrimmedEmpty() &&
					ReadCheckBox.CheckState == CheckState.Indeterminate && DeletedCheckBox.CheckState == CheckState.Indeterminate &&
					RecipientComboBox.Text.IsNullOrTrimmedEmpty())
				{
					MessageBox.Show(this, Strings.NonSearchCriteria, Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
				Cursor = Cursors.WaitCursor;
				InAction(true);

				IMailbox mailbox = null;
				// Only nodes tagged with an IMailbox narrow the search. The root, Exchange folders
				// and untagged nodes pass null.
				if (AccountTreeView.SelectedNode != null && AccountTreeView.SelectedNode.Tag != null)
					mailbox = AccountTreeView.SelectedNode.Tag as IMailbox;

				// Indeterminate check boxes and unchecked date pickers become null, which leaves
				// that field unconstrained. The dates keep only their day part.
				var mailMessageSearchCritereas = new MailMessageSearchCriterias(mailbox) 
				{
					ReceivedDate = ReceiveDateTimePicker.Checked ? ReceiveDateTimePicker.Value.Date : (DateTime?)null, 
					Sender = SenderComboBox.Text,
					SentDate = SendDateTimePicker.Checked ? SendDateTimePicker.Value.Date : (DateTime?)null,
					Subject = SubjectTextBox.Text,
					Deleted = DeletedCheckBox.CheckState == CheckState.Indeterminate ? (bool?)null : DeletedCheckBox.Checked,
					Read = ReadCheckBox.CheckState == CheckState.Indeterminate ? (bool?)null : ReadCheckBox.Checked,
					To = RecipientComboBox.Text, 
					Body = BodyTextTextBox.Text
				};

				IMailMessage[] messages = null;
				if (!Frame.IDevice.IsMailboxServiceAccessible)
					MessageBox.Show(this, Strings.CouldNotConnectToDatabase, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
				else
					messages = Frame.IDevice.GetMailMessage(mailMessageSearchCritereas, true);
				// Results replace the list in one pass. With multiUpdate false, the array overload
				// does its own clearing, progress display and cleanup. When the service is
				// unreachable, an empty array is listed.
				FillListView(messages ?? new IMailMessage[0], false);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(null, TraceLevel.Error, ex);
			}
			finally
			{
				InAction(false);
				Cursor = Cursors.Default;
			}
		}

		private void SenderTextBox_KeyUp(object sender, KeyEventArgs e)
		{
			// Enter in any criterion field runs the search; Keys.Return and Keys.Enter share one
			// key code.
			if ((e.KeyCode == Keys.Return) || (e.KeyCode == Keys.Enter))
				SearchButton_Click(sender, e);
		}

		/// <summary>
		/// Attaches a detail view to the clicked item. An HTML body without content encoding is cut
		/// to the span from the first &lt;body to the end of the last &lt;/body&gt; and wrapped in
		/// &lt;html&gt;. Any other body goes to the text view through GetCleanedPlainMessageBody.
		/// </summary>
		private void EmailListItem_ItemClicked(object sender, CollapsibleListItemEventArgs e)
		{
			if (e.GroupListItem == null || e.GroupListItem.Tag == null) return;
			
			var message = e.GroupListItem.Tag as IMailMessage;
			if (message == null) return;

			if (TextMailMessageDetailControl.IsDisposed)
				_mailMessageDetailControl = null;

			if (!message.Body.IsNullOrTrimmedEmpty() && message.IsBodyHtml && message.ContentEncoding == ContentEncoding.None)
			{
				var startIndex = message.Body.IndexOf("<body", StringComparison.InvariantCultureIgnoreCase);
				var endIndex = message.Body.LastIndexOf("</body>", StringComparison.InvariantCultureIgnoreCase);
				// For <html><head/><body>Hi</body></html>, startIndex is 13 and endIndex is 21, so
				// the substring of length 21 - 13 + 7 = 15 is <body>Hi</body>, shown as
				// <html><body>Hi</body></html>. A body that lacks either tag, or has them in
				// reverse order, falls back to the text view.
				if (startIndex < endIndex && startIndex > -1 && endIndex > -1)
				{
					HtmlMailMessageDetailControl.DocumentText = endIndex >= startIndex
																? "<html>{0}</html>".FormatPlaceHolders(message.Body.Substring(startIndex, endIndex - startIndex + "</body>".Length))
																: "<html>{0}</body></html>".FormatPlaceHolders(message.Body.Substring(startIndex));
					// Both views are shared, so this item now holds the same control that earlier
					// clicked items held.
					e.GroupListItem.DetailsContainer = HtmlMailMessageDetailControl;
				}
				else
				{
					TextMailMessageDetailControl.Text = GetCleanedPlainMessageBody(message);
					e.GroupListItem.DetailsContainer = TextMailMessageDetailControl;
				}
			}
			else
			{
				TextMailMessageDetailControl.Text = GetCleanedPlainMessageBody(message);
				e.GroupListItem.DetailsContainer = TextMailMessageDetailControl;
			}
		}

		/// <summary>
		/// The item-level copy commands act on checked items only; ExportEmails shows a notice when
		/// none are checked.
		/// </summary>
		private void HarddiskToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				InAction(true);

				ExportEmails(EmailListview.CheckedItems, ExportFormat.Text_Format);
			}
			finally
			{
				InAction(false);
				Cursor = Cursors.Default;
			}
		}

		private void MicrosoftOutlookToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				InAction(true);

				ExportEmails(EmailListview.CheckedItems, ExportFormat.Microsoft_Outlook);
			}
			finally
			{
				InAction(false);
				Cursor = Cursors.Default;
			}
		}

		private void UnselectAllToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Clears the check box of every list item, which empties CheckedItems for the copy and
			// delete commands.
			CheckListItems(CheckState.Unchecked);
		}

		private void SelectAllToolStripMenuItem_Click(object sender, EventArgs e)
		{
			CheckListItems(CheckState.Checked);
		}

		private void DownloadButton_Click(object sender, EventArgs e)
		{
			// Opens the download menu just below the button, 20 pixels in from its left edge.
			DownloadContextMenuStrip.Show(DownloadButton, 20, DownloadButton.Height - 5);
		}

		/// <summary>
		/// The Copy all to commands export whole mailboxes of a tree node with overwrite on,
		/// preferring the node last right-clicked.
		/// </summary>
		private void HarddiskOriginalEmailAllToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				InAction(true);

				ExportEmails(_selectedTreeNode ?? AccountTreeView.SelectedNode, ExportFormat.File_Copy, true);
			}
			finally
			{
				InAction(false);
				Cursor = Cursors.Default;
			}
		}

		private void HarddiskAllToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				InAction(true);

				ExportEmails(_selectedTreeNode ?? AccountTreeView.SelectedNode, ExportFormat.Text_Format, true);
			}
			finally
			{
				InAction(false);
				Cursor = Cursors.Default;
			}
		}

		private void MicrosoftOutlookAllToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				InAction(true);

				ExportEmails(_selectedTreeNode ?? AccountTreeView.SelectedNode, ExportFormat.Microsoft_Outlook, true);
			}
			finally
			{
				InAction(false);
				Cursor = Cursors.Default;
			}
		}

		private void HarddiskOriginalEmailToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				InAction(true);

				ExportEmails(EmailListview.CheckedItems, ExportFormat.File_Copy);
			}
			finally
			{
				InAction(false);
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// The download menu picks its scope from the list. When the list has any items, only
		/// checked ones are exported, and a notice appears if none are checked. An empty list
		/// exports the node's mailboxes instead.
		/// </summary>
		private void MicrosoftOutlookAllDLToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (EmailListview.Items.Count > 0)
				MicrosoftOutlookToolStripMenuItem_Click(sender, e);
			else
				MicrosoftOutlookAllToolStripMenuItem_Click(sender, e);
		}

		private void HarddiskAllDLToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (EmailListview.Items.Count > 0)
				HarddiskToolStripMenuItem_Click(sender, e);
			else
				HarddiskAllToolStripMenuItem_Click(sender, e);
		}

		private void HarddiskOriginalEmailAllDLToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (EmailListview.Items.Count > 0)
				HarddiskOriginalEmailToolStripMenuItem_Click(sender, e);
			else
				HarddiskOriginalEmailAllToolStripMenuItem_Click(sender, e);
		}

		private void AccountTreeView_MouseClick(object sender, MouseEventArgs e)
		{
			// Remembers the right-clicked node before the context menu opens; a left click leaves
			// the stored node as it is.
			if (e.Button == MouseButtons.Right)
				_selectedTreeNode = AccountTreeView.GetNodeAt(e.Location);
		}

		/// <summary>
		/// Deletes the checked messages on the device, then removes them from the list. Progress
		/// text goes out through OnLoading for each message, and failures are logged through the
		/// error callback.
		/// </summary>
		private void DeleteToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (EmailListview.CheckedItems.Count == 0)
			{
				MessageBox.Show(this, Strings.NonItemsToDelete, Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			try
			{
				Cursor = Cursors.WaitCursor;
				InAction(true);

				EmailListview.SuspendLayout();
				EmailListview.BeginUpdate();

				var mailsToDelete = new List<IMailMessage>();
				// Walks from the last checked item to the first, collecting message tags; items
				// whose tag is not a message are skipped.
				for (var i = EmailListview.CheckedItems.Count - 1; i >= 0; i--)
				{
					var item = EmailListview.CheckedItems[i];
					if (item == null) continue;

					var mailItem = item.Tag as IMailMessage;
					if (mailItem != null)
						mailsToDelete.Add(mailItem);
				}


				Frame.IDevice.DeleteEmailMessages(mailsToDelete,
					delegate(IMailMessage message)
					{
						OnLoading(new EventArgs<string>(Strings.DeleteMessage.FormatPlaceHolders(message.ID)));
					},
					delegate(Exception ex, string sourceFile, string targetFile)
					{
						// NotSupportedException is logged on its own; other errors are logged with
						// the source and target file names that the callback reports.
						if (ex is NotSupportedException)
						{
							Trace.WriteLine(this, TraceLevel.Error, ex);
						}
						else if (ex != null)
						{
							Trace.WriteLine(this, TraceLevel.Error, ex, Strings.ErrorOnEmailDBUpload.FormatPlaceHolders(sourceFile, targetFile));
						}
					},
					Frame.UserSettings.CustomTempPath);

				// Removing from the end keeps the lower indexes of CheckedItems valid while items
				// leave the list.
				for (var i = EmailListview.CheckedItems.Count - 1; i >= 0; i--)
					EmailListview.Items.Remove(EmailListview.CheckedItems[i]);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(null, TraceLevel.Error, ex);
			}
			finally
			{
				// OnLoaded runs even after a failure, so listeners of OnLoading always see the
				// operation end.
				OnLoaded(EventArgs.Empty);

				EmailListview.ResumeLayout();
				EmailListview.EndUpdate();
				InAction(false);
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Builds the item's tool tip on its first hover and keeps it, because a non-empty
		/// ToolTipText makes later hovers return early. The device existence check therefore runs
		/// once per item.
		/// </summary>
		private void CollapsibleItem_ItemHover(object sender, CollapsibleListItemEventArgs e)
		{
			if (e == null || e.GroupListItem == null || !(e.GroupListItem.Tag is IMailMessage) || !e.GroupListItem.ToolTipText.IsNullOrTrimmedEmpty())
				return;

			var message = e.GroupListItem.Tag as IMailMessage;

			var toolTipFormat = "{0}:\t\t{1}\n{2}:\t\t{3} {4}\n{5}:\t{6}\n{7}:\t{8}\n{9}:\t\t{10}\n{11}:\t\t{12}\n{13}{14}\n\n{15}";
			// In English, the Sender and Receiver lines get two tabs instead of one.
			if (Frame.CurrentUICultureInfo.TwoLetterISOLanguageName.Equals("EN", StringComparison.InvariantCultureIgnoreCase))
				toolTipFormat = "{0}:\t\t{1}\n{2}:\t\t{3} {4}\n{5}:\t\t{6}\n{7}:\t\t{8}\n{9}:\t\t{10}\n{11}:\t\t{12}\n{13}{14}\n\n{15}";

			// The receiver falls back to the sender when ToAddress is empty, and a deleted message
			// gets the Not prefix before the visibility text.
			e.GroupListItem.ToolTipText = String.Format(toolTipFormat, Strings.ID, message.ID,
				Strings.DateTime, message.ReceivedDate.ToLongDateString(),
				message.ReceivedDate.ToShortTimeString(), Strings.Sender, message.Sender, Strings.Receiver,
				message.ToAddress.IsNullOrTrimmedEmpty() ? message.Sender : message.ToAddress, Strings.Subject, message.Subject,
				Strings.Size, Frame.GetFormatedFileSize(message.Size), message.Deleted ? "{0} ".FormatPlaceHolders(Strings.Not) : null, Strings.VisibleOnIPhone, 
				Frame.IDevice.Exists(message.GetMessageFilePath()) ? Strings.PhysicalMessageExists : Strings.PhysicalMessageNotExists);
		}

		/// <summary>
		/// Puts every criterion back to its unset state, then reruns the timer tick, which refills
		/// the contacts and rebuilds the tree.
		/// </summary>
		private void ResetSearchCriteriaButton_Click(object sender, EventArgs e)
		{
			ReadCheckBox.CheckState = CheckState.Indeterminate;
			DeletedCheckBox.CheckState = CheckState.Indeterminate;
			ReceiveDateTimePicker.Checked = false;
			SendDateTimePicker.Checked = false;
			SubjectTextBox.Text = null;
			RecipientComboBox.Text = null;
			ContactComboBox.Text = null;
			BodyTextTextBox.Text = null;
			SenderComboBox.Text = null;
			TreeLoadTimer_Tick(sender, e);
		}

		private void EmailControl_SizeChanged(object sender, EventArgs e)
		{
			// Recomputes the expanded item's height for the new window size.
			ResizeCollapsibleItemContainer();
		}

		private void AccountTreeView_KeyDown(object sender, KeyEventArgs e)
		{
			// F5 in the tree reloads from the device, the same as the tree's Refresh menu entry.
			if (e.KeyCode == Keys.F5)
				RefreshDirsToolStripMenuItem_Click(sender, e);
		}
		#endregion

		#region PRIVATE

		/// <summary>
		/// Binds the accounts on the account treeview.
		/// </summary>
		private void BindAccounts()
		{
			// Rebuilds the tree under a single Accounts root. The tree and the list are enabled
			// only while connected. On iOS 4 and later, a jailbroken device also needs the
			// protection service; without it an error box appears, and the early return still
			// passes through finally.
			try 
			{
				AccountTreeView.Enabled = Frame.IDevice.IsConnected; 
				EmailListview.Enabled = Frame.IDevice.IsConnected;
				if (Frame.IDevice.IsConnected)
				{
					InAction(true);
					AccountTreeView.Nodes.Clear();
					AccountTreeView.Focus();

					if (Frame.IDevice.IsJailbreak)
					{
						if (!Frame.IDevice.IsMailboxProtectionServiceAccessible && Frame.IDevice.SystemVersion.ProductVersion.Major >= 4)
						{
							MessageBox.Show(Strings.AccessDeniedErrorOnGetProtectedIndexDB, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
						}
					
						// The root uses image 2 and has no parent, which
						// AccountTreeView_AfterSelect treats as nothing selected.
						var rootNode = new TreeNode(Strings.Accounts) { ImageIndex = 2, SelectedImageIndex = 2 };
						AccountTreeView.Nodes.Add(rootNode);

						AddAccounts(rootNode);
							
						rootNode.Expand();
						// Selecting the root raises AfterSelect, which clears the list and shows
						// the no-account text.
						AccountTreeView.SelectedNode = rootNode;
					}
					else
						ShowIfNotJailbreakedMessage();
				}
				else
				{
					// Disconnected: drops the cache and empties both views.
					Mailboxes = null;
					AccountTreeView.Nodes.Clear();
					EmailListview.Items.Clear();
					Frame.ShowNoConnectionToiPhone();
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(this, TraceLevel.Error, ex);
			}
			finally
			{
				InAction(false);
				Cursor = Cursors.Default;
			}
		}
		
		/// <summary>
		/// Adds the accounts to the treeview root node.
		/// </summary>
		/// <param name="rootNode">TreeView account nodes root node.</param>
		private void AddAccounts(TreeNode rootNode)
		{
			// Groups Mailboxes into account nodes in a single pass and depends on their order. A
			// folder mailbox attaches to lastAccountNode, the account node created most recently.
			try
			{
				if (rootNode == null)
					return;

				Cursor = Cursors.WaitCursor;
				AccountTreeView.SuspendLayout();
				AccountTreeView.BeginUpdate();
				rootNode.Nodes.Clear();
				
				var imapEmail = default(string);
				var lastAccountNode = default(TreeNode);
				var exchangeAccountsCache = new Dictionary<string, ExchangeHelper[]>();
				foreach (var mailbox in Mailboxes)
				{
					// Mailboxes without an email address are left out of the tree.
					if (mailbox.EmailAddress.IsNullOrTrimmedEmpty())
						continue;
					
					if (mailbox.AccountType == MailboxAccountType.Pop3)
					{
						// A POP3 Url ending in / is the account itself; any other POP3 mailbox is
						// a folder of the account created last.
						if (mailbox.Url.EndsWith("/"))
						{
							var node = new TreeNode("{0} {1}".FormatPlaceHolders(mailbox.EmailAddress, mailbox.Protocol.IsNullOrTrimmedEmpty()
																										? null  : "({0})".FormatPlaceHolders(mailbox.TypeName))) 
							           {
							           	Name = mailbox.GetMailboxPath(), 
							           	Tag = mailbox
							           };
							lastAccountNode = node;
							rootNode.Nodes.Add(lastAccountNode);
						}
						else
							AddAccountSubFolder(mailbox, lastAccountNode);
					}
					else if (mailbox.AccountType == MailboxAccountType.Exchange)
					{
						// The first mailbox of an Exchange address creates the account node and
						// reads that account's folder tree from the device once. The helpers are
						// cached per address, so later mailboxes with the same address only look
						// up their folder.
						if (!exchangeAccountsCache.ContainsKey(mailbox.EmailAddress))
						{
							var exchangeNode = new TreeNode("{0} {1}".FormatPlaceHolders(mailbox.EmailAddress, mailbox.Protocol.IsNullOrTrimmedEmpty()
							                                                                                   ? null : "({0})".FormatPlaceHolders(mailbox.TypeName)))
							                   {
							                   	Name = mailbox.GetMailboxPath(), 
							                   	Tag = mailbox
							                   };
							lastAccountNode = exchangeNode;
							rootNode.Nodes.Add(lastAccountNode);

							exchangeAccountsCache.Add(mailbox.EmailAddress, InitializeExchangeFolders(lastAccountNode, mailbox.GetMailboxPath())); 
						}
						if (exchangeAccountsCache.ContainsKey(mailbox.EmailAddress))
						{
							// Each mailbox is matched to a helper. When both ids are set,
							// ExchangeFolderNr must equal ExchangeUid, and the search stops at the
							// first hit. When both are null, MatchedFolderMailbox decides, and
							// this branch can assign the mailbox to several helpers without
							// stopping.
							foreach (var exchangeFolder in exchangeAccountsCache[mailbox.EmailAddress])
							{
								if (exchangeFolder.ExchangeUid != null)
								{
									if (mailbox.ExchangeFolderNr != null && exchangeFolder.ExchangeUid == mailbox.ExchangeFolderNr)
									{
										exchangeFolder.MailBox = mailbox;
										break;
									}
								}
								if (exchangeFolder.ExchangeUid == null && mailbox.ExchangeFolderNr == null)
								{
									if(MatchedFolderMailbox(exchangeFolder, mailbox))
										exchangeFolder.MailBox = mailbox;
								}
							}
						}
					}
					else
					{
						// Other account types start a new node only when the address differs from
						// the previous one of this kind, so an address whose mailboxes are not
						// consecutive gets more than one node.
						if (imapEmail != mailbox.EmailAddress)
						{
							var imapNode = new TreeNode(string.Format("{0} {1}", mailbox.EmailAddress, mailbox.Protocol.IsNullOrTrimmedEmpty()
							                                                                           ? null : string.Format("({0})", mailbox.TypeName)))
							               {
							               	Name = mailbox.GetMailboxPath(), 
							               	Tag = mailbox
							               };
							lastAccountNode = imapNode;
							rootNode.Nodes.Add(lastAccountNode);
							imapEmail = mailbox.EmailAddress;
						}

						AddAccountSubFolder(mailbox, lastAccountNode);
					}
				}

				// Gives the root a non-null tag; AfterSelect still recognizes the root by its
				// missing parent.
				rootNode.Tag = false;
			}
			catch (Exception ex)
			{
				Trace.WriteLine(null, TraceLevel.Error, ex);
			}
			finally
			{
				// Sorting and ending the update sit in finally, so the tree is redrawn even when
				// building stops part way.
				AccountTreeView.Sort();
				AccountTreeView.EndUpdate();
				AccountTreeView.ResumeLayout();
				Cursor = Cursors.Default;
			}
		}
		
		/// <summary>
		/// Checks whether the exchange folder matches the mailbox folder.
		/// </summary>
		/// <param name="box"></param>
		/// <param name="mailbox"></param>
		/// <returns></returns>
		private static bool MatchedFolderMailbox(ExchangeHelper box, IMailbox mailbox)
		{
			// A helper whose id ends in Default pairs with a mailbox folder ending in all,
			// ignoring case. Otherwise the id string must equal the folder exactly, case included.
			if (box == null || mailbox == null)
				return false;

			if (!box.ExchangeUidAsString.IsNullOrTrimmedEmpty() && box.ExchangeUidAsString.EndsWith("Default", StringComparison.InvariantCultureIgnoreCase) &&
				!mailbox.Folder.IsNullOrTrimmedEmpty() && mailbox.Folder.EndsWith("all", StringComparison.InvariantCultureIgnoreCase))
				   return true;

			return string.Equals(box.ExchangeUidAsString, mailbox.Folder);
			
		}

		/// <summary>
		/// Adds account subfolders to the treeview.
		/// </summary>
		/// <param name="mailbox">The mailbox nealing on a folder.</param>
		/// <param name="accountNameNode">The emailaccount treeview node.</param>
		private void AddAccountSubFolder(IMailbox mailbox, TreeNode accountNameNode)
		{
			// Chooses the label and icon from the Url suffix, compared without case, with the
			// first match winning: inbox 10, drafts 9, trash 13, sent 15, junk 11. Anything else
			// keeps its folder name with the generic folder icon 8. The indexes point into
			// TreeImageList. A Url ending in Deleted Messages, for example, gets the localized
			// Trash label.
			if (mailbox.Url.EndsWith("inbox", StringComparison.InvariantCultureIgnoreCase) ||
				mailbox.Url.EndsWith("Mail:Default", StringComparison.InvariantCultureIgnoreCase))
			{
				var inboxNode = new TreeNode(Strings.Inbox) {Name = mailbox.GetMailboxPath(), ImageIndex = 10, SelectedImageIndex = 10, Tag = mailbox};
				accountNameNode.Nodes.Add(inboxNode);
			}
			else if (mailbox.Url.EndsWith("draft", StringComparison.InvariantCultureIgnoreCase) ||
					 mailbox.Url.EndsWith("drafts", StringComparison.InvariantCultureIgnoreCase) ||
					 mailbox.Url.EndsWith("Mail:^r", StringComparison.InvariantCultureIgnoreCase))
			{
				var draftNode = new TreeNode(Strings.Draft) { Name = mailbox.GetMailboxPath(), ImageIndex = 9, SelectedImageIndex = 9, Tag = mailbox };
				accountNameNode.Nodes.Add(draftNode);
			}
			else if (mailbox.Url.EndsWith("deleted messages", StringComparison.InvariantCultureIgnoreCase) ||
					 mailbox.Url.EndsWith("trash", StringComparison.InvariantCultureIgnoreCase) ||
					mailbox.Url.EndsWith("Mail:^k", StringComparison.InvariantCultureIgnoreCase))
			{
				var trashNode = new TreeNode(Strings.Trash) { Name = mailbox.GetMailboxPath(), ImageIndex = 13, SelectedImageIndex = 13, Tag = mailbox };
				accountNameNode.Nodes.Add(trashNode);
			}
			else if (mailbox.Url.EndsWith("send messages", StringComparison.InvariantCultureIgnoreCase) ||
					 mailbox.Url.EndsWith("sent messages", StringComparison.InvariantCultureIgnoreCase) ||
					 mailbox.Url.EndsWith("Mail:^f", StringComparison.InvariantCultureIgnoreCase))
			{
				var sentMessages = new TreeNode(Strings.SendMessages) { Name = mailbox.GetMailboxPath(), ImageIndex = 15, SelectedImageIndex = 15, Tag = mailbox };
				accountNameNode.Nodes.Add(sentMessages);
			}
			else if (mailbox.Url.EndsWith("spam", StringComparison.InvariantCultureIgnoreCase) ||
					 mailbox.Url.EndsWith("junk", StringComparison.InvariantCultureIgnoreCase) ||
					 mailbox.Url.EndsWith("Mail:^s", StringComparison.InvariantCultureIgnoreCase))
			{
				var junkMessages = new TreeNode(Strings.olFolderJunk) { Name = mailbox.GetMailboxPath(), ImageIndex = 11, SelectedImageIndex = 11, Tag = mailbox };
				accountNameNode.Nodes.Add(junkMessages);
			}
			else
			{
				var unknownChildNode = new TreeNode(mailbox.Folder) { Name = mailbox.GetMailboxPath(), ImageIndex = 8, SelectedImageIndex = 8, Tag = mailbox };
				accountNameNode.Nodes.Add(unknownChildNode);
			}
		}

		/// <summary>
		/// Initialize Exchange Folders
		/// </summary>
		/// <param name="rootNode"></param>
		/// <param name="directoryPath"></param>
		/// <returns></returns>
		private ExchangeHelper[] InitializeExchangeFolders(TreeNode rootNode, string directoryPath)
		{
			// Walks the account's directory on the device recursively and adds one node per
			// directory. Directories ending in .mbox become ExchangeHelper leaves and are
			// returned. Other directories recurse when they have subdirectories, and their helpers
			// are appended to the result. An empty or missing listing returns an empty array.
			var retVal = new List<ExchangeHelper>();
				
			var directories = Frame.IDevice.GetDirectories(directoryPath);
			if (directories == null || directories.Length == 0)
				return retVal.ToArray();

			foreach (var origDirName in directories)
			{
				if (origDirName.IsNullOrTrimmedEmpty())
					continue;

				var convertedDirName = string.Empty;
				// Display name: the .mbox suffix is dropped, or known suffixes are mapped by
				// ConvertFromGoogleMailAccountName. Names of length 36 or 41 show as Inbox, and
				// the result goes through EncodingConverter.ConvertAppleToWindows.
				if (origDirName.EndsWith(".mbox", StringComparison.InvariantCultureIgnoreCase))
					convertedDirName = EncodingConverter.ConvertAppleToWindows(origDirName.Length == 36 || origDirName.Length == 41 ? Strings.Inbox : origDirName.Substring(0, origDirName.LastIndexOf(".mbox", StringComparison.InvariantCultureIgnoreCase)));
				else
					convertedDirName = EncodingConverter.ConvertAppleToWindows(origDirName.Length == 36 || origDirName.Length == 41 ? Strings.Inbox : ConvertFromGoogleMailAccountName(origDirName));
				
				var directoryToCheck = string.Format("{0}/{1}", directoryPath, origDirName);
				var node = new TreeNode(convertedDirName); 

				// Picks the icon from the display name, ignoring case, with the first match
				// winning. Sent Items, for example, fails every earlier test and gets 15.
				if (convertedDirName.StartsWith("draft", StringComparison.InvariantCultureIgnoreCase) ||
					convertedDirName.StartsWith("entwr", StringComparison.InvariantCultureIgnoreCase) && convertedDirName.EndsWith("rfe", StringComparison.InvariantCultureIgnoreCase))
					node.ImageIndex = 9;
				else if (convertedDirName == Strings.Inbox || convertedDirName.StartsWith("inbox", StringComparison.InvariantCultureIgnoreCase))
					node.ImageIndex = 10;
				else if (convertedDirName.IndexOf("junk", StringComparison.InvariantCultureIgnoreCase) > -1 ||
					convertedDirName.IndexOf("spam", StringComparison.InvariantCultureIgnoreCase) > -1)
					node.ImageIndex = 11;
				else if (convertedDirName.IndexOf("output", StringComparison.InvariantCultureIgnoreCase) > -1 ||
					convertedDirName.IndexOf("ausgang", StringComparison.InvariantCultureIgnoreCase) > -1)
					node.ImageIndex = 12;
				else if (convertedDirName.IndexOf("recycle", StringComparison.InvariantCultureIgnoreCase) > -1 ||
					convertedDirName.IndexOf("schte objekte", StringComparison.InvariantCultureIgnoreCase) > -1 ||
					convertedDirName.IndexOf("papierkorb", StringComparison.InvariantCultureIgnoreCase) > -1)
					node.ImageIndex = 13;
				else if (
					convertedDirName.IndexOf("rss", StringComparison.InvariantCultureIgnoreCase) > -1)
					node.ImageIndex = 14;
				else if (convertedDirName.IndexOf("sent", StringComparison.InvariantCultureIgnoreCase) > -1 ||
					convertedDirName.IndexOf("gesendete objekte", StringComparison.InvariantCultureIgnoreCase) > -1)
					node.ImageIndex = 15;
				else
					node.ImageIndex = 8;

				node.SelectedImageIndex = node.ImageIndex;
				rootNode.Nodes.Add(node);

				if (origDirName.EndsWith(".mbox", StringComparison.InvariantCultureIgnoreCase))
				{
					var mailbox = new ExchangeHelper(Frame.IDevice) { MailboxPath = directoryToCheck, Name = convertedDirName};
					retVal.Add(mailbox);
					node.Tag = mailbox;

					// A .mbox whose name equals an earlier untagged node that already has children
					// merges into it. With Work listed before Work.mbox, the Work folder node
					// takes the helper and the new leaf is removed. The new node never matches
					// itself because it is already tagged.
					var mergeWithExisting = false;
					for (var nodeIndex = rootNode.Nodes.Count - 1; nodeIndex >= 0; nodeIndex--)
					{
						var existingNode = rootNode.Nodes[nodeIndex];
						if (existingNode != null && existingNode.Tag == null && existingNode.Nodes.Count != 0 && string.Equals(existingNode.Text, convertedDirName))
						{
							existingNode.Tag = mailbox;
							mergeWithExisting = true;
							break;
						}
					}

					if(mergeWithExisting)
						rootNode.Nodes.Remove(node);
				}

				// Only plain directories are descended into; a .mbox directory always stays a
				// leaf.
				if (Frame.IDevice.HasSubDirectories(directoryToCheck) && !origDirName.EndsWith(".mbox", StringComparison.InvariantCultureIgnoreCase))
					retVal.AddRange(InitializeExchangeFolders(node, directoryToCheck));
			}

			return retVal.ToArray();
		}

		/// <summary>
		/// Convert dir name.
		/// </summary>
		/// <returns></returns>
		private static string ConvertFromGoogleMailAccountName(string folderName)
		{
			// Maps folder names with the known Mail: suffixes to localized names and returns any
			// other name unchanged, including a null or blank one.
			if (folderName.IsNullOrTrimmedEmpty())
				return folderName;
		
			if (folderName.EndsWith("Mail:Default", StringComparison.InvariantCultureIgnoreCase))
				return Strings.Inbox;
			if (folderName.EndsWith("Mail:^f", StringComparison.InvariantCultureIgnoreCase))
				return Strings.SentMessages;
			if (folderName.EndsWith("Mail:^k", StringComparison.InvariantCultureIgnoreCase))
				return Strings.Trash;
			if (folderName.EndsWith("Mail:^s", StringComparison.InvariantCultureIgnoreCase))
				return Strings.olFolderJunk;
			if (folderName.EndsWith("Mail:^r", StringComparison.InvariantCultureIgnoreCase))
				return Strings.Draft;

			return folderName;
		}

		/// <summary>
		/// Fills the list view with email files to display .
		/// </summary>
		/// <param name="mailboxes">Mailboxes fillin mail messages from.</param>
		private void FillListView(IEnumerable<IMailbox> mailboxes)
		{
			// Lists the messages of several mailboxes as one batch. It clears and suspends the
			// list once, calls the array overload for each mailbox with multiUpdate true so that
			// overload only appends, and restores everything once in finally.
			Trace.WriteLine(null, TraceLevel.Verbose, "FillListView EmailListView1 ->");
			Trace.WriteLine(null, TraceLevel.Verbose, string.Format("ListView: {0}", EmailListview.Name));
			try 
			{
				// A null sequence leaves the items as they were, though the finally block still
				// runs.
				if (mailboxes == null)
					return;

				Cursor = Cursors.WaitCursor;
				EmailListview.Items.Clear();
				EmailListview.SuspendLayout();
				EmailListview.BeginUpdate();
				EmailListview.WaitingText = Strings.LoadingMailMessages;
				EmailListview.ShowWaitingText = true;
				// DoEvents lets the waiting text paint before the blocking device reads start.
				System.Windows.Forms.Application.DoEvents();
				EmailListview.LoadingProgress.Visible = true;
				OnLoading(new EventArgs<string>(Strings.LoadingMailMessages));
				GC.Collect();
				foreach (var mailbox in mailboxes)
					FillListView(Frame.IDevice.GetMailMessages(mailbox, true), true);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(null, TraceLevel.Error, ex);
			}
			finally
			{
				EmailListview.LoadingProgress.Visible = false;
				EmailListview.EndUpdate();
				EmailListview.ResumeLayout();

				MessagesCountLabel.Text = Strings.MessagesFound.FormatPlaceHolders(EmailListview.Items.Count);
				// When nothing was found, the waiting text stays, showing whatever the last
				// mailbox set.
				if (EmailListview.Items.Count > 0)
				{
					EmailListview.WaitingText = Strings.NonMessageAccountSelected;
					EmailListview.ShowWaitingText = false;
				}

				OnLoaded(EventArgs.Empty);
				Cursor = Cursors.Default;
			}
			Trace.WriteLine(null, TraceLevel.Verbose, "FillListView EmailListView1 <-");
		}

		/// <summary>
		/// Fills the list view with email files to display .
		/// </summary>
		/// <param name="messages">IphoneMails to fillin in the listview.</param>
		/// <param name="multiUpdate">
		/// If set to true the method cleares the current items and suspends the layout once else
		/// cleares no current items and doesnt suspend layout the next time and resumes the layout the last time.
		/// </param>
		private void FillListView(IMailMessage[] messages, bool multiUpdate)
		{
			// Adds one array of messages. With multiUpdate false, this overload owns the whole
			// update (clearing, progress and cleanup); with true, the caller owns it. It also
			// gathers the distinct sender and recipient addresses and appends the new ones to the
			// search combo boxes.
			Trace.WriteLine(null, TraceLevel.Verbose, "FillListView EmailListView2 ->");
			Trace.WriteLine(null, TraceLevel.Verbose, string.Format("ListView: {0}", EmailListview.Name));
			try 
			{
				if (!multiUpdate)
				{
					Cursor = Cursors.WaitCursor;
					EmailListview.SuspendLayout();
					EmailListview.BeginUpdate();
					EmailListview.Items.Clear();
					EmailListview.LoadingProgress.Visible = true;
					EmailListview.WaitingText = Strings.LoadingMailMessages;
					EmailListview.ShowWaitingText = true;
					System.Windows.Forms.Application.DoEvents();
					OnLoading(new EventArgs<string>(Strings.LoadingMailMessages));
					GC.Collect();
				}

				// A null or empty array shows No emails found and returns. In a batch, a later
				// mailbox can still add items, and the caller then hides the text.
				EmailListview.ShowWaitingText = messages == null || messages.Length == 0;
				
				if(messages == null ||  messages.Length == 0)
				{
					EmailListview.WaitingText = Strings.NoEmailsFound;
					return;
				}
				
				var senderList = new List<string>();
				var recepientList = new List<string>();
				var contactPerson = GetPersonFromComboBox(ContactComboBox);

				for (var i = 0; i < messages.Length; i++)
				{
					Application.DoEvents();
					EmailListview.LoadingProgress.Value = i;
					EmailListview.LoadingProgress.Maximum = messages.Length;
					var message = messages[i];
					Trace.WriteLine(null, TraceLevel.Verbose, string.Format("message: {0}: {1}", message.ID, message.To));
					Application.DoEvents();

					// Addresses are split on commas and collected from every message, including
					// ones the contact filter drops below, so the combo boxes offer all addresses
					// seen.
					if (message.FromAddress != null)
						foreach (var senderMail in message.FromAddress.Split(','))
							if (!senderList.Contains(senderMail))
								senderList.Add(senderMail);

					if (message.ToAddress != null)
						foreach (var recepientMail in message.ToAddress.Split(','))
							if (!recepientList.Contains(recepientMail))
								recepientList.Add(recepientMail);

					// When a contact is chosen, only messages that IsKnownContact accepts become
					// items.
					if (!ContactComboBox.Text.IsNullOrTrimmedEmpty() && !IsKnownContact(message, contactPerson)) continue;

					var item = new CollapsibleListItem();
					if(!message.Read)
						item.Font = new Font(item.Font, FontStyle.Bold);
					// Two-line caption: the date, the sender (FromAddress, or Sender when that is
					// empty), a Not prefix for deleted messages, and the subject. Subjects of 50
					// characters or more are cut to 50 and followed by ..., so a 60-character
					// subject shows 53 characters.
					item.Text = string.Format("{0}: {1} - {2}: {3}  -  ({4}{5})\n\r{6}: {7}",
						Strings.DateTime, message.ReceivedDate.ToString(Frame.CurrentUICultureInfo),
						Strings.Sender, message.FromAddress.IsNullOrTrimmedEmpty() ? message.Sender : message.FromAddress,
						message.Deleted ? "{0} ".FormatPlaceHolders(Strings.Not) : null, Strings.VisibleOnIPhone, Strings.Subject,
						message.Subject.IsNullOrTrimmedEmpty() || message.Subject.Length < 50 ? message.Subject : string.Format("{0}...", message.Subject.Substring(0, 50)));

					// Unread messages are bold; this line sets the final font from Read.
					item.Font = new Font(item.Font.FontFamily, item.Font.Size, message.Read ? FontStyle.Regular : FontStyle.Bold);
						
					item.Tag = message;

					// Each item carries its own handlers for the tool tip, the detail view and
					// resizing.
					item.ItemHover += CollapsibleItem_ItemHover;
					item.ItemClicked += EmailListItem_ItemClicked;
					item.Collapsed += CollapsibleItem_CollapsedOrExpanded;
					item.Expanded += CollapsibleItem_CollapsedOrExpanded;

					Trace.WriteLine(null, TraceLevel.Verbose, "Add item to listview");
					EmailListview.Items.Add(item);
				}

				Sorter.SortColumn = 1;
				Sorter.Order = SortOrder.Descending;

				// Both lists are sorted by the current culture, ignoring case, before they are
				// appended. Existing combo entries are kept, so across a batch the combo holds
				// each mailbox's sorted run in turn.
				recepientList.Sort(StringComparer.Create(Frame.CurrentCultureInfo, true));
				foreach (var recepientMail in recepientList)
					if (!RecipientComboBox.Items.Contains(recepientMail))
						RecipientComboBox.Items.Add(recepientMail);

				senderList.Sort(StringComparer.Create(Frame.CurrentCultureInfo, true));
				foreach (var senderMail in senderList)
					if (!SenderComboBox.Items.Contains(senderMail))
						SenderComboBox.Items.Add(senderMail);
			}
			catch (IOException ex)
			{
				// IO errors are only warnings; items added so far stay in the list.
				Trace.WriteLine(null, TraceLevel.Warning, ex);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(null, TraceLevel.Error, ex);
			}
			finally
			{
				if (!multiUpdate)
				{
					EmailListview.LoadingProgress.Visible = false;
					EmailListview.EndUpdate();
					EmailListview.ResumeLayout();

					MessagesCountLabel.Text = Strings.MessagesFound.FormatPlaceHolders(EmailListview.Items.Count);
					if (EmailListview.Items.Count > 0)
					{
						EmailListview.WaitingText = Strings.NonMessageAccountSelected;
						EmailListview.ShowWaitingText = false;
					}

					OnLoaded(EventArgs.Empty);
					Cursor = Cursors.Default;
				}
			}
			Trace.WriteLine(null, TraceLevel.Verbose, "FillListView EmailListView2 <-");
		}
		
		/// <summary>
		/// Collapse or Collapsed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CollapsibleItem_CollapsedOrExpanded(object sender, CollapsibleListItemEventArgs e)
		{
			ResizeCollapsibleItemContainer();
		}
		
		/// <summary>
		/// Save the email to the target directory.
		/// </summary>
		/// <param name="node">The email folder to save.</param>
		/// <param name="format">Format exchange option <see cref="EmailControl.ExportFormat"/></param>
		/// <param name="overwrite">Overwrite the file.</param>
		private void ExportEmails(TreeNode node, ExportFormat format, bool overwrite)
		{
			// Exports every mailbox under the node. Formats other than Outlook ask for a folder
			// first, and cancelling returns before anything is written. For Outlook no folder
			// dialog is shown, and destination takes the dialog's last path, which the Outlook
			// writer does not use.
			if (node == null)
				return;

			// Exchange folder nodes export the mailbox matched to their helper; a helper that was
			// never matched counts as untagged here.
			var selectedMailbox = node.Tag as IMailbox ?? (node.Tag is ExchangeHelper ? ((ExchangeHelper)node.Tag).MailBox : null);
			// An untagged node, such as the root, exports every mailbox; an Exchange helper exports its own.
			var nodeTagMailboxes = selectedMailbox == null ? Mailboxes : Array.FindAll(Mailboxes, mailboxInt => mailboxInt.Url.StartsWith(selectedMailbox.Url));

			string destination;
			if (format == ExportFormat.Microsoft_Outlook || DownloadDialog.ShowDialog(this) == DialogResult.OK)
				destination = DownloadDialog.SelectedPath;
			else
				return;

			// For Outlook, one application and one folder choice serve every mailbox, as for the
			// checked mails. Cancelling the folder choice or a COM failure aborts without a message.
			var destinationFolder = new MSOutlookExportForm.OutlookFolder { Folder = Outlook.OlDefaultFolders.olFolderOutbox };
			Outlook.Application olkApp = null;
			Outlook.NameSpace olkNamespace = null;
			if (format == ExportFormat.Microsoft_Outlook)
				try
				{
					olkApp = new Outlook.ApplicationClass();
					olkNamespace = olkApp.GetNamespace("MAPI");
					var msOutlookExportForm = new MSOutlookExportForm(Frame);
					destinationFolder = msOutlookExportForm.ShowDialog(this);
					if (msOutlookExportForm.DialogResult != DialogResult.OK)
						return;
				}
				catch (Exception ex)
				{
					Trace.WriteLine(this, TraceLevel.Error, ex);
					return;
				}
	     
			try 
			{
				foreach (var mailbox in nodeTagMailboxes)
				{
					if (mailbox.EmailAddress.IsNullOrTrimmedEmpty())
						continue;
					
					// A root export keeps accounts apart. With destination C:\Out, address a@x and
					// folder INBOX, files go to C:\Out\a@x\INBOX, while a node export writes to
					// C:\Out\INBOX.
					var destinationDir = selectedMailbox == null ? Path.Combine(Path.Combine(destination, mailbox.EmailAddress), mailbox.Folder ?? string.Empty) :
																Path.Combine(destination, mailbox.Folder ?? string.Empty);

					ExportEmails(mailbox, format, destinationDir, overwrite, olkApp, olkNamespace, destinationFolder);
				}

				// Shown once after all mailboxes. Errors inside the per-mailbox export are logged
				// there and do not prevent this message.
				MessageBox.Show(this, Strings.DownloadSuccessed, Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (ArgumentNullException ex)
			{
				Trace.WriteLine(this, TraceLevel.Warning, ex);
			}
		}

		/// <summary>
		/// Save the email to the target directory.
		/// </summary>
		private void ExportEmails(IMailbox mailbox, ExportFormat format, string destinationDir, bool? overwrite, Outlook.Application olkApp, Outlook.NameSpace olkNamespace, MSOutlookExportForm.OutlookFolder destinationFolder)
		{
			// Exports one mailbox's messages in the chosen format. Any failure, including the
			// directory check, is logged and ends this mailbox only, so the caller goes on with
			// the next one.
			if (mailbox == null)
				return;

			try
			{
				// Outlook exports use the caller's application and folder choice; the others need a directory.
				if (format != ExportFormat.Microsoft_Outlook && destinationDir.IsNullOrTrimmedEmpty())
					throw new ArgumentNullException("destinationDir", Strings.SelectDestinationFolder);

				// Messages are read again from the device here, not taken from the list.
				var messages = Frame.IDevice.GetMailMessages(mailbox, false);
				if (messages == null)
					return;

				foreach (var message in messages)
				{
					// File_Copy passes multiCopy true, so messages whose file is gone from the
					// device are skipped without a notice.
					if (format == ExportFormat.Microsoft_Outlook)
						CreateMSOLK_Mail(message, olkApp, olkNamespace, destinationFolder);
					else if (format == ExportFormat.Text_Format)
						CreateText_Mail(message, destinationDir, null, overwrite);
					else
						CopyOriginal_Mail(mailbox, message, destinationDir, true);
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(this, TraceLevel.Error, ex);
			}
		}

		/// <summary>
		/// Export emails
		/// </summary>
		private void ExportEmails(ICollection<CollapsibleListItem> emailItems, ExportFormat format)
		{
			// Entry point for the item-level commands. An empty collection gets a notice;
			// otherwise the format picks one of three batch writers, and their errors are logged
			// here.
			if (emailItems == null)
				throw new ArgumentNullException("emailItems", "The parameter 'emailItems' can not be null.");

			if (emailItems.Count == 0)
			{
				MessageBox.Show(this, Strings.NonFilesSelected, Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			try
			{
				if (format == ExportFormat.Microsoft_Outlook)
					CreateMSOLK_Mails(emailItems);
				else if (format == ExportFormat.Text_Format)
					CreateText_Mails(emailItems);
				else
					CopyOriginal_Mails(emailItems);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(this, TraceLevel.Error, ex);
			}
		}

		/// <summary>
		/// Create ms outlook email items.
		/// </summary>
		/// <param name="emailItems"></param>
		private void CreateMSOLK_Mails(IEnumerable<CollapsibleListItem> emailItems)
		{
			try
			{
				// One Outlook instance and one folder choice serve all selected items. Cancelling the
				// choice exports nothing. A failure on one item is logged and the rest still export.
				var olkApp = new Outlook.ApplicationClass();
				var olkNamespace = olkApp.GetNamespace("MAPI");
				var msOutlookExportForm = new MSOutlookExportForm(Frame);
				var destinationFolder = msOutlookExportForm.ShowDialog(this);
				if (msOutlookExportForm.DialogResult != DialogResult.OK)
					return;

				// Items without a message tag are skipped.
				foreach (var emailItem in emailItems)
				{
					var mailMessage = emailItem.Tag as IMailMessage;
					if (mailMessage == null)
						continue;
					
					try
					{
						CreateMSOLK_Mail(mailMessage, olkApp, olkNamespace, destinationFolder);
					}
					catch (Exception ex)
					{
						Trace.WriteLine(this, TraceLevel.Error, ex);
					}
				}
			}
			catch (InvalidComObjectException ex)
			{
				Trace.WriteLine(this, TraceLevel.Error, ex);
			}
		}

		/// <summary>
		/// Create ms olk mail
		/// </summary>
		/// <param name="message"></param>
		/// <param name="olkApp"></param>
		/// <param name="olkNamespace"></param>
		/// <param name="destinationFolder"></param>
		private void CreateMSOLK_Mail(IMailMessage message, Outlook.Application olkApp, Outlook.NameSpace olkNamespace, MSOutlookExportForm.OutlookFolder destinationFolder)
		{
			// Creates one plain-text Outlook mail item from the message and moves it into the
			// chosen default folder. A missing application or namespace is created here, so the
			// method also works without the batch setup. Recipient, subject and body are copied;
			// sender and received date are not set.
			if (message == null)
				return;

			try
			{
				if (olkApp == null)
					olkApp = new Outlook.ApplicationClass();

				if (olkNamespace == null)
					olkNamespace = olkApp.GetNamespace("MAPI");

				if (olkNamespace == null)
					return;

				var mailItem = (Outlook.MailItem)olkApp.CreateItem(Outlook.OlItemType.olMailItem);
				mailItem.To = message.ToAddress;
				mailItem.Subject = message.Subject;
				mailItem.Body = message.Body;
				mailItem.BodyFormat = Outlook.OlBodyFormat.olFormatPlain;
				// The read state comes from the folder choice, not from the message.
				mailItem.UnRead = !destinationFolder.IsRead;
				mailItem.Move(olkNamespace.GetDefaultFolder(destinationFolder.Folder));
			}
			catch (Exception ex)
			{
				Trace.WriteLine(this, TraceLevel.Error, ex);
			}
		}

		/// <summary>
		/// Create emails in text format from the selected email items.
		/// </summary>
		/// <param name="emailItems">The selected email items to create email from.</param>
		private void CreateText_Mails(ICollection<CollapsibleListItem> emailItems)
		{
			// One item asks for a file name, starting from EmailExport.eml. Several items ask for
			// a folder, and each file gets a name built from its received time. Cancelling either
			// dialog returns before anything is written, and existing files are overwritten.
			string targetDirectory;
			string targetFile = null;

			DownloadFileDialog.Filter = Strings.EmailFilter;
			DownloadFileDialog.FileName = "EmailExport.eml";
			if (emailItems.Count == 1 && DownloadFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				targetDirectory = Path.GetDirectoryName(DownloadFileDialog.FileName);
				targetFile = Path.GetFileName(DownloadFileDialog.FileName);
			}
			else if (emailItems.Count > 1 && DownloadDialog.ShowDialog(this) == DialogResult.OK)
				targetDirectory = DownloadDialog.SelectedPath;
			else
				return;

			foreach (var emailItem in emailItems)
				CreateText_Mail(emailItem.Tag as IMailMessage, targetDirectory, targetFile, true);
		}

		/// <summary>
		/// Create email in text format from the passed email item.
		/// </summary>
		/// <param name="message">The message to create email from.</param>
		/// <param name="destinationDir">Destination directory of the message.</param>
		/// <param name="destinationFile">Destination file name of the message.</param>
		/// <param name="overwrite">Overwrite the file.</param>
		private void CreateText_Mail(IMailMessage message, string destinationDir, string destinationFile, bool? overwrite)
		{
			// Writes one message as an .eml file, creating the directory when it is missing. Null
			// messages and blank directories are ignored; IO and address format errors become
			// warnings.
			if (message == null || destinationDir.IsNullOrTrimmedEmpty())
				return;

			if (!Directory.Exists(destinationDir))
				Directory.CreateDirectory(destinationDir);

			try
			{
				// The sender falls back from FromAddress to Sender, and the recipient from
				// ToAddress to To. System.Net.Mail throws FormatException for addresses it cannot
				// parse, which is caught below.
				var mailMsg = new MailMessage(message.FromAddress ?? message.Sender, message.ToAddress ?? message.To,
												message.Subject, message.Body);

				if (!message.Cc.IsNullOrTrimmedEmpty())
					mailMsg.CC.Add(message.CcAddress);
				// Encoding.GetEncoding looks up the stored encoding name; an unknown name throws
				// and lands in the general catch.
				if (!message.Encoding.IsNullOrTrimmedEmpty())
					mailMsg.BodyEncoding = Encoding.GetEncoding(message.Encoding);
				mailMsg.IsBodyHtml = message.IsBodyHtml;

				// Without a given name, the file is named after the received time, with two-digit
				// month, day, hour, minute and second. For 5 March 2011 09:07:04 the name starts
				// 20110305_090704, followed by a dot, a millisecond part and .eml.
				if (destinationFile == null)
					destinationFile = string.Format("{0}{1}{2}_{3}{4}{5}.{6}.eml", message.ReceivedDate.Year,
																						message.ReceivedDate.Month >= 10
																						? message.ReceivedDate.Month.ToString(Frame.UserSettings.CultureUIInfo)
																						: string.Format("0{0}", message.ReceivedDate.Month),
																						message.ReceivedDate.Day >= 10
																						? message.ReceivedDate.Day.ToString(Frame.UserSettings.CultureUIInfo)
																						: string.Format("0{0}", message.ReceivedDate.Day),
																						message.ReceivedDate.Hour >= 10
																						? message.ReceivedDate.Hour.ToString(Frame.UserSettings.CultureUIInfo)
																						: string.Format("0{0}", message.ReceivedDate.Hour),
																						message.ReceivedDate.Minute >= 10
																						? message.ReceivedDate.Minute.ToString(Frame.UserSettings.CultureUIInfo)
																						: string.Format("0{0}", message.ReceivedDate.Minute),
																						message.ReceivedDate.Second >= 10
																						? message.ReceivedDate.Second.ToString(Frame.UserSettings.CultureUIInfo)
																						: string.Format("0{0}", message.ReceivedDate.Second),
																						message.ReceivedDate.Millisecond >= 1000
																						? message.ReceivedDate.Millisecond >= 100
																							? message.ReceivedDate.Millisecond >= 10
																								? message.ReceivedDate.Millisecond.ToString(Frame.UserSettings.CultureUIInfo)
																								: string.Format("000{0}", message.ReceivedDate.Millisecond)
																							: string.Format("00{0}", message.ReceivedDate.Millisecond)
																						: string.Format("0{0}", message.ReceivedDate.Millisecond));


				// Overwrite counts as false when null is passed.
				mailMsg.Save(Path.Combine(destinationDir, destinationFile), overwrite ?? false);
			}
			catch (IOException ex)
			{
				Trace.WriteLine(this, TraceLevel.Warning, ex);
			}
			catch (FormatException ex)
			{
				Trace.WriteLine(null, TraceLevel.Warning, ex, Strings.WrongEmailFormat.FormatPlaceHolders(message.Sender));
			}
			catch (Exception ex)
			{
				Trace.WriteLine(null, TraceLevel.Error, ex);
			}
		}

		/// <summary>
		/// Copy the email db to the target directory.
		/// </summary>
		/// <param name="emailItems"></param>
		private void CopyOriginal_Mails(IEnumerable<CollapsibleListItem> emailItems)
		{
			// Downloads the stored file of each checked message into one chosen folder. Each
			// missing file raises its own notice, because multiCopy is false.
			IMailbox currentMailbox = null;

			DownloadFileDialog.Filter = Strings.EmailFilter;
			string destinationDir;
			if (DownloadDialog.ShowDialog(this) == DialogResult.OK)
				destinationDir = DownloadDialog.SelectedPath;
			else
				return;

			if (!Directory.Exists(destinationDir))
				Directory.CreateDirectory(destinationDir);

			foreach (var emailItem in emailItems)
			{
				var message = emailItem.Tag as IMailMessage;
				if (message == null) continue;
				
				// The mailbox lookup is reused while consecutive messages share a MailboxID, so
				// each run of messages from one mailbox costs one search.
				if (currentMailbox == null || currentMailbox.ID != message.MailboxID)
					currentMailbox = Array.Find(Mailboxes, mailboxInt => mailboxInt.ID == message.MailboxID);
				
				// A message whose mailbox is not in Mailboxes gets a null mailbox, and
				// CopyOriginal_Mail skips it.
				CopyOriginal_Mail(currentMailbox, message, destinationDir, false);
			}
		}

		/// <summary>
		/// Copy the original file to the destination.
		/// </summary>
		/// <param name="message"></param>
		/// <param name="mailbox"></param>
		/// <param name="destinationDir"></param>
		private void CopyOriginal_Mail(IMailbox mailbox, IMailMessage message, string destinationDir, bool multiCopy)
		{
			// Downloads the message file from the mailbox's device path when it still exists. A
			// missing file shows a notice only for single copies; bulk exports skip it quietly.
			if (message == null || mailbox == null)
				return;
					
			var filePath = message.GetMessageFilePath(mailbox);
			if (Frame.IDevice.Exists(filePath))
				DownloadFile(filePath, destinationDir, true, true);
			else 
				if (!multiCopy)
					MessageBox.Show(this, Strings.EmailNoLongerOnIPhone.FormatPlaceHolders(message.ReceivedDate.ToString(Frame.CurrentUICultureInfo)), Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// Check or uncheck the list views check boxes.
		/// </summary>
		/// <param name="state">Sets the check box state</param>
		private void CheckListItems(CheckState state)
		{
			// Sets every list item to the given state, which decides what CheckedItems returns for
			// export and delete.
			foreach (var item in EmailListview.Items)
				item.CheckboxCheckState = state;
		}

		/// <summary>
		/// Switches the menu state into on/off ation state.
		/// </summary>
		/// <param name="disable">If toggle is on true else fals.</param>
		private void InAction(bool disable)
		{
			// Enables or disables every command and criterion control together. Callers pair true
			// and false in try/finally, and the message list itself is not touched.
			DownloadButton.Enabled = !disable;
			AccountTreeView.Enabled = !disable;
			SearchButton.Enabled = !disable;
			ResetSearchCriteriaButton.Enabled = !disable;
			MessagesContextMenuStrip.Enabled = !disable;
			MailboxesTreeContextMenu.Enabled = !disable;
			ReadCheckBox.Enabled = !disable;
			DeletedCheckBox.Enabled = !disable;
			ReceiveDateTimePicker.Enabled = !disable;
			SendDateTimePicker.Enabled = !disable;
			SubjectTextBox.Enabled = !disable;
			RecipientComboBox.Enabled = !disable;
			ContactComboBox.Enabled = !disable;
			BodyTextTextBox.Enabled = !disable;
			SenderComboBox.Enabled = !disable;
		}

		/// <summary>
		/// Resizes the collapsible item container height.
		/// </summary>
		private void ResizeCollapsibleItemContainer()
		{
			// Only the first selected item is resized. When the form is 600 pixels high or less,
			// the item gets 280; above that it grows with the form, so at 800 it becomes 280 + 800
			// - 600 - 20 = 460.
			if (EmailListview.SelectedItems == null || EmailListview.SelectedItems.Count == 0) return;
				
			if (Frame.Form.Height <= 600)
				EmailListview.SelectedItems[0].Height = 280;
			else
				EmailListview.SelectedItems[0].Height = 280 + Frame.Form.Height - 600 - 20;
			EmailListview.SelectedItems[0].Refresh();
		}
		
		/// <summary>
		/// Get the message body without the iphone specific encoding added.
		/// </summary>
		/// <param name="message">The message to get the clean text from.</param>
		/// <returns></returns>
		private string GetCleanedPlainMessageBody(IMailMessage message)
		{
			// Drops everything up to the last X-Apple-Content-Length: header plus six more
			// characters. With the marker at index 100, the body starts at 100 + 23 + 6 = 129. A
			// marker at index 0 is left in place.
			var body = message.Body;
			if (!body.IsNullOrTrimmedEmpty())
			{
				var startseperator = body.LastIndexOf("X-Apple-Content-Length:", StringComparison.InvariantCultureIgnoreCase);
				body = startseperator > 0 ? body.Substring(startseperator + "X-Apple-Content-Length:".Length + 6) : body;
			}

			// A body whose encoding is Undefined is wrapped in the localized encoded-content error
			// text.
			if (message.ContentEncoding != ContentEncoding.None && message.ContentEncoding == ContentEncoding.Undefined)
				body = Strings.ERROR_EmailContentEncoded.FormatPlaceHolders(body);

			return body;
		}
		#endregion
	}
}
