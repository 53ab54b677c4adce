/*
 * Sets the options menu's check marks from the stored user settings, reading them without writing
 * anything back; e.Cancel is never set, so the menu still opens.
 */
#region Using Directives
using System.Windows.Forms;
using System.ComponentModel;
#endregion Using Directives

namespace Evrefen.SystemControl.Forms
{
    public partial class FormMain : Evrefen.Controls.Forms.FormGlass
    {
        private void cmsOptions_Opening(object sender, CancelEventArgs e)
        {
            this.mnuEnableLookForUpdates.Checked = Frame.UserSettings.LookForUpdates;
            this.mnuDeleteRecuseFiles.Checked = Frame.UserSettings.DeleteRescueFileAfterXDays;
            this.mnuShowDefragSuccessMessage.Checked = Frame.UserSettings.ShowDefragSuccess;
            this.mnuShowRegistryAnalysisDetails.Checked = Frame.UserSettings.ShowAnalysisDetails;
            // This item uses Visible rather than Checked, so non-administrators do not see it at
            // all.
            this.mnuAppProtect.Visible = Frame.Windows.UserIsAdmin;
            // This check mark reflects whether the observer service is installed, not a stored
            // user preference.
            this.SystemObserverAutomaticallyStartToolStripMenuItem.Checked = Evrefen.ObserverLib.Service.IsInstalled;
            this.mnuRepairSuccess.Checked = Frame.UserSettings.ShowRepairSuccess;
            this.mnuExportSuccess.Checked = Frame.UserSettings.ShowExportSuccess;
            this.mnuImportSuccess.Checked = Frame.UserSettings.ShowImportSuccess;
            this.mnuShowRAMDefragSuccessMessage.Checked = Frame.UserSettings.ShowRAMDefragSuccess;
        }
    }
}
