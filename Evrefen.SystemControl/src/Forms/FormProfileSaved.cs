/*
 * After a profile is saved, offers to start the backup, edit the next profile or go back to the
 * start, and returns the choice as a BackupControlStep. Each button records its choice and starts
 * a slide-out. The constructor's SliderEnd handler then closes the form, which ends the modal
 * ShowDialog and returns the recorded step.
 */
using System;
using System.Windows.Forms;

using Evrefen.Controls.Forms;
using Evrefen.SystemControl.Resources;
using Evrefen.SystemControl.Controls;
using Evrefen.Controls.Forms.Themes;

namespace Evrefen.SystemControl.Forms
{
	public partial class FormProfileSaved : FormGlass
	{
		IFrame _frame;
		
		BackupControlStep _returnValue;
		
		public FormProfileSaved(IFrame frame)
		{
			_frame = frame;
			_frame.FormSlider.SliderEnd += new EventHandler(FormSlider_SliderEnd);
            InitializeComponent();
			
			this.Text = strings.ProfileSaved;
			MessageLabel.Text = strings.MessageLabel;
			
			StartBackupButton.Text = strings.StartBackupButton;
			EditProfile.Text = strings.EditNextProfile;
			CloseButton.Text = strings.Close;
			MessageLabel.ForeColor = ThemeManager.ColorSettings.HeaderTextColor;
		}
		
		private void FormSlider_SliderEnd (object sender, EventArgs e)
		{
			// Closes only a fully transparent form; a slider end that leaves the form visible does
			// nothing.
			if(Opacity == 0)
			{
				_frame.FormSlider.SliderEnd -= new EventHandler(FormSlider_SliderEnd);
				Close();
			}
		}
		
		private void EditProfile_Click(object sender, EventArgs e)
		{
			_returnValue = BackupControlStep.Profile;
			_frame.FormSlider.StartFormSlider (this, false);
		}
		
		private void StartBackupButton_Click(object sender, EventArgs e)
		{
			_returnValue = BackupControlStep.Backup;
			_frame.FormSlider.StartFormSlider (this, false);
		}
		
		private void CloseButton_Click(object sender, EventArgs e)
		{
			_returnValue = BackupControlStep.Startup;
			_frame.FormSlider.StartFormSlider (this, false);
		}
		
		public BackupControlStep ShowDialog (System.Windows.Forms.IWin32Window owner)
		{
			// Defaults to Startup, so a close that does not go through a button still reports the
			// start step.
			_returnValue = BackupControlStep.Startup;
			Opacity = 0;
			_frame.FormSlider.StartFormSlider (this, true);
			base.ShowDialog (owner);
			return _returnValue;
		}
	}
}
