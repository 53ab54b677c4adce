//------------------------------------------------------------------------------
// Strongly typed access to Resources/strings.resx (written for the build; the first commit had no designer class).
//------------------------------------------------------------------------------
namespace Evrefen.RegistryCleanUP.Resources
{
    using System.Globalization;
    using System.Resources;

    public class strings
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal strings() { }

        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("Evrefen.RegistryCleanUP.Resources.strings", typeof(strings).Assembly);
                return resourceMan;
            }
        }

        public static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        public static string About => ResourceManager.GetString("About", resourceCulture);

        public static string Actions => ResourceManager.GetString("Actions", resourceCulture);

        public static string AlwaysIgnoreKey => ResourceManager.GetString("AlwaysIgnoreKey", resourceCulture);

        public static string Analysis => ResourceManager.GetString("Analysis", resourceCulture);

        public static string AnalysisCancelled => ResourceManager.GetString("AnalysisCancelled", resourceCulture);

        public static string AnalysisClean => ResourceManager.GetString("AnalysisClean", resourceCulture);

        public static string AnalysisCleared => ResourceManager.GetString("AnalysisCleared", resourceCulture);

        public static string AnalysisErrorsFound => ResourceManager.GetString("AnalysisErrorsFound", resourceCulture);

        public static string AnalysisIsRunning => ResourceManager.GetString("AnalysisIsRunning", resourceCulture);

        public static string AnalysisStart => ResourceManager.GetString("AnalysisStart", resourceCulture);

        public static string AnalysisStop => ResourceManager.GetString("AnalysisStop", resourceCulture);

        public static string AppProtection => ResourceManager.GetString("AppProtection", resourceCulture);

        public static string Back => ResourceManager.GetString("Back", resourceCulture);

        public static string BackAndSave => ResourceManager.GetString("BackAndSave", resourceCulture);

        public static string BackToPage => ResourceManager.GetString("BackToPage", resourceCulture);

        public static string BinaryType => ResourceManager.GetString("BinaryType", resourceCulture);

        public static string BinaryTypeGroup => ResourceManager.GetString("BinaryTypeGroup", resourceCulture);

        public static string btnDiskDefrag => ResourceManager.GetString("btnDiskDefrag", resourceCulture);

        public static string btnDiskDefragDesc => ResourceManager.GetString("btnDiskDefragDesc", resourceCulture);

        public static string btnDiskPartitionAnalysis => ResourceManager.GetString("btnDiskPartitionAnalysis", resourceCulture);

        public static string btnDiskPartitionAnalysisDesc => ResourceManager.GetString("btnDiskPartitionAnalysisDesc", resourceCulture);

        public static string btnWindowsCleanTool => ResourceManager.GetString("btnWindowsCleanTool", resourceCulture);

        public static string btnWindowsCleanToolDesc => ResourceManager.GetString("btnWindowsCleanToolDesc", resourceCulture);

        public static string btnWindowsRestoreTool => ResourceManager.GetString("btnWindowsRestoreTool", resourceCulture);

        public static string btnWindowsRestoreToolDesc => ResourceManager.GetString("btnWindowsRestoreToolDesc", resourceCulture);

        public static string ckbIntensivDiskPartitionCheck => ResourceManager.GetString("ckbIntensivDiskPartitionCheck", resourceCulture);

        public static string ckbStartOnNewBoot => ResourceManager.GetString("ckbStartOnNewBoot", resourceCulture);

        public static string Close => ResourceManager.GetString("Close", resourceCulture);

        public static string cptWindowsTools => ResourceManager.GetString("cptWindowsTools", resourceCulture);

        public static string CreateWindowsRestorePoint => ResourceManager.GetString("CreateWindowsRestorePoint", resourceCulture);

        public static string DataFolder => ResourceManager.GetString("DataFolder", resourceCulture);

        public static string Defrag => ResourceManager.GetString("Defrag", resourceCulture);

        public static string DefragPCRestartInfo => ResourceManager.GetString("DefragPCRestartInfo", resourceCulture);

        public static string DefragSuccessMessage => ResourceManager.GetString("DefragSuccessMessage", resourceCulture);

        public static string DeleteQuestion => ResourceManager.GetString("DeleteQuestion", resourceCulture);

        public static string DescriptionFormProtection => ResourceManager.GetString("DescriptionFormProtection", resourceCulture);

        public static string DescriptionFormProtectionFirst => ResourceManager.GetString("DescriptionFormProtectionFirst", resourceCulture);

        public static string DontShowDefragSuccessMessage => ResourceManager.GetString("DontShowDefragSuccessMessage", resourceCulture);

        public static string EMail => ResourceManager.GetString("EMail", resourceCulture);

        public static string Entries => ResourceManager.GetString("Entries", resourceCulture);

        public static string Entry => ResourceManager.GetString("Entry", resourceCulture);

        public static string ErrorListEntriesCurrent => ResourceManager.GetString("ErrorListEntriesCurrent", resourceCulture);

        public static string ErrorListEntriesTotal => ResourceManager.GetString("ErrorListEntriesTotal", resourceCulture);

        public static string ForwardToPage => ResourceManager.GetString("ForwardToPage", resourceCulture);

        public static string FromScanExceptionList => ResourceManager.GetString("FromScanExceptionList", resourceCulture);

        public static string Functions => ResourceManager.GetString("Functions", resourceCulture);

        public static string Homepage => ResourceManager.GetString("Homepage", resourceCulture);

        public static string Info => ResourceManager.GetString("Info", resourceCulture);

        public static string InvalidPassword => ResourceManager.GetString("InvalidPassword", resourceCulture);

        public static string KeyType => ResourceManager.GetString("KeyType", resourceCulture);

        public static string KeyTypeGroup => ResourceManager.GetString("KeyTypeGroup", resourceCulture);

        public static string LicenseRequired => ResourceManager.GetString("LicenseRequired", resourceCulture);

        public static string Logging => ResourceManager.GetString("Logging", resourceCulture);

        public static string LoggingDisabled => ResourceManager.GetString("LoggingDisabled", resourceCulture);

        public static string LoggingEnabled => ResourceManager.GetString("LoggingEnabled", resourceCulture);

        public static string MainKey => ResourceManager.GetString("MainKey", resourceCulture);

        public static string MultiLineType => ResourceManager.GetString("MultiLineType", resourceCulture);

        public static string MultiLineTypeGroup => ResourceManager.GetString("MultiLineTypeGroup", resourceCulture);

        public static string NoErrorsAvailable => ResourceManager.GetString("NoErrorsAvailable", resourceCulture);

        public static string NumberType => ResourceManager.GetString("NumberType", resourceCulture);

        public static string NumberTypeGroup => ResourceManager.GetString("NumberTypeGroup", resourceCulture);

        public static string OK => ResourceManager.GetString("OK", resourceCulture);

        public static string Options => ResourceManager.GetString("Options", resourceCulture);

        public static string Order => ResourceManager.GetString("Order", resourceCulture);

        public static string Page => ResourceManager.GetString("Page", resourceCulture);

        public static string PartCheckDriveNotReady => ResourceManager.GetString("PartCheckDriveNotReady", resourceCulture);

        public static string PartCheckNoMedium => ResourceManager.GetString("PartCheckNoMedium", resourceCulture);

        public static string PartCheckNotSupportedFileSystem => ResourceManager.GetString("PartCheckNotSupportedFileSystem", resourceCulture);

        public static string PartCheckUnknownFileSystem => ResourceManager.GetString("PartCheckUnknownFileSystem", resourceCulture);

        public static string PartCheckSelectDrive => ResourceManager.GetString("PartCheckSelectDrive", resourceCulture);

        public static string PartCheckNotAvailable => ResourceManager.GetString("PartCheckNotAvailable", resourceCulture);

        public static string PasswordIsNotEquals => ResourceManager.GetString("PasswordIsNotEquals", resourceCulture);

        public static string PasswordRequired => ResourceManager.GetString("PasswordRequired", resourceCulture);

        public static string PasswordRequiredFirst => ResourceManager.GetString("PasswordRequiredFirst", resourceCulture);

        public static string Plaintext => ResourceManager.GetString("Plaintext", resourceCulture);

        public static string Progress => ResourceManager.GetString("Progress", resourceCulture);

        public static string Protokoll => ResourceManager.GetString("Protokoll", resourceCulture);

        public static string Question => ResourceManager.GetString("Question", resourceCulture);

        public static string Regedit => ResourceManager.GetString("Regedit", resourceCulture);

        public static string Register => ResourceManager.GetString("Register", resourceCulture);

        public static string Registry => ResourceManager.GetString("Registry", resourceCulture);

        public static string RegistryAnalysisExceptions => ResourceManager.GetString("RegistryAnalysisExceptions", resourceCulture);

        public static string RegistryHivesReaded => ResourceManager.GetString("RegistryHivesReaded", resourceCulture);

        public static string RegistryInformation => ResourceManager.GetString("RegistryInformation", resourceCulture);

        public static string RegistryTotalSize => ResourceManager.GetString("RegistryTotalSize", resourceCulture);

        public static string Remove => ResourceManager.GetString("Remove", resourceCulture);

        public static string RemoveAll => ResourceManager.GetString("RemoveAll", resourceCulture);

        public static string RemoveCheckboxToolTip => ResourceManager.GetString("RemoveCheckboxToolTip", resourceCulture);

        public static string RepeatPassword => ResourceManager.GetString("RepeatPassword", resourceCulture);

        public static string RestartWarning => ResourceManager.GetString("RestartWarning", resourceCulture);

        public static string RestorePointCreating => ResourceManager.GetString("RestorePointCreating", resourceCulture);

        public static string Save => ResourceManager.GetString("Save", resourceCulture);

        public static string ScanExceptionDescription => ResourceManager.GetString("ScanExceptionDescription", resourceCulture);

        public static string SelectAll => ResourceManager.GetString("SelectAll", resourceCulture);

        public static string Service => ResourceManager.GetString("Service", resourceCulture);

        public static string StartDefrag => ResourceManager.GetString("StartDefrag", resourceCulture);

        public static string Status => ResourceManager.GetString("Status", resourceCulture);

        public static string SubKey => ResourceManager.GetString("SubKey", resourceCulture);

        public static string Support => ResourceManager.GetString("Support", resourceCulture);

        public static string TaskSchedulerAdded => ResourceManager.GetString("TaskSchedulerAdded", resourceCulture);

        public static string TaskSchedulerHeader => ResourceManager.GetString("TaskSchedulerHeader", resourceCulture);

        public static string TaskSchedulerNameDE => ResourceManager.GetString("TaskSchedulerNameDE", resourceCulture);

        public static string TaskSchedulerNameEN => ResourceManager.GetString("TaskSchedulerNameEN", resourceCulture);

        public static string TaskSchedulerRemove => ResourceManager.GetString("TaskSchedulerRemove", resourceCulture);

        public static string TaskSchedulerRemoved => ResourceManager.GetString("TaskSchedulerRemoved", resourceCulture);

        public static string TaskSchedulerSave => ResourceManager.GetString("TaskSchedulerSave", resourceCulture);

        public static string TaskSchedulerStatusDisabled => ResourceManager.GetString("TaskSchedulerStatusDisabled", resourceCulture);

        public static string TaskSchedulerStatusEnabled => ResourceManager.GetString("TaskSchedulerStatusEnabled", resourceCulture);

        public static string TextType => ResourceManager.GetString("TextType", resourceCulture);

        public static string TextTypeGroup => ResourceManager.GetString("TextTypeGroup", resourceCulture);

        public static string ToScanExceptionList => ResourceManager.GetString("ToScanExceptionList", resourceCulture);

        public static string Type => ResourceManager.GetString("Type", resourceCulture);

        public static string UnknownType => ResourceManager.GetString("UnknownType", resourceCulture);

        public static string UnknownTypeGroup => ResourceManager.GetString("UnknownTypeGroup", resourceCulture);

        public static string UnselectAll => ResourceManager.GetString("UnselectAll", resourceCulture);

        public static string Update => ResourceManager.GetString("Update", resourceCulture);

        public static string Value => ResourceManager.GetString("Value", resourceCulture);

        public static string ValueName => ResourceManager.GetString("ValueName", resourceCulture);

        public static string Version => ResourceManager.GetString("Version", resourceCulture);

        public static string WaitForEndOfDefrag => ResourceManager.GetString("WaitForEndOfDefrag", resourceCulture);

        public static string WaitingText => ResourceManager.GetString("WaitingText", resourceCulture);

        public static string Warning => ResourceManager.GetString("Warning", resourceCulture);

        public static string WindowsRestart => ResourceManager.GetString("WindowsRestart", resourceCulture);

        public static string WizardAnalysis => ResourceManager.GetString("WizardAnalysis", resourceCulture);

        public static string WizardDefrag => ResourceManager.GetString("WizardDefrag", resourceCulture);

        public static string WizardFinish => ResourceManager.GetString("WizardFinish", resourceCulture);

        public static string WizardHeader => ResourceManager.GetString("WizardHeader", resourceCulture);

        public static string WizardHeaderDescription => ResourceManager.GetString("WizardHeaderDescription", resourceCulture);

        public static string WizardNotStarted => ResourceManager.GetString("WizardNotStarted", resourceCulture);

        public static string WizardRegistryAnalysis => ResourceManager.GetString("WizardRegistryAnalysis", resourceCulture);

        public static string WizardRegistryDefrag => ResourceManager.GetString("WizardRegistryDefrag", resourceCulture);

        public static string WizardStartWizard => ResourceManager.GetString("WizardStartWizard", resourceCulture);

        public static string WizardWindowsRestart => ResourceManager.GetString("WizardWindowsRestart", resourceCulture);

        public static string Workplace => ResourceManager.GetString("Workplace", resourceCulture);
    }
}
