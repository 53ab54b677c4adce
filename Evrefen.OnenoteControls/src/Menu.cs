/*
 * Shows a header with a borderless tree of settings pages and reports which page to show. Choosing
 * a node by mouse, through SelectTreeItem, or through NavigateUp and NavigateDown changes the
 * selection, and AfterSelect then raises OnShowControl with a page number taken from the node's
 * image index.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Evrefen.OffCommon;
using Evrefen.Common;

namespace Evrefen.Onenote.Controls
{
	/// <summary>
	/// Side menu of settings pages. Selecting a node raises OnShowControl with that page's number.
	/// </summary>
	internal class Menu : System.Windows.Forms.UserControl
	{
        private System.Windows.Forms.ImageList iml16;
		private System.ComponentModel.IContainer components;
		private TD.Eyefinder.HeaderControl headerMenu;
		private System.Windows.Forms.TreeView tvwAreas;
		/// <summary>
		/// Backing delegate for the explicit event accessors; AfterSelect invokes it directly and
		/// skips the call when nobody is subscribed.
		/// </summary>
		private ShowControlHandler _onShowControl = null;

		internal event ShowControlHandler OnShowControl
		{
			add{ _onShowControl += value; }
			remove{ _onShowControl -= value; }
		}

		internal byte SelectTreeItem
		{
			set
			{
				// An index at or past the node count is ignored, so the current selection stays.
				if(value < this.tvwAreas.Nodes.Count)
				{
					this.tvwAreas.SelectedNode = this.tvwAreas.Nodes[(int)value];
				}
			}
		}

		#region COM-Support

		internal Menu()
		{
			InitializeComponent();
			MyInitializeComponent();
		}

		protected override void Dispose(bool disposing )
		{
			if(disposing)
				if(components != null)
					components.Dispose();
			base.Dispose(disposing);
			GC.SuppressFinalize(this);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Menu));
			this.headerMenu = new TD.Eyefinder.HeaderControl();
			this.tvwAreas = new System.Windows.Forms.TreeView();
			this.iml16 = new System.Windows.Forms.ImageList(this.components);
			this.headerMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// headerMenu
			// 
			this.headerMenu.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.headerMenu.Controls.Add(this.tvwAreas);
			this.headerMenu.HeaderFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.headerMenu.HeaderStyle = TD.Eyefinder.HeaderStyle.Primary;
			this.headerMenu.Location = new System.Drawing.Point(8, 8);
			this.headerMenu.Name = "headerMenu";
			this.headerMenu.Size = new System.Drawing.Size(120, 202);
			this.headerMenu.TabIndex = 2;
			this.headerMenu.Text = "headerMenu";
			// 
			// tvwAreas
			// 
			this.tvwAreas.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.tvwAreas.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tvwAreas.FullRowSelect = true;
			this.tvwAreas.HideSelection = false;
			this.tvwAreas.ImageList = this.iml16;
			this.tvwAreas.Indent = 19;
			this.tvwAreas.ItemHeight = 20;
			this.tvwAreas.Location = new System.Drawing.Point(0, 24);
			this.tvwAreas.Name = "tvwAreas";
			this.tvwAreas.Scrollable = false;
			this.tvwAreas.ShowLines = false;
			this.tvwAreas.ShowPlusMinus = false;
			this.tvwAreas.ShowRootLines = false;
			this.tvwAreas.Size = new System.Drawing.Size(120, 176);
			this.tvwAreas.TabIndex = 2;
			this.tvwAreas.MouseHover += new System.EventHandler(this.Menu_MouseHover);
			this.tvwAreas.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvwAreas_AfterSelect);
			// 
			// iml16
			// 
			this.iml16.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.iml16.ImageSize = new System.Drawing.Size(16, 16);
			this.iml16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("iml16.ImageStream")));
			this.iml16.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// Menu
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.headerMenu);
			this.Name = "Menu";
			this.Size = new System.Drawing.Size(136, 216);
			this.MouseHover += new System.EventHandler(this.Menu_MouseHover);
			this.headerMenu.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region internal stuff

		/// <summary>
		/// Adds two nodes with image indexes 0 and 1, so they report pages 1 and 2; the &amp;
		/// characters are stripped from the localized labels.
		/// </summary>
		private void MyInitializeComponent()
		{
			TreeNode node = null;

			node = new TreeNode(Language.GetString(10003).Replace("&", ""), 0, 0);
			this.tvwAreas.Nodes.Add(node);

			node = new TreeNode(Language.GetString(10004).Replace("&", ""), 1, 1);
			this.tvwAreas.Nodes.Add(node);
			this.SetCultureInfo();
		}

		private void SetCultureInfo()
		{
			this.headerMenu.Text = Language.GetString(10006);
		}

		private void tvwAreas_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if(_onShowControl != null)
			{
				// The page number is the node's image index plus one: image 0 gives page 1, and
				// image 1 gives page 2. Changing a node's image changes which page listeners are
				// asked to show.
				_onShowControl((byte)(e.Node.ImageIndex+1));
			}
		}
		#endregion

		#region internal interface
		internal void NavigateUp()
		{
			this.Focus();

			// Nothing happens when the tree is empty, when nothing is selected, or when the first
			// node is already selected.
			if(this.tvwAreas.VisibleCount > 0 && tvwAreas.SelectedNode != null && tvwAreas.SelectedNode.PrevNode != null)
			{
				// This moves the selection, which raises AfterSelect and so also OnShowControl.
				tvwAreas.SelectedNode = tvwAreas.Nodes[tvwAreas.SelectedNode.Index].PrevNode;
			}
		}

		internal void NavigateDown()
		{
			this.Focus();

			// Mirrors NavigateUp and stops at the last node.
			if(this.tvwAreas.VisibleCount > 0 && tvwAreas.SelectedNode != null && tvwAreas.SelectedNode.NextNode != null)
			{
				tvwAreas.SelectedNode = tvwAreas.Nodes[tvwAreas.SelectedNode.Index].NextNode;
			}
		}
		#endregion

        private void Menu_MouseHover(object sender, EventArgs e)
        {
            // Hovering over the control or the tree resets the cursor to the default arrow.
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }
    }
}
