/*
 * Shows three localized areas as a borderless, flat list inside a titled header control, and
 * reports the chosen area through OnShowControl. The constructor builds the designer layout first,
 * then adds the nodes and sets the header text. A click, the SelectTreeItem setter or NavigateUp
 * and NavigateDown change the tree's selection, and tvwAreas_AfterSelect turns a selection into
 * the event.
 */
namespace Evrefen.Visio.Controls
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
    using XPCommonControls;
    using TD.Eyefinder;
    using Evrefen.Common;
    using Evrefen.OffCommon;
    

	internal class Menu : System.Windows.Forms.UserControl
	{
		#region Events
        /// <summary>
        /// The argument is the one-based area number, which is the selected node's image index plus
        /// one.
        /// </summary>
        internal event ShowControlHandler OnShowControl;
		#endregion

		#region Members
        private TD.Eyefinder.HeaderControl headerMenu;
        private System.Windows.Forms.ImageList iml16;
        private System.Windows.Forms.TreeView tvwAreas;
        #endregion

		#region Lifecycle
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		internal Menu()
		{
			InitializeComponent();
			// This must run after InitializeComponent, because it adds nodes to tvwAreas, which
			// only exists once the designer code has created it.
			MyInitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
			GC.SuppressFinalize(this);
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Menu));
            this.headerMenu = new TD.Eyefinder.HeaderControl();
            this.tvwAreas = new System.Windows.Forms.TreeView();
            this.iml16 = new System.Windows.Forms.ImageList(this.components);
            this.headerMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // headerMenu
            // 
            this.headerMenu.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right;
            this.headerMenu.Controls.Add(this.tvwAreas);
            this.headerMenu.HeaderFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.headerMenu.HeaderStyle = TD.Eyefinder.HeaderStyle.Category;
            this.headerMenu.Location = new System.Drawing.Point(8, 8);
            this.headerMenu.Name = "headerMenu";
            this.headerMenu.Size = new System.Drawing.Size(120, 202);
            this.headerMenu.TabIndex = 2;
            this.headerMenu.Text = "headerMenu";
            // 
            // tvwAreas
            // 
            this.tvwAreas.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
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
		
		#region Life methods
		/// <summary>
		/// Adds the three area nodes. Each node's image index is also its area number, so the order
		/// and the indices 0, 1 and 2 must match what tvwAreas_AfterSelect reports.
		/// </summary>
		private void MyInitializeComponent()
		{
			// Anzeige anderer User-Controls
			System.Windows.Forms.TreeNode m_trdNode = null;
			
			m_trdNode = new System.Windows.Forms.TreeNode(Language.GetString(10003).Replace("&", ""), 0, 0);
			this.tvwAreas.Nodes.Add(m_trdNode);
			m_trdNode = new System.Windows.Forms.TreeNode(Language.GetString(10004).Replace("&", ""), 1, 1);
			this.tvwAreas.Nodes.Add(m_trdNode);
			m_trdNode = new System.Windows.Forms.TreeNode(Language.GetString(10011).Replace("&", ""), 2, 2);
			this.tvwAreas.Nodes.Add(m_trdNode);
			
			SetCultureInfo();
		}

		private void SetCultureInfo()
		{
			headerMenu.Text = Language.GetString(10006);
		}
		#endregion

		#region Eventhandler
		private void tvwAreas_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Feuer Event 'OnShowControl'
			if( OnShowControl != null )
			{
				// The area is reported one-based from the image index. For example, the third node
				// has image 2 and raises OnShowControl(3).
				OnShowControl( (byte)( e.Node.ImageIndex + 1) );
			}
		}
		#endregion

		#region Public Properties

		internal byte SelectTreeItem
		{
			set
			{
				// The value is a zero-based node position. A value at or past the node count is
				// ignored, and the selection stays as it was.
				if( value < this.tvwAreas.Nodes.Count )
				{
					this.tvwAreas.SelectedNode = this.tvwAreas.Nodes[ value ];
				}
			}
		}
		#endregion

		#region Public Methods
		internal void NavigateUp() 
		{
			this.Focus();
			// This moves to the previous sibling. On the first node, or with nothing selected, the
			// selection stays, but focus is still taken. Indexing Nodes by SelectedNode.Index
			// relies on every node being a root node, as MyInitializeComponent adds them.
			if( this.tvwAreas.VisibleCount > 0 && this.tvwAreas.SelectedNode != null && this.tvwAreas.SelectedNode.PrevNode != null)
			this.tvwAreas.SelectedNode = this.tvwAreas.Nodes[this.tvwAreas.SelectedNode.Index].PrevNode;
		}

		internal void NavigateDown() 
		{
			this.Focus();
			// This is the same as NavigateUp, downward. On the last node the selection stays.
			if( this.tvwAreas.VisibleCount > 0 && this.tvwAreas.SelectedNode != null && this.tvwAreas.SelectedNode.NextNode != null)
			this.tvwAreas.SelectedNode = this.tvwAreas.Nodes[this.tvwAreas.SelectedNode.Index].NextNode;
		}

		#endregion

		private void Menu_MouseHover(object sender, EventArgs e)
		{
			// Both the tree and the control itself route MouseHover here, so hovering either one
			// resets the cursor to the default arrow.
			this.Cursor = Cursors.Default;
		}
	}
}
