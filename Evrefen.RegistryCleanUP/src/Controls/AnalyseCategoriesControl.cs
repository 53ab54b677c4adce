/*
 * A WinForms user control that lists scan categories in a checkable list view with three columns:
 * the category name, a small embedded PictureBox, and an error count. Initialize builds the rows.
 * Checking a row creates a blink timer for its category, and unchecking removes it.
 * CurrentScanCategory puts an arrow on a row and starts that timer, which keeps showing and
 * clearing the arrow. AddErrorCount stops the timer, sets a finish image and appends the count,
 * and Reset stops every timer and removes the counts. Calls made from other threads are passed to
 * the list's UI thread with Invoke.
 */
#region + Using Directives

using Evrefen.Common;
using Evrefen.Controls;
using Evrefen.Controls.Forms.Themes;
using Evrefen.Registry;
using Evrefen.Registry.Data;
using Evrefen.RegistryCleanUP.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Trace = Evrefen.Common.Trace;

#endregion + Using Directives

namespace Evrefen.RegistryCleanUP.Controls
{
	public class AnalyseCategoriesControl : UserControl
	{
		#region constants
		/// <summary>
		/// Index of the middle column, which holds the per-row PictureBox. Column 0 is the name and
		/// column 2 is the error count.
		/// </summary>
		private const int	EMBEDDED_CONTROL_COLUMN = 1;
		#endregion

		#region constructors

		public AnalyseCategoriesControl	()
		{
            InitializeComponent			();

			_workingTimerList	= new Dictionary<Category, WorkingTimerHandler >	();

            ThemeManager.SchemeChanged	+= new EventHandler	( ThemeManager_SchemeChanged );

			mnuSelectAll.Text		= Resources.strings.SelectAll;
			mnuUnselectAll.Text		= Resources.strings.UnselectAll;

			// Applies the current theme colours at once, because the event only fires on later
			// changes. The handler ignores both arguments, so nulls are fine here.
			ThemeManager_SchemeChanged (null, null);
		}
		#endregion

		#region events

		/// <summary>
		/// Raised with the first selected row's category, except while the right mouse button is
		/// held down.
		/// </summary>
		[Category( "Behavior" )]
		[Description( "Tritt ein, wenn ein neues Element der Kategorieliste selektiert wird." )]
		[DefaultValue( null )]
		public event EventHandler<CategoryEventArgs> SelectedIndexChanged;

		#endregion

		#region properties

		public System.Collections.ObjectModel.ReadOnlyCollection<Category> SelectedCategories
		{
			// Relies on each checked item's Tag being a Category, as Initialize sets it.
			get	{ return ((from ListViewItem item in lvwCategories.CheckedItems select (Category)item.Tag)).ToList().AsReadOnly(); }
		}

		#endregion

        #region methods

		public void Initialize( IEnumerable<Category> categoryList )
        {
			// A null list leaves the existing rows untouched; any other list clears the rows and
			// rebuilds them.
			if(categoryList==null)
			{
				return;
			}
			lvwCategories.Items.Clear();
			// j is the row index, so each PictureBox is embedded in row j of column 1.
			int j = 0;
			foreach (var category in categoryList)
			{
				var lvi = 
				new ListViewItem
					{
						Text		= category.Name,
						ImageIndex  = category.Icon_ID,
						Checked		= true,
						Tag			= category
					};
				// Fills column 1 so each row starts with two subitems; AddErrorCount later appends
				// the count as the third, at index 2.
				lvi.SubItems.Add( string.Empty );
				lvwCategories.Items.Add(lvi );
				lvwCategories.AddEmbeddedControl(new PictureBox(), EMBEDDED_CONTROL_COLUMN, j);
				j++;
			}
        }


		public void RefreshListText(IEnumerable<Category> categoryList)
		{
			if(categoryList==null)
			{
				return;
			}
			foreach(var category in categoryList)
			{
				foreach (ListViewItem lvwItem in lvwCategories.Items)
				{
					// Rows are matched by ImageIndex equal to Icon_ID rather than by reference,
					// and only the first match is updated.
					if (lvwItem.ImageIndex == category.Icon_ID)
					{
						lvwItem.Text = category.Name;
						lvwItem.Tag = category;
						// Two subitems means no count has been added yet, so only the name and tag
						// change.
						if(lvwItem.SubItems.Count == 2)
						{
							break;
						}
						int errors = 0;
						if ( lvwItem.SubItems[2].Tag is int )
						{
							errors = (int)(lvwItem.SubItems[2].Tag);
						}
						// The custom format "#,###.#" turns zero into an empty string, so zero
						// goes through the plain format. For example, 1234 becomes "1,234" in a
						// culture that uses a comma as the group separator.
						lvwItem.SubItems[2].Text = errors > 0 ? string.Format( Resources.strings.AnalysisErrorsFound, errors.ToString( "#,###.#" ) ) : string.Format( Resources.strings.AnalysisErrorsFound, errors);
						break;
					}
				}
			}
		}

		public void AddErrorCount(CategoryErrorEventArgs e)
		{
			if ( e == null || e.Category == null )
			{
				return;
			}

			try
			{
				// Stopping the timer raises ImageChanged with a null image, and DoEvents lets
				// pending messages run before the row is updated.
				if (_workingTimerList.ContainsKey(e.Category))
				{
					var timer = _workingTimerList[e.Category];
					if (timer != null)
					{
						timer.Stop();
						Application.DoEvents();
					}
				}
				int j = 0;
				foreach (ListViewItem lvwItem in lvwCategories.Items)
				{
					if (Object.Equals(lvwItem.Tag, e.Category))
					{
						Control ctrl = lvwCategories.GetControlFromEmbeddedControlList(EMBEDDED_CONTROL_COLUMN, j);
						// When called from a worker thread, the method runs itself again on the
						// control's thread and returns; the synchronous Invoke waits for it to
						// finish.
						if (ctrl.InvokeRequired)
						{
                            ctrl.Invoke(new Action<CategoryErrorEventArgs>(AddErrorCount), new[] { e });
							return;
						}
						// Reuses the row's PictureBox, or creates one and embeds it if the cell
						// holds some other control.
						if (ctrl is PictureBox)
						{
							((PictureBox)ctrl).Image = Properties.Resources.WizardFinish_16;
						}
						else
						{
							ctrl = new PictureBox { Image = Properties.Resources.WizardFinish_16 };
							lvwCategories.AddEmbeddedControl(ctrl, EMBEDDED_CONTROL_COLUMN, j);
						}
						ctrl.Invalidate(true);
						// The raw count goes in Tag so RefreshListText can rebuild the text later.
						var subItem = new ListViewItem.ListViewSubItem { Tag = e.ErrorCount, Text = e.ErrorCount > 0 ? string.Format(Resources.strings.AnalysisErrorsFound, e.ErrorCount.ToString("#,###.#")) : string.Format(Resources.strings.AnalysisErrorsFound, e.ErrorCount) };
						lvwItem.SubItems.Add(subItem);
						break;
					}
					j++;
				}
			}
			catch (Exception ex)
			{
                // Exceptions are logged and not rethrown.
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
		}


        public void Reset	()
        {

			try
			{
				// Stops every blink timer before removing the counts, so no tick changes a row
				// during the reset.
				foreach (var valuePair in _workingTimerList)
				{
					if ( valuePair.Value != null )
					{
						valuePair.Value.Stop();
					}
					Application.DoEvents();
				}
				for(int i = 0; i < lvwCategories.Items.Count; i++ )
				{
					if ( lvwCategories.Items.Count > i && lvwCategories.Items [ i ].SubItems.Count > 2)
					{
						// Removing the count subitem at index 2 lets the next AddErrorCount append
						// its count at index 2 again.
						lvwCategories.Items [ i ].SubItems.RemoveAt( 2 );
					}
				}
			}
			catch ( Exception ex)
			{
				Trace.WriteLine( null, TraceLevel.Error, ex );
			}
        }

		public void Enable(bool enableState)
		{
			// Changing Checked raises ItemChecked, which creates or removes the timers in step.
			foreach (ListViewItem lvwItem in lvwCategories.Items)
			{
				lvwItem.Checked = enableState;
			}
			// Sets a fixed background here in place of the theme colour.
			lvwCategories.BackColor = System.Drawing.Color.WhiteSmoke;
			this.Enabled = enableState;
		}

		public void CurrentScanCategory(CategoryEventArgs e)
        {
			// Categories without a timer, which are the unchecked rows, are ignored.
			if (e == null || e.Category == null || _workingTimerList.ContainsKey(e.Category) == false)
			{
				return;
			}
			var timer = _workingTimerList[e.Category];
			if ( timer == null)
			{
				return;
			}

			try
			{
				int j = 0;
				foreach (ListViewItem lvwItem in lvwCategories.Items)
				{
					if ( Equals( lvwItem.Tag, e.Category))
					{
						var ctrl = lvwCategories.GetEmbeddedControl(EMBEDDED_CONTROL_COLUMN, j) as PictureBox;
						if (ctrl != null && ctrl.InvokeRequired)
						{
							// Called from another thread: runs itself again on the UI thread, then
							// stops here.
							ctrl.Invoke( new Action<CategoryEventArgs>( CurrentScanCategory ), new object[] { e } );
							return;
						}
						if (ctrl != null)
						{
							ctrl.Image = Properties.Resources.Arrow16;
						}
						else
						{
							ctrl = new PictureBox { Image = Properties.Resources.Arrow16 };
							lvwCategories.AddEmbeddedControl(ctrl, EMBEDDED_CONTROL_COLUMN, j);
						}
						ctrl.Invalidate( true );
						break;
					}
					j++;
				}
				// The timer starts after the arrow is set; its first tick comes after 1 ms.
				timer.Start();
			}
			catch (Exception ex)
			{
				Trace.WriteLine(null, TraceLevel.Error, ex);
			}
        }


		protected virtual void OnSelectedIndexChanged(CategoryEventArgs e)
		{
			if ( SelectedIndexChanged != null )
			{
				SelectedIndexChanged ( this, e );
			}
		}

		#region events handling

		private void lvwCategories_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			if (e == null || e.Item == null || ! (e.Item.Tag is Category))
			{
				return;
			}
			var lvwCategory = e.Item.Tag as Category;
			// The timer is unsubscribed before it is dropped, so it no longer updates this list.
			if (e.Item.Checked == false && _workingTimerList.ContainsKey(lvwCategory))
			{
				_workingTimerList[lvwCategory].ImageChanged -= WorkingTimerHandler_ImageChanged;
				_workingTimerList.Remove(lvwCategory);
			}
			else if (e.Item.Checked && ! _workingTimerList.ContainsKey (lvwCategory) )
			{
				// The timer addresses its row by the item's index at the time it was checked.
				var timer = new WorkingTimerHandler(e.Item.Index);
				timer.ImageChanged += WorkingTimerHandler_ImageChanged;
				_workingTimerList.Add(lvwCategory, timer);
			}
		}


		private void WorkingTimerHandler_ImageChanged(object sender, EventArgs<int, Image> e)
		{
			try
			{
				// e.Value is the row index and e.Value2 is the image to show, which is null to
				// clear it.
				var ctrl = lvwCategories.GetEmbeddedControl(EMBEDDED_CONTROL_COLUMN, e.Value) as PictureBox;
				if (ctrl != null && ctrl.InvokeRequired)
				{
                    ctrl.Invoke(new Action<object, EventArgs<int, Image>>(WorkingTimerHandler_ImageChanged), new[] { sender, e });
				}
				if (ctrl != null && ! Equals(ctrl.Image, Properties.Resources.WizardFinish_16))
				{
					ctrl.Image = e.Value2;
					ctrl.Invalidate(false);
				}
			}
			catch (Exception ex)
			{
                // Failures here are logged at Info level only.
                Trace.WriteLine(null, TraceLevel.Info, ex);
            }
		}

		private void ThemeManager_SchemeChanged(object	sender, EventArgs	e)
		{
			BackColor				= ThemeManager.ColorSettings.ClientBackColor;
			lvwCategories.BackColor	= BackColor;
		}

		private void lvwCategories_SelectedIndexChanged(object sender, EventArgs e)
		{
			// A right-click also changes the selection, so the event is held back while the
			// context menu is being opened.
			if ( _showContextMenu || lvwCategories.SelectedItems.Count < 1 )
			{
				return;
			}
			var category = lvwCategories.SelectedItems[0].Tag as Category;
			OnSelectedIndexChanged( new CategoryEventArgs(category) );

		}

		private void mnuSelectAll_Click(object sender, EventArgs e)
		{
			foreach (ListViewItem lvwItem in lvwCategories.Items)
			{
				lvwItem.Checked = true;
			}
		}

		private void mnuUnselectAll_Click(object sender, EventArgs e)
		{
			foreach (ListViewItem lvwItem in lvwCategories.Items)
			{
				lvwItem.Checked = false;
			}
		}

		/// <summary>
		/// True only between a right-button MouseDown and MouseUp on the list.
		/// </summary>
		private bool _showContextMenu;

		private void lvwCategories_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				_showContextMenu = true;
			}
		}

		private void lvwCategories_MouseUp ( object sender, MouseEventArgs e )
		{
			if(e.Button == MouseButtons.Right)
			{
				_showContextMenu = false;
			}
		}
		#endregion

		#region handler

		/// <summary>
		/// Drives the blinking arrow for one row with a Windows Forms timer, whose Tick runs on the
		/// UI thread.
		/// </summary>
		private class WorkingTimerHandler
		{
			private readonly int					_listViewItemIndex;
			private readonly Timer					_timer;

            public event EventHandler<EventArgs<int, Image>> ImageChanged;

			/// <summary>
			/// Calls each subscriber on its own: targets that need invoking are marshalled, and a
			/// subscriber that throws is logged so the others still run.
			/// </summary>
			private void OnImageChanged(EventArgs<int, Image> e)
			{
                var handler = ImageChanged;
                if (handler == null) return;
                foreach (EventHandler<EventArgs<int, Image>> eh in handler.GetInvocationList())
                {
                    var invoke = eh.Target as ISynchronizeInvoke;
                    try
                    {
                        if ((invoke != null) && invoke.InvokeRequired)
                        {
                            invoke.Invoke(eh, new object[] { this, e });
                        }
                        else
                        {
                            eh(this, e);
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, ex);
                    }
                }
			}

			public WorkingTimerHandler(int listViewItemIndex)
			{
				_listViewItemIndex				= listViewItemIndex;
				_showArrowImages				= true;
				_timer							= new Timer {Enabled = false};
				_timer.Tick						+= Timer_Tick;
			}
			/// <summary>
			/// Guards against a tick that runs after Stop has been called.
			/// </summary>
			private bool IsStopped
			{
				get;
				set;
			}

			private void Timer_Tick(object sender, EventArgs e)
			{
				try
				{
					if ( IsStopped )
					{
						return;
					}
					bool showArrowImages = _showArrowImages;
					// The image comes from the current phase: Arrow16 when the flag is true,
					// otherwise null to clear the cell.
					OnImageChanged(new EventArgs<int, Image>(_listViewItemIndex, ( showArrowImages ? Properties.Resources.Arrow16 : null ) ));
					_showArrowImages = !_showArrowImages;
					// The phase is flipped, then the interval is chosen. After Start, the first
					// tick shows the arrow and sets 500 ms; the next clears it and sets 1000 ms.
					// So the arrow shows for 0.5 s and is hidden for 1 s.
					_timer.Interval = IsStopped == false ? ( _showArrowImages ? 1000 : 500 ) : 1;
				}
				catch ( InvalidOperationException ex )
				{
					Trace.WriteLine(null, TraceLevel.Info, ex);
				}
			}

			/// <summary>
			/// The phase of the next tick: true means that tick shows the arrow.
			/// </summary>
			private bool	_showArrowImages;

			public  void Start()
			{
				IsStopped = false;
				_showArrowImages = true;
				// A 1 ms interval makes the first arrow appear almost at once.
				_timer.Interval = 1;
				_timer.Start();
			}

			public void Stop()
			{
				_timer.Stop();
				IsStopped = true;
				_timer.Interval = 1;
				_showArrowImages = false;
				// Clears the row's image so no arrow is left behind once the timer stops.
				OnImageChanged(new EventArgs<int, Image>(_listViewItemIndex, null));

			}
		}
		#endregion

		#region private members

		#region private members for controlling the list
		/// <summary>
		/// Holds one blink timer per checked category; ItemChecked adds and removes the entries.
		/// </summary>
		private readonly Dictionary<Category, WorkingTimerHandler >

											_workingTimerList;
		#endregion

		#endregion

		#endregion


		#region NonPublic Methods

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// ThemeManager's event is static, so without this it would keep a reference to the
			// disposed control and keep calling its handler.
			if (disposing)
				ThemeManager.SchemeChanged -= new EventHandler(ThemeManager_SchemeChanged);
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// A list view that can embed a control in a cell, addressed by column and row.
		/// </summary>
		private Evrefen.Controls.ListViewWithEmbeddedControls lvwCategories;
		private System.Windows.Forms.ColumnHeader colCategoryName;
		private System.Windows.Forms.ImageList imlSmallIcons;
		private System.Windows.Forms.ColumnHeader colCategoryErrors;
		private System.Windows.Forms.ContextMenuStrip cmsListMenu;
		private System.Windows.Forms.ToolStripMenuItem mnuSelectAll;
		private System.Windows.Forms.ToolStripMenuItem mnuUnselectAll;
		private System.Windows.Forms.ColumnHeader colProcessImage;
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AnalyseCategoriesControl));
			this.cmsListMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuSelectAll = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuUnselectAll = new System.Windows.Forms.ToolStripMenuItem();
			this.imlSmallIcons = new System.Windows.Forms.ImageList(this.components);
			this.lvwCategories = new Evrefen.Controls.ListViewWithEmbeddedControls();
			this.colCategoryName = new System.Windows.Forms.ColumnHeader();
			this.colProcessImage = new System.Windows.Forms.ColumnHeader();
			this.colCategoryErrors = new System.Windows.Forms.ColumnHeader();
			this.cmsListMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// cmsListMenu
			// 
			this.cmsListMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSelectAll,
            this.mnuUnselectAll});
			this.cmsListMenu.Name = "cmsListMenu";
			this.cmsListMenu.Size = new System.Drawing.Size(177, 48);
			// 
			// mnuSelectAll
			// 
			this.mnuSelectAll.Name = "mnuSelectAll";
			this.mnuSelectAll.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
			this.mnuSelectAll.Size = new System.Drawing.Size(176, 22);
			this.mnuSelectAll.Text = "Select all";
			this.mnuSelectAll.Click += new System.EventHandler(this.mnuSelectAll_Click);
			// 
			// mnuUnselectAll
			// 
			this.mnuUnselectAll.Name = "mnuUnselectAll";
			this.mnuUnselectAll.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.U)));
			this.mnuUnselectAll.Size = new System.Drawing.Size(176, 22);
			this.mnuUnselectAll.Text = "Unselect all";
			this.mnuUnselectAll.Click += new System.EventHandler(this.mnuUnselectAll_Click);
			// 
			// imlSmallIcons
			// 
			this.imlSmallIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlSmallIcons.ImageStream")));
			this.imlSmallIcons.TransparentColor = System.Drawing.Color.Transparent;
			this.imlSmallIcons.Images.SetKeyName(0, "info_16.ico");
			this.imlSmallIcons.Images.SetKeyName(1, "");
			this.imlSmallIcons.Images.SetKeyName(2, "");
			this.imlSmallIcons.Images.SetKeyName(3, "");
			this.imlSmallIcons.Images.SetKeyName(4, "");
			this.imlSmallIcons.Images.SetKeyName(5, "");
			this.imlSmallIcons.Images.SetKeyName(6, "");
			this.imlSmallIcons.Images.SetKeyName(7, "");
			this.imlSmallIcons.Images.SetKeyName(8, "");
			this.imlSmallIcons.Images.SetKeyName(9, "");
			this.imlSmallIcons.Images.SetKeyName(10, "");
			this.imlSmallIcons.Images.SetKeyName(11, "");
			// 
			// lvwCategories
			// 
			this.lvwCategories.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lvwCategories.BackColor = System.Drawing.Color.WhiteSmoke;
			this.lvwCategories.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lvwCategories.CheckBoxes = true;
			this.lvwCategories.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colCategoryName,
            this.colProcessImage,
            this.colCategoryErrors});
			this.lvwCategories.ContextMenuStrip = this.cmsListMenu;
			this.lvwCategories.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lvwCategories.Location = new System.Drawing.Point(7, 3);
			this.lvwCategories.Name = "lvwCategories";
			this.lvwCategories.Scrollable = false;
			this.lvwCategories.ShowGroups = false;
			this.lvwCategories.Size = new System.Drawing.Size(291, 191);
			this.lvwCategories.SmallImageList = this.imlSmallIcons;
			this.lvwCategories.TabIndex = 12;
			this.lvwCategories.UseCompatibleStateImageBehavior = false;
			this.lvwCategories.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvwCategories_ItemChecked);
			this.lvwCategories.SelectedIndexChanged += new System.EventHandler(this.lvwCategories_SelectedIndexChanged);
			this.lvwCategories.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvwCategories_MouseDown);
			this.lvwCategories.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lvwCategories_MouseUp);
			// 
			// colCategoryName
			// 
			this.colCategoryName.Text = "Category";
			this.colCategoryName.Width = 180;
			// 
			// colProcessImage
			// 
			this.colProcessImage.Text = "";
			this.colProcessImage.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.colProcessImage.Width = 16;
			// 
			// colCategoryErrors
			// 
			this.colCategoryErrors.Text = "Errors";
			this.colCategoryErrors.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.colCategoryErrors.Width = 75;
			// 
			// AnalyseCategoriesControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.Controls.Add(this.lvwCategories);
			this.DoubleBuffered = true;
			this.Name = "AnalyseCategoriesControl";
			this.Size = new System.Drawing.Size(307, 194);
			this.cmsListMenu.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		#endregion
	}
}
