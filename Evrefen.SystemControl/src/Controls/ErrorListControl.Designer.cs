using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Evrefen.Controls;

namespace Evrefen.SystemControl.Controls
{
    partial class ErrorListControl
    {
        private IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ErrorListControl));
            imlSmall = new ImageList(components);
            mnuNaviButtons = new ContextMenuStrip(components);
            borderPanel1 = new BorderPanel();
            splitContainer1 = new SplitContainer();
            tvbNaviButtons = new TravelButton();
            lblTotalEntries = new Label();
            divider1 = new Divider();
            lblPage = new Label();
            clvErrorList = new CollapsibleListView();
            cmnuErrorList = new ContextMenuStrip(components);
            mnuUnselectAll = new ToolStripMenuItem();
            mnuSelectAll = new ToolStripMenuItem();
            AlwaysIgnoreCollapsibleItemMenu = new ToolStripMenuItem();
            AlwaysIgnoreListviewItemMenu = new ToolStripMenuItem();
            capHeader = new Caption();
            borderPanel1.SuspendLayout();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            cmnuErrorList.SuspendLayout();
            SuspendLayout();
            // 
            // imlSmall
            // 
            imlSmall.ImageStream = (ImageListStreamer)resources.GetObject("imlSmall.ImageStream");
            imlSmall.TransparentColor = Color.Transparent;
            imlSmall.Images.SetKeyName(0, "Closed-Folder-yellow_16.png");
            imlSmall.Images.SetKeyName(1, "regsyb_binary16.png");
            imlSmall.Images.SetKeyName(2, "regsyb_string16.png");
            // 
            // mnuNaviButtons
            // 
            mnuNaviButtons.Name = "mnuNaviButtons";
            mnuNaviButtons.ShowItemToolTips = false;
            mnuNaviButtons.Size = new Size(61, 4);
            mnuNaviButtons.ItemClicked += new ToolStripItemClickedEventHandler(mnuNaviButtons_ItemClicked);
            // 
            // borderPanel1
            // 
            borderPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            borderPanel1.BackColor = Color.WhiteSmoke;
            borderPanel1.BottomBorderSize = 1;
            borderPanel1.Controls.Add(splitContainer1);
            borderPanel1.LeftBorderSize = 1;
            borderPanel1.Location = new Point(0, 25);
            borderPanel1.Name = "borderPanel1";
            borderPanel1.RightBorderSize = 1;
            borderPanel1.Size = new Size(599, 304);
            borderPanel1.TabIndex = 2;
            borderPanel1.TopBorderSize = 1;
            // 
            // splitContainer1
            // 
            splitContainer1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            splitContainer1.FixedPanel = FixedPanel.Panel1;
            splitContainer1.IsSplitterFixed = true;
            splitContainer1.Location = new Point(3, 3);
            splitContainer1.Name = "splitContainer1";
            splitContainer1.Orientation = Orientation.Horizontal;
            splitContainer1.Panel1.Controls.Add(tvbNaviButtons);
            splitContainer1.Panel1.Controls.Add(lblTotalEntries);
            splitContainer1.Panel1.Controls.Add(divider1);
            splitContainer1.Panel1.Controls.Add(lblPage);
            splitContainer1.Panel1MinSize = 0;
            splitContainer1.Panel2.Controls.Add(clvErrorList);
            splitContainer1.Size = new Size(593, 298);
            splitContainer1.SplitterDistance = 42;
            splitContainer1.SplitterWidth = 1;
            splitContainer1.TabIndex = 54;
            // 
            // tvbNaviButtons
            // 
            tvbNaviButtons.BackToolTip = null;
            tvbNaviButtons.DropDownMenu = mnuNaviButtons;
            tvbNaviButtons.ForwardToolTip = null;
            tvbNaviButtons.Location = new Point(2, 2);
            tvbNaviButtons.Name = "tvbNaviButtons";
            tvbNaviButtons.Size = new Size(72, 29);
            tvbNaviButtons.TabIndex = 5;
            tvbNaviButtons.TabStop = false;
            tvbNaviButtons.ItemClicked += new TravelButtonItemClickedEventHandler(tvbNaviButtons_ItemClicked);
            // 
            // lblTotalEntries
            // 
            lblTotalEntries.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            lblTotalEntries.Location = new Point(471, 15);
            lblTotalEntries.Name = "lblTotalEntries";
            lblTotalEntries.Size = new Size(120, 13);
            lblTotalEntries.TabIndex = 4;
            lblTotalEntries.Text = "label1";
            lblTotalEntries.TextAlign = ContentAlignment.TopRight;
            // 
            // divider1
            // 
            divider1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            divider1.DirectionX = Direction.Horizontal;
            divider1.Location = new Point(0, 33);
            divider1.Name = "divider1";
            divider1.PointColor = Color.DarkGray;
            divider1.PointSize = new Size(3, 3);
            divider1.ShadowColor = Color.WhiteSmoke;
            divider1.ShadowSize = new Size(5, 5);
            divider1.Size = new Size(593, 8);
            divider1.SpacingSize = new Size(2, 2);
            divider1.TabIndex = 3;
            // 
            // lblPage
            // 
            lblPage.AutoSize = true;
            lblPage.Location = new Point(80, 15);
            lblPage.Name = "lblPage";
            lblPage.Size = new Size(35, 13);
            lblPage.TabIndex = 2;
            lblPage.Text = "label1";
            // 
            // clvErrorList
            // 
            clvErrorList.AutoScroll = true;
            clvErrorList.ContextMenuStrip = cmnuErrorList;
            clvErrorList.Dock = DockStyle.Fill;
            clvErrorList.Location = new Point(0, 0);
            clvErrorList.Name = "clvErrorList";
            clvErrorList.ShowWaitingText = true;
            clvErrorList.Size = new Size(593, 255);
            clvErrorList.TabIndex = 0;
            clvErrorList.WaitingText = "List is creating. Please wait";
            clvErrorList.ListItemsChanged += new System.EventHandler(clvErrorList_ListItemsChanged);
            clvErrorList.MouseHover += new System.EventHandler(clvErrorList_MouseHover);
            // 
            // cmnuErrorList
            // 
            cmnuErrorList.Items.AddRange(new ToolStripItem[] {
            mnuUnselectAll,
            mnuSelectAll,
            AlwaysIgnoreCollapsibleItemMenu,
            AlwaysIgnoreListviewItemMenu});
            cmnuErrorList.Name = "cmnuErrorList";
            cmnuErrorList.Size = new Size(235, 114);
            // 
            // mnuUnselectAll
            // 
            mnuUnselectAll.Name = "mnuUnselectAll";
            mnuUnselectAll.Size = new Size(234, 22);
            mnuUnselectAll.Text = "Unselect all";
            mnuUnselectAll.Click += new System.EventHandler(mnuUnselectAll_Click);
            // 
            // mnuSelectAll
            // 
            mnuSelectAll.Name = "mnuSelectAll";
            mnuSelectAll.Size = new Size(234, 22);
            mnuSelectAll.Text = "Select all";
            mnuSelectAll.Click += new System.EventHandler(mnuSelectAll_Click);
            // 
            // AlwaysIgnoreCollapsibleItemMenu
            // 
            AlwaysIgnoreCollapsibleItemMenu.Image = Properties.Resources.Handstop_16;
            AlwaysIgnoreCollapsibleItemMenu.Name = "AlwaysIgnoreCollapsibleItemMenu";
            AlwaysIgnoreCollapsibleItemMenu.Size = new Size(234, 22);
            AlwaysIgnoreCollapsibleItemMenu.Text = "Always ignore collapsible item";
            AlwaysIgnoreCollapsibleItemMenu.Click += new System.EventHandler(AlwaysIgnoreCollapsibleItemMenu_Click);
            // 
            // AlwaysIgnoreListviewItemMenu
            // 
            AlwaysIgnoreListviewItemMenu.Image = Properties.Resources.Handstop_16;
            AlwaysIgnoreListviewItemMenu.Name = "AlwaysIgnoreListviewItemMenu";
            AlwaysIgnoreListviewItemMenu.Size = new Size(234, 22);
            AlwaysIgnoreListviewItemMenu.Text = "Always ignore listview item";
            AlwaysIgnoreListviewItemMenu.Visible = false;
            AlwaysIgnoreListviewItemMenu.Click += new System.EventHandler(AlwaysIgnoreListviewItemMenu_Click);
            // 
            // capHeader
            // 
            capHeader.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            capHeader.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            capHeader.HeaderStyle = CaptionHeaderStyle.Normal;
            capHeader.Location = new Point(0, 2);
            capHeader.Name = "capHeader";
            capHeader.Size = new Size(599, 22);
            capHeader.TabIndex = 1;
            capHeader.Text = "Error list";
            // 
            // ErrorListControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Transparent;
            Controls.Add(borderPanel1);
            Controls.Add(capHeader);
            Name = "ErrorListControl";
            Size = new Size(600, 332);
            borderPanel1.ResumeLayout(false);
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel1.PerformLayout();
            splitContainer1.Panel2.ResumeLayout(false);
            splitContainer1.ResumeLayout(false);
            cmnuErrorList.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        private CollapsibleListView clvErrorList;
        private Caption capHeader;
        private BorderPanel borderPanel1;
        private ImageList imlSmall;
        private SplitContainer splitContainer1;
        private Label lblPage;
        private Divider divider1;
        private Label lblTotalEntries;
        private TravelButton tvbNaviButtons;
        private ContextMenuStrip mnuNaviButtons;
        private ContextMenuStrip cmnuErrorList;
        private ToolStripMenuItem mnuUnselectAll;
        private ToolStripMenuItem mnuSelectAll;
        private ToolStripMenuItem AlwaysIgnoreCollapsibleItemMenu;
        private ToolStripMenuItem AlwaysIgnoreListviewItemMenu;
    }
}
