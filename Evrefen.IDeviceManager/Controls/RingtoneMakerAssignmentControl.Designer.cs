using Evrefen.Controls;
namespace Evrefen.IDeviceManager.Controls
{
    partial class RingtoneMakerAssignmentControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RingtoneMakerAssignmentControl));
            this.divider3 = new Evrefen.Controls.Divider();
            this.Step6Label = new System.Windows.Forms.Label();
            this.CancelButton = new Evrefen.Controls.GlassButton();
            this.Step5Label = new System.Windows.Forms.Label();
            this.PersonListView = new System.Windows.Forms.ListView();
            this.PersonNameColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.StreetColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.ZIPColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.CityColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.CountryColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.PersonImageList = new System.Windows.Forms.ImageList(this.components);
            this.StartAssignmentButton = new Evrefen.Controls.GlassButton();
            this.SuspendLayout();
            // 
            // divider3
            // 
            this.divider3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.divider3.DirectionX = Evrefen.Controls.Direction.Horizontal;
            this.divider3.Location = new System.Drawing.Point(5, 375);
            this.divider3.Name = "divider3";
            this.divider3.PointColor = System.Drawing.Color.DarkGray;
            this.divider3.PointSize = new System.Drawing.Size(3, 3);
            this.divider3.ShadowSize = new System.Drawing.Size(5, 5);
            this.divider3.Size = new System.Drawing.Size(707, 10);
            this.divider3.SpacingSize = new System.Drawing.Size(2, 2);
            this.divider3.TabIndex = 27;
            // 
            // Step6Label
            // 
            this.Step6Label.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.Step6Label.AutoSize = true;
            this.Step6Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Step6Label.ForeColor = System.Drawing.Color.White;
            this.Step6Label.Location = new System.Drawing.Point(5, 388);
            this.Step6Label.Name = "Step6Label";
            this.Step6Label.Size = new System.Drawing.Size(209, 20);
            this.Step6Label.TabIndex = 26;
            this.Step6Label.Text = "6. Start ringtone assignment";
            // 
            // CancelButton
            // 
            this.CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.CancelButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.CancelButton.Enabled = false;
            this.CancelButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CancelButton.Location = new System.Drawing.Point(9, 411);
            this.CancelButton.Margin = new System.Windows.Forms.Padding(1);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Padding = new System.Windows.Forms.Padding(2);
            this.CancelButton.Size = new System.Drawing.Size(320, 34);
            this.CancelButton.TabIndex = 25;
            this.CancelButton.Text = "» Assign later »";
            this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // Step5Label
            // 
            this.Step5Label.AutoSize = true;
            this.Step5Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Step5Label.ForeColor = System.Drawing.Color.White;
            this.Step5Label.Location = new System.Drawing.Point(5, 9);
            this.Step5Label.Name = "Step5Label";
            this.Step5Label.Size = new System.Drawing.Size(229, 20);
            this.Step5Label.TabIndex = 28;
            this.Step5Label.Text = "5. Choose the person to assign";
            // 
            // PersonListView
            // 
            this.PersonListView.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.PersonListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PersonListView.CheckBoxes = true;
            this.PersonListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.PersonNameColumnHeader,
            this.StreetColumnHeader,
            this.ZIPColumnHeader,
            this.CityColumnHeader,
            this.CountryColumnHeader});
            this.PersonListView.FullRowSelect = true;
            this.PersonListView.HoverSelection = true;
            this.PersonListView.LargeImageList = this.PersonImageList;
            this.PersonListView.Location = new System.Drawing.Point(9, 32);
            this.PersonListView.Name = "PersonListView";
            this.PersonListView.Size = new System.Drawing.Size(703, 337);
            this.PersonListView.SmallImageList = this.PersonImageList;
            this.PersonListView.TabIndex = 29;
            this.PersonListView.UseCompatibleStateImageBehavior = false;
            this.PersonListView.View = System.Windows.Forms.View.Details;
            this.PersonListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.PersonListView_ColumnClick);
            this.PersonListView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.PersonListView_ItemChecked);
            // 
            // PersonNameColumnHeader
            // 
            this.PersonNameColumnHeader.Text = "Assign to";
            this.PersonNameColumnHeader.Width = 200;
            // 
            // StreetColumnHeader
            // 
            this.StreetColumnHeader.Text = "Street";
            this.StreetColumnHeader.Width = 140;
            // 
            // ZIPColumnHeader
            // 
            this.ZIPColumnHeader.Text = "Postalcode";
            this.ZIPColumnHeader.Width = 80;
            // 
            // CityColumnHeader
            // 
            this.CityColumnHeader.Text = "City";
            this.CityColumnHeader.Width = 140;
            // 
            // CountryColumnHeader
            // 
            this.CountryColumnHeader.Text = "Country";
            this.CountryColumnHeader.Width = 120;
            // 
            // PersonImageList
            // 
            this.PersonImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("PersonImageList.ImageStream")));
            this.PersonImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.PersonImageList.Images.SetKeyName(0, "user_16.png");
            this.PersonImageList.Images.SetKeyName(1, "user2_16.png");
            this.PersonImageList.Images.SetKeyName(2, "user_gray_16.png");
            this.PersonImageList.Images.SetKeyName(3, "FactoryYellow2-16.png");
            // 
            // StartAssignmentButton
            // 
            this.StartAssignmentButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.StartAssignmentButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.StartAssignmentButton.Enabled = false;
            this.StartAssignmentButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.StartAssignmentButton.Location = new System.Drawing.Point(340, 411);
            this.StartAssignmentButton.Margin = new System.Windows.Forms.Padding(1);
            this.StartAssignmentButton.Name = "StartAssignmentButton";
            this.StartAssignmentButton.Padding = new System.Windows.Forms.Padding(2);
            this.StartAssignmentButton.Size = new System.Drawing.Size(372, 34);
            this.StartAssignmentButton.TabIndex = 30;
            this.StartAssignmentButton.Text = "» Start assignment »";
            this.StartAssignmentButton.Click += new System.EventHandler(this.StartAssignmentButton_Click);
            // 
            // RingtoneMakerAssignmentControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.StartAssignmentButton);
            this.Controls.Add(this.PersonListView);
            this.Controls.Add(this.Step5Label);
            this.Controls.Add(this.divider3);
            this.Controls.Add(this.Step6Label);
            this.Controls.Add(this.CancelButton);
            this.Name = "RingtoneMakerAssignmentControl";
            this.Size = new System.Drawing.Size(721, 463);
            this.Load += new System.EventHandler(this.RingtoneMakerAssignmentControl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Divider divider3;
        private System.Windows.Forms.Label Step6Label;
        private GlassButton CancelButton;
        private System.Windows.Forms.Label Step5Label;
        private System.Windows.Forms.ListView PersonListView;
        private GlassButton StartAssignmentButton;
        private System.Windows.Forms.ColumnHeader PersonNameColumnHeader;
        private System.Windows.Forms.ImageList PersonImageList;
        private System.Windows.Forms.ColumnHeader StreetColumnHeader;
        private System.Windows.Forms.ColumnHeader ZIPColumnHeader;
        private System.Windows.Forms.ColumnHeader CityColumnHeader;
        private System.Windows.Forms.ColumnHeader CountryColumnHeader;
    }
}
