/*
 * A user control that shows three navigation entries in a borderless tree view inside a header
 * panel, with text drawn from localized strings. When the selection changes, the AfterSelect
 * handler raises OnShowControl with an area number so the host can switch what it shows. The host
 * can also move the selection through SelectTreeItem, NavigateUp and NavigateDown, and these raise
 * the same notification.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Evrefen.OffCommon;
using Evrefen.Common;

using TD.Eyefinder;
using TD.SandBar;

namespace Evrefen.Publisher.Controls
{
	internal class Menu : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Backing delegate for OnShowControl. It stays null until a handler subscribes, so
		/// tvwAreas_AfterSelect checks it before calling.
		/// </summary>
		private event ShowControlHandler showControlHandler = null;
		private TD.Eyefinder.HeaderControl headerMenu;
		private System.Windows.Forms.TreeView tvwAreas;
    private System.Windows.Forms.ImageList iml16;
		private System.ComponentModel.IContainer components;

		internal event ShowControlHandler OnShowControl
		{
			add
			{
				showControlHandler += value;
			}
			remove
			{
				showControlHandler -= value;
			}
		}

		internal Byte SelectTreeItem
		{
			set
			{
				// Positions at or past the node count are ignored and leave the current selection
				// unchanged.
				if(value < tvwAreas.Nodes.Count)
				{
					tvwAreas.SelectedNode = tvwAreas.Nodes[value];
				}
			}
		}

		internal Menu()
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			// Must run after InitializeComponent, because it adds nodes to tvwAreas, which that
			// method creates.
			MyInitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
			// Runs on every call, whether or not disposing is set.
			GC.SuppressFinalize(this);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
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
      this.headerMenu.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) |
        System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
      this.headerMenu.Controls.Add(this.tvwAreas);
      this.headerMenu.HeaderFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.headerMenu.HeaderStyle = TD.Eyefinder.HeaderStyle.Large;
      this.headerMenu.Location = new System.Drawing.Point(8, 8);
      this.headerMenu.Name = "headerMenu";
      this.headerMenu.Size = new System.Drawing.Size(120, 202);
      this.headerMenu.TabIndex = 2;
      this.headerMenu.Text = "headerMenu";
      // 
      // tvwAreas
      // 
      this.tvwAreas.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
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

		private void MyInitializeComponent()
		{
			TreeNode	node = null;

			node = new TreeNode(Language.GetString(10003).Replace("&", ""), 0, 0);
			tvwAreas.Nodes.Add(node);
			node = new TreeNode(Language.GetString(10004).Replace("&", ""), 1, 1);
			tvwAreas.Nodes.Add(node);
			node = new TreeNode(Language.GetString(10011).Replace("&", ""), 2, 2);
			tvwAreas.Nodes.Add(node);
			SetCultureInfo();
		}

		private void SetCultureInfo()
		{
			headerMenu.Text = Language.GetString(10006);
		}

		private void tvwAreas_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if(showControlHandler != null)
			{
				// The host receives a one-based area number taken from the node's image index, so
				// nodes must keep image indexes 0, 1, 2 in list order; the first entry sends 1,
				// the third sends 3.
				showControlHandler((Byte) (e.Node.ImageIndex + 1));
			}
		}

		internal void NavigateUp()
		{
			this.Focus();
			if(tvwAreas.VisibleCount > 0 && tvwAreas.SelectedNode != null && tvwAreas.SelectedNode.PrevNode != null)
			{
				// At the first entry the selection stays where it is; it does not wrap.
				tvwAreas.SelectedNode = tvwAreas.Nodes[tvwAreas.SelectedNode.Index].PrevNode;
			}
		}

		internal void NavigateDown()
		{
			this.Focus();
			if(tvwAreas.VisibleCount > 0 && tvwAreas.SelectedNode != null && tvwAreas.SelectedNode.NextNode != null)
			{
				tvwAreas.SelectedNode = tvwAreas.Nodes[tvwAreas.SelectedNode.Index].NextNode;
			}
		}

		private void Menu_MouseHover(object sender, System.EventArgs e)
		{
			// Resets the pointer to the default arrow whenever it rests over the control or over
			// its tree view.
			this.Cursor = Cursors.Default;
		}
	}
}
