/*
 * A Windows Forms side menu that lists three localized areas in a borderless tree view inside a
 * header panel. Selecting an entry raises OnShowControl with the node's image index plus one.
 * Callers can move the selection with SelectTreeItem, NavigateUp or NavigateDown, and the
 * resulting selection change passes through tvwAreas_AfterSelect.
 */
using Evrefen.OffCommon;
using TD.Eyefinder;
namespace Evrefen.Word.Controls
{
	/// <summary>
	/// Description of MenuWord.
	/// </summary>
	internal class MenuWord : System.Windows.Forms.UserControl
	{
		private Evrefen.OffCommon.ShowControlHandler showControl;
		private HeaderControl headerMenu;
		private System.Windows.Forms.TreeView tvwAreas;
		private System.Windows.Forms.ImageList iml16;
		private System.ComponentModel.IContainer components;

		internal event Evrefen.OffCommon.ShowControlHandler OnShowControl
		{
			add
			{
				// Locking on this serializes subscription changes.
				lock (this)
				{
					showControl += value;
				}
			}
			remove
			{
				lock (this)
				{
					showControl -= value;
				}
			}
		}

		internal byte SelectTreeItem
		{
			set
			{
				// Indexes at or beyond the node count are ignored, leaving the selection
				// unchanged.
				if (value < tvwAreas.Nodes.Count)
					tvwAreas.SelectedNode = tvwAreas.Nodes[value];
			}
		}

		internal MenuWord()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();

			MyInitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
			System.GC.SuppressFinalize(this);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MenuWord));
			this.headerMenu = new HeaderControl();
			this.tvwAreas = new System.Windows.Forms.TreeView();
			this.iml16 = new System.Windows.Forms.ImageList(this.components);
			this.headerMenu.SuspendLayout();
			this.SuspendLayout();
			this.headerMenu.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.headerMenu.Controls.Add(this.tvwAreas);
			this.headerMenu.HeaderFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.headerMenu.HeaderStyle = HeaderStyle.XP;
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
			this.tvwAreas.MouseHover += new System.EventHandler(this.MenuWord_MouseHover);
			this.tvwAreas.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvwAreas_AfterSelect);
			// 
			// iml16
			// 
			this.iml16.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.iml16.ImageSize = new System.Drawing.Size(16, 16);
			this.iml16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("iml16.ImageStream")));
			this.iml16.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// MenuWord
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.headerMenu);
			this.Name = "MenuWord";
			this.Size = new System.Drawing.Size(136, 216);
			this.MouseHover += new System.EventHandler(this.MenuWord_MouseHover);
			this.headerMenu.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Node order and image indexes 0, 1 and 2 fix the codes raised on selection; ampersands
		/// are stripped from the localized strings before display.
		/// </summary>
		private void MyInitializeComponent()
		{
			System.Windows.Forms.TreeNode node = null;

			node = new System.Windows.Forms.TreeNode(Common.Language.GetString(10003).Replace("&", ""), 0, 0);
			tvwAreas.Nodes.Add(node);

			node = new System.Windows.Forms.TreeNode(Common.Language.GetString(10004).Replace("&", ""), 1, 1);
			tvwAreas.Nodes.Add(node);

			node = new System.Windows.Forms.TreeNode(Common.Language.GetString(10011).Replace("&", ""), 2, 2);
			tvwAreas.Nodes.Add(node);

			SetCultureInfo();
		}

		private void SetCultureInfo()
		{
			headerMenu.Text = Common.Language.GetString(10006);
		}

		/// <summary>
		/// For example, the second node has image index 1, so subscribers receive 2.
		/// </summary>
		private void tvwAreas_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if (showControl != null)
				showControl((byte)(e.Node.ImageIndex + 1));
		}

		internal void NavigateUp()
		{
			this.Focus();

			// Nothing changes when no node is selected or the first node already is.
			if (tvwAreas.VisibleCount > 0 && tvwAreas.SelectedNode != null && tvwAreas.SelectedNode.PrevNode != null)
				tvwAreas.SelectedNode = tvwAreas.Nodes[tvwAreas.SelectedNode.Index].PrevNode;
		}

		internal void NavigateDown()
		{
			this.Focus();

			// Nothing changes when no node is selected or the last node already is.
			if (tvwAreas.VisibleCount > 0 && tvwAreas.SelectedNode != null && tvwAreas.SelectedNode.NextNode != null)
				tvwAreas.SelectedNode = tvwAreas.Nodes[tvwAreas.SelectedNode.Index].NextNode;
		}

		private void MenuWord_MouseHover(object sender, System.EventArgs e)
		{
			//zgasenie kurzora
			this.Cursor = System.Windows.Forms.Cursors.Default;
		}
	}
}
