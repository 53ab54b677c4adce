/*
 * Asks whether an existing target file should be replaced by a source file, and returns one of
 * four choices: yes, yes all, no or no all. A caller passes both files to ShowDialog. ShowDialog
 * centres the form over the frame's form, fills the name, folder, size, icon and timestamp labels,
 * starts the form slider and blocks in the modal show. Each button handler stores its choice in
 * _confirmDialogResult and closes the form, and ShowDialog returns that stored value once the
 * modal loop ends. Captions come from SetCultureText, which runs again on each frame culture
 * change, and label colours come from ThemeManager_SchemeChanged after load.
 */
using Evrefen.Common;
using Evrefen.Common.IconHelper;
using Evrefen.Controls.Forms;
using Evrefen.Controls.Forms.Themes;
using Evrefen.SysBackup.Resources;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Evrefen.SysBackup.Forms
{
    /// <summary>
    /// Dialog to confirm overwriting a file.
    /// </summary>
    public partial class FormConfirmOverwrite : FormGlass
    {                
        /// <summary>
        /// Frame whose form positions and owns the dialog. It stays null with the parameterless
        /// constructor or a null frame, and ShowDialog reads it without a check, so showing needs a
        /// frame.
        /// </summary>
        private IFrameBase _frame;
        private FormSlider _formSlider;
        /// <summary>
        /// Written by the button handlers and returned by ShowDialog. It is not reset before a
        /// show, so closing the form other than by a button returns whatever value it already held.
        /// </summary>
        private ConfirmDialogResult _confirmDialogResult;

        private FormSlider FormSlider
        {
            get
            {
                // Created on first access and then reused for every later show of this instance.
                if (_formSlider == null)
                {
                    _formSlider = new FormSlider();
                }

                return _formSlider;
            }
        }

        public FormConfirmOverwrite()
        {
            this.InitializeComponent();
            // Fills the localized captions over the designer's placeholder texts, so the form has
            // them even without a frame.
            this.SetCultureText(this, EventArgs.Empty);
        }

        public FormConfirmOverwrite(IFrameBase frame)
            : this()
        {
            if (frame == null)
            {
                // Without a frame there is no culture change to follow, and the texts from the
                // parameterless constructor stay.
                return;
            }

            this._frame = frame;
            this._frame.CultureChanged += new EventHandler(this.SetCultureText);
        }

        #region EventHandling - Dialog buttons; dialog load, slider

        /// <summary>
        /// Set result of dialog to yes and close form.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void YesButton_Click(object sender, EventArgs e)
        {
            this._confirmDialogResult = ConfirmDialogResult.Yes;
            this.Close();
        }

        /// <summary>
        /// Set result of dialog to yes all and close form.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void YesAllButton_Click(object sender, EventArgs e)
        {
            this._confirmDialogResult = ConfirmDialogResult.YesAll;
            this.Close();
        }

        /// <summary>
        /// Set result of dialog to no and close form.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NoButton_Click(object sender, EventArgs e)
        {
            this._confirmDialogResult = ConfirmDialogResult.No;
            this.Close();
        }

        /// <summary>
        /// Set result of dialog to no all and close form.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NoAllButton_Click(object sender, EventArgs e)
        {
            this._confirmDialogResult = ConfirmDialogResult.NoAll;
            this.Close();
        }

        /// <summary>
        /// Init form elements.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormConfirmOverwrite_Load(object sender, EventArgs e)
        {            
            // The subscription is to a static event, so later scheme changes recolour this dialog.
            // The direct call applies the current scheme once at load.
            ThemeManager.SchemeChanged += new EventHandler(this.ThemeManager_SchemeChanged);
            this.ThemeManager_SchemeChanged(sender, e);
        }

        /// <summary>
        /// Slider animation end.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormSlider_SliderEnd(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion
             
        #region PublicApi - Confirm dialog; SetCultureText
             

        /// <summary>
        /// Set localized text of labels and buttons of the dialog.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SetCultureText(object sender, EventArgs e)
        {
            this.Text = strings.ConfirmReplace;
            this.TargetTextLabel.Text = strings.ReplaceFileTarget;
            this.SourceTextLabel.Text = strings.ReplaceFileSource;

            this.YesButton.Text = strings.Yes;
            this.YesAllButton.Text = strings.YesAll;
            this.NoButton.Text = strings.No;
            this.NoAllButton.Text = strings.NoAll;

            // These labels describe one particular file pair. A culture change while the dialog is
            // open therefore blanks them until ShowDialog fills them again.
            this.SourceLastChangedLabel.Text = null;
            this.SourceSizeLabel.Text = null;

            this.TargetLastChangedLabel.Text = null;
            this.TargetSizeLabel.Text = null;
        }

        private void ThemeManager_SchemeChanged(object sender, EventArgs e)
        {
            // Only the heading and file detail labels follow the scheme. ConfirmTextLabel and
            // TargetPathLabel keep the white set in the designer.
            this.TargetTextLabel.ForeColor = ThemeManager.ColorSettings.HeaderTextColor;
            this.SourceTextLabel.ForeColor = ThemeManager.ColorSettings.HeaderTextColor;
            this.SourceLastChangedLabel.ForeColor = ThemeManager.ColorSettings.HeaderTextColor;                
            this.SourceSizeLabel.ForeColor = ThemeManager.ColorSettings.HeaderTextColor;
            this.TargetLastChangedLabel.ForeColor = ThemeManager.ColorSettings.HeaderTextColor;
            this.TargetSizeLabel.ForeColor = ThemeManager.ColorSettings.HeaderTextColor;           
        }


        public ConfirmDialogResult ShowDialog(FileInfo sourceFile, FileInfo targetFile, DateTime orignFileCreation)
        {                                                               
            // Centres with integer halves. For example, a frame form at X 100 that is 800 wide,
            // with this dialog 450 wide, gives 100 + 400 - 225 = 275.
            this.Left = this._frame.Form.Location.X + (this._frame.Form.Size.Width / 2) - (this.Width / 2);
            this.Top = this._frame.Form.Location.Y + (this._frame.Form.Size.Height / 2) - (this.Height / 2);

            // set texts
            this.ConfirmTextLabel.Text = string.Format(strings.FileExists, targetFile.Name);
            this.TargetPathLabel.Text = string.Format(strings.TargetFolder, targetFile.DirectoryName);

            // set target info
            this.TargetSizeLabel.Text = Helper.FormatedSpace(targetFile.Length);
            this.TargetPictureBox.Image = IconReader.GetFileIcon(targetFile.FullName, IconReader.IconSize.Small, false).ToBitmap();
            this.TargetLastChangedLabel.Text = string.Format("{0} {1}, {2}", strings.Changed, targetFile.LastWriteTime.ToLongDateString(), targetFile.LastWriteTime.ToLongTimeString());

            // set source info
            this.SourceSizeLabel.Text = Helper.FormatedSpace(sourceFile.Length);
            this.SourcePictureBox.Image = IconReader.GetFileIcon(sourceFile.FullName, IconReader.IconSize.Small, false).ToBitmap();
            // A caller-supplied time later than DateTime.MinValue wins. DateTime.MinValue falls
            // back to the source file's CreationTime, while the target side always shows
            // LastWriteTime.
            if (orignFileCreation > DateTime.MinValue)
            {
                this.SourceLastChangedLabel.Text = string.Format("{0} {1}, {2}", strings.Changed, orignFileCreation.ToLongDateString(), orignFileCreation.ToLongTimeString());
            }
            else
            {
                this.SourceLastChangedLabel.Text = string.Format("{0} {1}, {2}", strings.Changed, sourceFile.CreationTime.ToLongDateString(), sourceFile.CreationTime.ToLongTimeString());
            }

            // The form starts fully transparent. The slider is started before the modal call
            // because ShowDialog blocks until a button handler closes the form.
            this.Opacity = 0;
            this.FormSlider.StartFormSlider(this, true);
            this.ShowDialog(this._frame.Form);

            return this._confirmDialogResult;
        }

        #endregion        
    }
}
