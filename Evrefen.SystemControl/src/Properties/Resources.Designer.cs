//------------------------------------------------------------------------------
// Strongly typed access to Properties/Resources.resx.
//------------------------------------------------------------------------------
namespace Evrefen.SystemControl.Properties
{
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    internal class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal Resources() { }

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("Evrefen.SystemControl.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static Bitmap Access40 => (Bitmap)ResourceManager.GetObject("Access40", resourceCulture);

        internal static Bitmap Arrow16 => (Bitmap)ResourceManager.GetObject("Arrow16", resourceCulture);

        internal static Bitmap Break_32 => (Bitmap)ResourceManager.GetObject("Break_32", resourceCulture);

        internal static Bitmap Clock_16 => (Bitmap)ResourceManager.GetObject("Clock_16", resourceCulture);

        internal static Bitmap ControlPanel40 => (Bitmap)ResourceManager.GetObject("ControlPanel40", resourceCulture);

        internal static Bitmap Emergency3_16 => (Bitmap)ResourceManager.GetObject("Emergency3_16", resourceCulture);

        internal static Bitmap Emergency4_16 => (Bitmap)ResourceManager.GetObject("Emergency4_16", resourceCulture);

        internal static Bitmap Excel40 => (Bitmap)ResourceManager.GetObject("Excel40", resourceCulture);

        internal static Bitmap Finish_32 => (Bitmap)ResourceManager.GetObject("Finish_32", resourceCulture);

        internal static Bitmap Frontpage40 => (Bitmap)ResourceManager.GetObject("Frontpage40", resourceCulture);

        internal static Bitmap Handstop_16 => (Bitmap)ResourceManager.GetObject("Handstop_16", resourceCulture);

        internal static Bitmap Handstop_24 => (Bitmap)ResourceManager.GetObject("Handstop_24", resourceCulture);

        internal static Bitmap Infopath40 => (Bitmap)ResourceManager.GetObject("Infopath40", resourceCulture);

        internal static Bitmap Internet_Explorer40 => (Bitmap)ResourceManager.GetObject("Internet_Explorer40", resourceCulture);

        internal static Bitmap Office40 => (Bitmap)ResourceManager.GetObject("Office40", resourceCulture);

        internal static Bitmap OneNote40 => (Bitmap)ResourceManager.GetObject("OneNote40", resourceCulture);

        internal static Bitmap Outlook40 => (Bitmap)ResourceManager.GetObject("Outlook40", resourceCulture);

        internal static Bitmap Play_32 => (Bitmap)ResourceManager.GetObject("Play_32", resourceCulture);

        internal static Bitmap PowerPoint40 => (Bitmap)ResourceManager.GetObject("PowerPoint40", resourceCulture);

        internal static Bitmap Project40 => (Bitmap)ResourceManager.GetObject("Project40", resourceCulture);

        internal static Bitmap Publisher40 => (Bitmap)ResourceManager.GetObject("Publisher40", resourceCulture);

        internal static Bitmap Stop_32 => (Bitmap)ResourceManager.GetObject("Stop_32", resourceCulture);

        internal static Bitmap Visio40 => (Bitmap)ResourceManager.GetObject("Visio40", resourceCulture);

        internal static Bitmap WizardBackground => (Bitmap)ResourceManager.GetObject("WizardBackground", resourceCulture);

        internal static Bitmap WizardFinish_16 => (Bitmap)ResourceManager.GetObject("WizardFinish_16", resourceCulture);

        internal static Bitmap WizardFinish_24 => (Bitmap)ResourceManager.GetObject("WizardFinish_24", resourceCulture);

        internal static Bitmap Word40 => (Bitmap)ResourceManager.GetObject("Word40", resourceCulture);

        internal static Bitmap backup_restore_24 => (Bitmap)ResourceManager.GetObject("backup_restore_24", resourceCulture);

        internal static Bitmap cart_48 => (Bitmap)ResourceManager.GetObject("cart_48", resourceCulture);

        internal static Bitmap chat_48 => (Bitmap)ResourceManager.GetObject("chat_48", resourceCulture);

        internal static Bitmap delete_16 => (Bitmap)ResourceManager.GetObject("delete_16", resourceCulture);

        internal static Bitmap delete_24 => (Bitmap)ResourceManager.GetObject("delete_24", resourceCulture);

        internal static Bitmap drive_analyze_48 => (Bitmap)ResourceManager.GetObject("drive_analyze_48", resourceCulture);

        internal static Bitmap drive_backup_restore_48 => (Bitmap)ResourceManager.GetObject("drive_backup_restore_48", resourceCulture);

        internal static Bitmap drive_cd_24 => (Bitmap)ResourceManager.GetObject("drive_cd_24", resourceCulture);

        internal static Bitmap drive_cd_48 => (Bitmap)ResourceManager.GetObject("drive_cd_48", resourceCulture);

        internal static Bitmap drive_clean_48 => (Bitmap)ResourceManager.GetObject("drive_clean_48", resourceCulture);

        internal static Bitmap drive_defrag_48 => (Bitmap)ResourceManager.GetObject("drive_defrag_48", resourceCulture);

        internal static Bitmap drive_scan_file_24 => (Bitmap)ResourceManager.GetObject("drive_scan_file_24", resourceCulture);

        internal static Bitmap drive_scan_file_48 => (Bitmap)ResourceManager.GetObject("drive_scan_file_48", resourceCulture);

        internal static Bitmap earth_48 => (Bitmap)ResourceManager.GetObject("earth_48", resourceCulture);

        internal static Bitmap email_export_24 => (Bitmap)ResourceManager.GetObject("email_export_24", resourceCulture);

        internal static Bitmap email_import_24 => (Bitmap)ResourceManager.GetObject("email_import_24", resourceCulture);

        internal static Bitmap firefox40 => (Bitmap)ResourceManager.GetObject("firefox40", resourceCulture);

        internal static Bitmap folder2_32 => (Bitmap)ResourceManager.GetObject("folder2_32", resourceCulture);

        internal static Bitmap folder_16 => (Bitmap)ResourceManager.GetObject("folder_16", resourceCulture);

        internal static Bitmap folder_temp_32 => (Bitmap)ResourceManager.GetObject("folder_temp_32", resourceCulture);

        internal static Bitmap new_file_16 => (Bitmap)ResourceManager.GetObject("new_file_16", resourceCulture);

        internal static Bitmap new_file_32 => (Bitmap)ResourceManager.GetObject("new_file_32", resourceCulture);

        internal static Bitmap redo16 => (Bitmap)ResourceManager.GetObject("redo16", resourceCulture);

        internal static Bitmap redo24 => (Bitmap)ResourceManager.GetObject("redo24", resourceCulture);

        internal static Bitmap refresh_16 => (Bitmap)ResourceManager.GetObject("refresh_16", resourceCulture);

        internal static Bitmap registry_clean_128 => (Bitmap)ResourceManager.GetObject("registry_clean_128", resourceCulture);

        internal static Bitmap registry_compress_48 => (Bitmap)ResourceManager.GetObject("registry_compress_48", resourceCulture);

        internal static Bitmap registry_find_48 => (Bitmap)ResourceManager.GetObject("registry_find_48", resourceCulture);

        internal static Bitmap registry_test_48 => (Bitmap)ResourceManager.GetObject("registry_test_48", resourceCulture);

        internal static Bitmap restore_drive_48 => (Bitmap)ResourceManager.GetObject("restore_drive_48", resourceCulture);

        internal static Bitmap resx => (Bitmap)ResourceManager.GetObject("resx", resourceCulture);

        internal static Bitmap schedule_44 => (Bitmap)ResourceManager.GetObject("schedule_44", resourceCulture);

        internal static Bitmap systemcontrol_24 => (Bitmap)ResourceManager.GetObject("systemcontrol_24", resourceCulture);

        internal static Bitmap undo16 => (Bitmap)ResourceManager.GetObject("undo16", resourceCulture);

        internal static Bitmap undo24 => (Bitmap)ResourceManager.GetObject("undo24", resourceCulture);

        internal static Bitmap update_16 => (Bitmap)ResourceManager.GetObject("update_16", resourceCulture);

        internal static Bitmap update_48 => (Bitmap)ResourceManager.GetObject("update_48", resourceCulture);

        internal static Bitmap windows_restore_48 => (Bitmap)ResourceManager.GetObject("windows_restore_48", resourceCulture);

        internal static Bitmap wizard_32 => (Bitmap)ResourceManager.GetObject("wizard_32", resourceCulture);
    }
}
