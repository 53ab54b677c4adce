//------------------------------------------------------------------------------
// Strongly typed access to Resources/strings.resx.
//------------------------------------------------------------------------------
namespace Evrefen.SystemControl.Resources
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
                    resourceMan = new ResourceManager("Evrefen.SystemControl.Resources.strings", typeof(strings).Assembly);
                return resourceMan;
            }
        }

        public static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        public static string About => ResourceManager.GetString("About", resourceCulture);

        public static string AboutStartButton => ResourceManager.GetString("AboutStartButton", resourceCulture);

        public static string AboutThisProgram => ResourceManager.GetString("AboutThisProgram", resourceCulture);

        public static string Access => ResourceManager.GetString("Access", resourceCulture);

        public static string AccessDescription => ResourceManager.GetString("AccessDescription", resourceCulture);

        public static string Account => ResourceManager.GetString("Account", resourceCulture);

        public static string Actions => ResourceManager.GetString("Actions", resourceCulture);

        public static string Activate => ResourceManager.GetString("Activate", resourceCulture);

        public static string ActivateAllControlsWithoutConstrains => ResourceManager.GetString("ActivateAllControlsWithoutConstrains", resourceCulture);

        public static string AddFile => ResourceManager.GetString("AddFile", resourceCulture);

        public static string AddFolder => ResourceManager.GetString("AddFolder", resourceCulture);

        public static string AddTempFolders => ResourceManager.GetString("AddTempFolders", resourceCulture);

        public static string Addins => ResourceManager.GetString("Addins", resourceCulture);

        public static string AdditionalFunctions => ResourceManager.GetString("AdditionalFunctions", resourceCulture);

        public static string AdditionalOfficeProducts => ResourceManager.GetString("AdditionalOfficeProducts", resourceCulture);

        public static string AdditionalOfficeProductsDescription => ResourceManager.GetString("AdditionalOfficeProductsDescription", resourceCulture);

        public static string AdvancedDescription => ResourceManager.GetString("AdvancedDescription", resourceCulture);

        public static string AdvancedTab => ResourceManager.GetString("AdvancedTab", resourceCulture);

        public static string AllDrives => ResourceManager.GetString("AllDrives", resourceCulture);

        public static string AllInstalledOfficeApplications => ResourceManager.GetString("AllInstalledOfficeApplications", resourceCulture);

        public static string AlwaysIgnoreKey => ResourceManager.GetString("AlwaysIgnoreKey", resourceCulture);

        public static string Analysis => ResourceManager.GetString("Analysis", resourceCulture);

        public static string AnalysisDescription => ResourceManager.GetString("AnalysisDescription", resourceCulture);

        public static string AnalysisErrorsFound => ResourceManager.GetString("AnalysisErrorsFound", resourceCulture);

        public static string AppIsStarted => ResourceManager.GetString("AppIsStarted", resourceCulture);

        public static string AppProtection => ResourceManager.GetString("AppProtection", resourceCulture);

        public static string Apply => ResourceManager.GetString("Apply", resourceCulture);

        public static string ApplyProfileSettingsButton => ResourceManager.GetString("ApplyProfileSettingsButton", resourceCulture);

        public static string ApplySettings => ResourceManager.GetString("ApplySettings", resourceCulture);

        public static string Attachments => ResourceManager.GetString("Attachments", resourceCulture);

        public static string AutomaticFolderClearing => ResourceManager.GetString("AutomaticFolderClearing", resourceCulture);

        public static string AutomaticFolderClearingDesc => ResourceManager.GetString("AutomaticFolderClearingDesc", resourceCulture);

        public static string Autostart => ResourceManager.GetString("Autostart", resourceCulture);

        public static string AutostartDescription => ResourceManager.GetString("AutostartDescription", resourceCulture);

        public static string AutostartNewItem => ResourceManager.GetString("AutostartNewItem", resourceCulture);

        public static string Back => ResourceManager.GetString("Back", resourceCulture);

        public static string BackAndSave => ResourceManager.GetString("BackAndSave", resourceCulture);

        public static string BackToPage => ResourceManager.GetString("BackToPage", resourceCulture);

        public static string BackgroundPictureDescription => ResourceManager.GetString("BackgroundPictureDescription", resourceCulture);

        public static string BackgroundPictureTab => ResourceManager.GetString("BackgroundPictureTab", resourceCulture);

        public static string BackupFileFilter => ResourceManager.GetString("BackupFileFilter", resourceCulture);

        public static string BackupFiles => ResourceManager.GetString("BackupFiles", resourceCulture);

        public static string BackupFinished => ResourceManager.GetString("BackupFinished", resourceCulture);

        public static string BackupProfileHeader => ResourceManager.GetString("BackupProfileHeader", resourceCulture);

        public static string BackupRestoreStartupHeader => ResourceManager.GetString("BackupRestoreStartupHeader", resourceCulture);

        public static string BackupSchedulerButton => ResourceManager.GetString("BackupSchedulerButton", resourceCulture);

        public static string BackupSchedulerButtonDesc => ResourceManager.GetString("BackupSchedulerButtonDesc", resourceCulture);

        public static string BackupStarted => ResourceManager.GetString("BackupStarted", resourceCulture);

        public static string BackupTool => ResourceManager.GetString("BackupTool", resourceCulture);

        public static string BackupToolDesc => ResourceManager.GetString("BackupToolDesc", resourceCulture);

        public static string BinaryType => ResourceManager.GetString("BinaryType", resourceCulture);

        public static string BinaryTypeGroup => ResourceManager.GetString("BinaryTypeGroup", resourceCulture);

        public static string Black => ResourceManager.GetString("Black", resourceCulture);

        public static string BlockAllItem => ResourceManager.GetString("BlockAllItem", resourceCulture);

        public static string BlockSelectedItem => ResourceManager.GetString("BlockSelectedItem", resourceCulture);

        public static string Blue => ResourceManager.GetString("Blue", resourceCulture);

        public static string BreakRestore => ResourceManager.GetString("BreakRestore", resourceCulture);

        public static string Browse => ResourceManager.GetString("Browse", resourceCulture);

        public static string BrowserTitleDescription => ResourceManager.GetString("BrowserTitleDescription", resourceCulture);

        public static string BrowserTitleTab => ResourceManager.GetString("BrowserTitleTab", resourceCulture);

        public static string CTFMonDesc => ResourceManager.GetString("CTFMonDesc", resourceCulture);

        public static string Cancel => ResourceManager.GetString("Cancel", resourceCulture);

        public static string ChangeDate => ResourceManager.GetString("ChangeDate", resourceCulture);

        public static string CheckUncheckJournals => ResourceManager.GetString("CheckUncheckJournals", resourceCulture);

        public static string ChoosePicture => ResourceManager.GetString("ChoosePicture", resourceCulture);

        public static string ChooseProfile => ResourceManager.GetString("ChooseProfile", resourceCulture);

        public static string Close => ResourceManager.GetString("Close", resourceCulture);

        public static string ColorScheme => ResourceManager.GetString("ColorScheme", resourceCulture);

        public static string Command => ResourceManager.GetString("Command", resourceCulture);

        public static string Comment => ResourceManager.GetString("Comment", resourceCulture);

        public static string CompressionCheckBox => ResourceManager.GetString("CompressionCheckBox", resourceCulture);

        public static string Configurable => ResourceManager.GetString("Configurable", resourceCulture);

        public static string Configure => ResourceManager.GetString("Configure", resourceCulture);

        public static string ConfigureDescription => ResourceManager.GetString("ConfigureDescription", resourceCulture);

        public static string ConfigureProfilesButton => ResourceManager.GetString("ConfigureProfilesButton", resourceCulture);

        public static string ConfigureProfilesButtonDesc => ResourceManager.GetString("ConfigureProfilesButtonDesc", resourceCulture);

        public static string ConnectionDescription => ResourceManager.GetString("ConnectionDescription", resourceCulture);

        public static string ConnectionTab => ResourceManager.GetString("ConnectionTab", resourceCulture);

        public static string ContentDescription => ResourceManager.GetString("ContentDescription", resourceCulture);

        public static string ContentTab => ResourceManager.GetString("ContentTab", resourceCulture);

        public static string ControlPanel => ResourceManager.GetString("ControlPanel", resourceCulture);

        public static string ControlPanelDesc => ResourceManager.GetString("ControlPanelDesc", resourceCulture);

        public static string ControlPanelDescription => ResourceManager.GetString("ControlPanelDescription", resourceCulture);

        public static string ControlPanelTab => ResourceManager.GetString("ControlPanelTab", resourceCulture);

        public static string ConvertToFullversion => ResourceManager.GetString("ConvertToFullversion", resourceCulture);

        public static string Correct => ResourceManager.GetString("Correct", resourceCulture);

        public static string CorrectDescription => ResourceManager.GetString("CorrectDescription", resourceCulture);

        public static string CreateDate => ResourceManager.GetString("CreateDate", resourceCulture);

        public static string CreateWindowsRestorePoint => ResourceManager.GetString("CreateWindowsRestorePoint", resourceCulture);

        public static string CurrentScannedPath => ResourceManager.GetString("CurrentScannedPath", resourceCulture);

        public static string CurrentVersion => ResourceManager.GetString("CurrentVersion", resourceCulture);

        public static string Datafiles => ResourceManager.GetString("Datafiles", resourceCulture);

        public static string Deactivate => ResourceManager.GetString("Deactivate", resourceCulture);

        public static string DefaultProfile => ResourceManager.GetString("DefaultProfile", resourceCulture);

        public static string DefaultSettings => ResourceManager.GetString("DefaultSettings", resourceCulture);

        public static string Defrag => ResourceManager.GetString("Defrag", resourceCulture);

        public static string DefragAnalysisStarted => ResourceManager.GetString("DefragAnalysisStarted", resourceCulture);

        public static string DefragDescription => ResourceManager.GetString("DefragDescription", resourceCulture);

        public static string DefragFinished => ResourceManager.GetString("DefragFinished", resourceCulture);

        public static string DefragNotRecommended => ResourceManager.GetString("DefragNotRecommended", resourceCulture);

        public static string DefragPCRestartInfo => ResourceManager.GetString("DefragPCRestartInfo", resourceCulture);

        public static string DefragRecommended => ResourceManager.GetString("DefragRecommended", resourceCulture);

        public static string DefragStarted => ResourceManager.GetString("DefragStarted", resourceCulture);

        public static string DefragSuccessMessage => ResourceManager.GetString("DefragSuccessMessage", resourceCulture);

        public static string Delete => ResourceManager.GetString("Delete", resourceCulture);

        public static string DeleteEntry => ResourceManager.GetString("DeleteEntry", resourceCulture);

        public static string DeleteItem => ResourceManager.GetString("DeleteItem", resourceCulture);

        public static string DeleteProfileWarning => ResourceManager.GetString("DeleteProfileWarning", resourceCulture);

        public static string DeleteRescueFilesAfterDays => ResourceManager.GetString("DeleteRescueFilesAfterDays", resourceCulture);

        public static string Description => ResourceManager.GetString("Description", resourceCulture);

        public static string DescriptionFormProtection => ResourceManager.GetString("DescriptionFormProtection", resourceCulture);

        public static string DescriptionFormProtectionFirst => ResourceManager.GetString("DescriptionFormProtectionFirst", resourceCulture);

        public static string DesktopAndStartmenuTab => ResourceManager.GetString("DesktopAndStartmenuTab", resourceCulture);

        public static string DesktopDescription => ResourceManager.GetString("DesktopDescription", resourceCulture);

        public static string DestinationPathLabel => ResourceManager.GetString("DestinationPathLabel", resourceCulture);

        public static string Details => ResourceManager.GetString("Details", resourceCulture);

        public static string DifferentOptionsForFirefox => ResourceManager.GetString("DifferentOptionsForFirefox", resourceCulture);

        public static string Disable => ResourceManager.GetString("Disable", resourceCulture);

        public static string DisableAllControlsWithoutNotice => ResourceManager.GetString("DisableAllControlsWithoutNotice", resourceCulture);

        public static string DisableItem => ResourceManager.GetString("DisableItem", resourceCulture);

        public static string DisableScrollTextInPage => ResourceManager.GetString("DisableScrollTextInPage", resourceCulture);

        public static string DisableSearchDownloadPrompt => ResourceManager.GetString("DisableSearchDownloadPrompt", resourceCulture);

        public static string DisableSearchDownloadPromptDescription => ResourceManager.GetString("DisableSearchDownloadPromptDescription", resourceCulture);

        public static string DisabledItemFound => ResourceManager.GetString("DisabledItemFound", resourceCulture);

        public static string DisabledItemsFound => ResourceManager.GetString("DisabledItemsFound", resourceCulture);

        public static string DiscardButtonText => ResourceManager.GetString("DiscardButtonText", resourceCulture);

        public static string DontShowDefragSuccessMessage => ResourceManager.GetString("DontShowDefragSuccessMessage", resourceCulture);

        public static string DontShowRepairSuccessMessage => ResourceManager.GetString("DontShowRepairSuccessMessage", resourceCulture);

        public static string Drive => ResourceManager.GetString("Drive", resourceCulture);

        public static string DrivesDescription => ResourceManager.GetString("DrivesDescription", resourceCulture);

        public static string DrivesTab => ResourceManager.GetString("DrivesTab", resourceCulture);

        public static string EMailAddress => ResourceManager.GetString("EMailAddress", resourceCulture);

        public static string EMailFileDialogFilter => ResourceManager.GetString("EMailFileDialogFilter", resourceCulture);

        public static string EMailFileDialogOpenFilter => ResourceManager.GetString("EMailFileDialogOpenFilter", resourceCulture);

        public static string EMails => ResourceManager.GetString("EMails", resourceCulture);

        public static string Edit => ResourceManager.GetString("Edit", resourceCulture);

        public static string EditNextProfile => ResourceManager.GetString("EditNextProfile", resourceCulture);

        public static string EditScanExceptions => ResourceManager.GetString("EditScanExceptions", resourceCulture);

        public static string Editor => ResourceManager.GetString("Editor", resourceCulture);

        public static string EditorAddItem => ResourceManager.GetString("EditorAddItem", resourceCulture);

        public static string EditorChangeItem => ResourceManager.GetString("EditorChangeItem", resourceCulture);

        public static string EditorDeleteItem => ResourceManager.GetString("EditorDeleteItem", resourceCulture);

        public static string EditorDescription => ResourceManager.GetString("EditorDescription", resourceCulture);

        public static string Enable => ResourceManager.GetString("Enable", resourceCulture);

        public static string EnableItem => ResourceManager.GetString("EnableItem", resourceCulture);

        public static string English => ResourceManager.GetString("English", resourceCulture);

        public static string EnterLicenseKey => ResourceManager.GetString("EnterLicenseKey", resourceCulture);

        public static string Entries => ResourceManager.GetString("Entries", resourceCulture);

        public static string Entry => ResourceManager.GetString("Entry", resourceCulture);

        public static string Error => ResourceManager.GetString("Error", resourceCulture);

        public static string ErrorAtAccountImport => ResourceManager.GetString("ErrorAtAccountImport", resourceCulture);

        public static string ErrorAtCopingPSTFiles => ResourceManager.GetString("ErrorAtCopingPSTFiles", resourceCulture);

        public static string ErrorAtRepairing => ResourceManager.GetString("ErrorAtRepairing", resourceCulture);

        public static string ErrorList => ResourceManager.GetString("ErrorList", resourceCulture);

        public static string ErrorListEntriesCurrent => ResourceManager.GetString("ErrorListEntriesCurrent", resourceCulture);

        public static string ErrorListEntriesTotal => ResourceManager.GetString("ErrorListEntriesTotal", resourceCulture);

        public static string ErrorOnWMIDefragAnalysis => ResourceManager.GetString("ErrorOnWMIDefragAnalysis", resourceCulture);

        public static string Excel => ResourceManager.GetString("Excel", resourceCulture);

        public static string ExcelDescription => ResourceManager.GetString("ExcelDescription", resourceCulture);

        public static string Exit => ResourceManager.GetString("Exit", resourceCulture);

        public static string Export => ResourceManager.GetString("Export", resourceCulture);

        public static string ExportDescription => ResourceManager.GetString("ExportDescription", resourceCulture);

        public static string ExportImportCanntBeStarting => ResourceManager.GetString("ExportImportCanntBeStarting", resourceCulture);

        public static string Extension => ResourceManager.GetString("Extension", resourceCulture);

        public static string FileAlwaysExists => ResourceManager.GetString("FileAlwaysExists", resourceCulture);

        public static string FileName => ResourceManager.GetString("FileName", resourceCulture);

        public static string FileNotFound => ResourceManager.GetString("FileNotFound", resourceCulture);

        public static string FileSimply => ResourceManager.GetString("FileSimply", resourceCulture);

        public static string FilesGroup => ResourceManager.GetString("FilesGroup", resourceCulture);

        public static string Finish => ResourceManager.GetString("Finish", resourceCulture);

        public static string Firefox => ResourceManager.GetString("Firefox", resourceCulture);

        public static string FirefoxDesc => ResourceManager.GetString("FirefoxDesc", resourceCulture);

        public static string FirefoxIsRunning => ResourceManager.GetString("FirefoxIsRunning", resourceCulture);

        public static string FirefoxNotInstalled => ResourceManager.GetString("FirefoxNotInstalled", resourceCulture);

        public static string FirefoxSettings => ResourceManager.GetString("FirefoxSettings", resourceCulture);

        public static string Folder => ResourceManager.GetString("Folder", resourceCulture);

        public static string FolderAlwaysExists => ResourceManager.GetString("FolderAlwaysExists", resourceCulture);

        public static string FolderBrowseDescription => ResourceManager.GetString("FolderBrowseDescription", resourceCulture);

        public static string FolderCantCreating => ResourceManager.GetString("FolderCantCreating", resourceCulture);

        public static string FolderIsNotTempFolder => ResourceManager.GetString("FolderIsNotTempFolder", resourceCulture);

        public static string FolderSelectionTab => ResourceManager.GetString("FolderSelectionTab", resourceCulture);

        public static string FoldersGroup => ResourceManager.GetString("FoldersGroup", resourceCulture);

        public static string ForwardToPage => ResourceManager.GetString("ForwardToPage", resourceCulture);

        public static string FoundedFileAndFolderCount => ResourceManager.GetString("FoundedFileAndFolderCount", resourceCulture);

        public static string FromScanExceptionList => ResourceManager.GetString("FromScanExceptionList", resourceCulture);

        public static string Frontpage => ResourceManager.GetString("Frontpage", resourceCulture);

        public static string FrontpageDescription => ResourceManager.GetString("FrontpageDescription", resourceCulture);

        public static string FunctionOffice => ResourceManager.GetString("FunctionOffice", resourceCulture);

        public static string Functions => ResourceManager.GetString("Functions", resourceCulture);

        public static string GeneralDescription => ResourceManager.GetString("GeneralDescription", resourceCulture);

        public static string GeneralTab => ResourceManager.GetString("GeneralTab", resourceCulture);

        public static string German => ResourceManager.GetString("German", resourceCulture);

        public static string HarddiskCleaning => ResourceManager.GetString("HarddiskCleaning", resourceCulture);

        public static string HarddiskCleaningDesc => ResourceManager.GetString("HarddiskCleaningDesc", resourceCulture);

        public static string HelpToolTip => ResourceManager.GetString("HelpToolTip", resourceCulture);

        public static string High => ResourceManager.GetString("High", resourceCulture);

        public static string ID => ResourceManager.GetString("ID", resourceCulture);

        public static string IExplorerSettings => ResourceManager.GetString("IExplorerSettings", resourceCulture);

        public static string Import => ResourceManager.GetString("Import", resourceCulture);

        public static string ImportDescription => ResourceManager.GetString("ImportDescription", resourceCulture);

        public static string ImportExportButton => ResourceManager.GetString("ImportExportButton", resourceCulture);

        public static string ImportExportButtonDesc => ResourceManager.GetString("ImportExportButtonDesc", resourceCulture);

        public static string Info => ResourceManager.GetString("Info", resourceCulture);

        public static string Infopath => ResourceManager.GetString("Infopath", resourceCulture);

        public static string InfopathDescription => ResourceManager.GetString("InfopathDescription", resourceCulture);

        public static string Information => ResourceManager.GetString("Information", resourceCulture);

        public static string Internet => ResourceManager.GetString("Internet", resourceCulture);

        public static string InternetExplorer => ResourceManager.GetString("InternetExplorer", resourceCulture);

        public static string InternetExplorerDesc => ResourceManager.GetString("InternetExplorerDesc", resourceCulture);

        public static string InternetItem => ResourceManager.GetString("InternetItem", resourceCulture);

        public static string InvalidPassword => ResourceManager.GetString("InvalidPassword", resourceCulture);

        public static string IsNotBackupProfile => ResourceManager.GetString("IsNotBackupProfile", resourceCulture);

        public static string Journaling => ResourceManager.GetString("Journaling", resourceCulture);

        public static string KeyType => ResourceManager.GetString("KeyType", resourceCulture);

        public static string KeyTypeGroup => ResourceManager.GetString("KeyTypeGroup", resourceCulture);

        public static string Languages => ResourceManager.GetString("Languages", resourceCulture);

        public static string LargeSymbols => ResourceManager.GetString("LargeSymbols", resourceCulture);

        public static string LastChanged => ResourceManager.GetString("LastChanged", resourceCulture);

        public static string LastChanges => ResourceManager.GetString("LastChanges", resourceCulture);

        public static string LicenseAccepted => ResourceManager.GetString("LicenseAccepted", resourceCulture);

        public static string LicenseKeyInvalid => ResourceManager.GetString("LicenseKeyInvalid", resourceCulture);

        public static string List => ResourceManager.GetString("List", resourceCulture);

        public static string ListGroupOther => ResourceManager.GetString("ListGroupOther", resourceCulture);

        public static string ListGroupReg => ResourceManager.GetString("ListGroupReg", resourceCulture);

        public static string ListGroupXml => ResourceManager.GetString("ListGroupXml", resourceCulture);

        public static string ListOfBlockedAttaches => ResourceManager.GetString("ListOfBlockedAttaches", resourceCulture);

        public static string ListOfSignatures => ResourceManager.GetString("ListOfSignatures", resourceCulture);

        public static string ListOfUnblockedAttaches => ResourceManager.GetString("ListOfUnblockedAttaches", resourceCulture);

        public static string LoggingDisabled => ResourceManager.GetString("LoggingDisabled", resourceCulture);

        public static string LoggingEnabled => ResourceManager.GetString("LoggingEnabled", resourceCulture);

        public static string LoggingEnabledWarning => ResourceManager.GetString("LoggingEnabledWarning", resourceCulture);

        public static string LookForUpdates => ResourceManager.GetString("LookForUpdates", resourceCulture);

        public static string Low => ResourceManager.GetString("Low", resourceCulture);

        public static string Main => ResourceManager.GetString("Main", resourceCulture);

        public static string MainKey => ResourceManager.GetString("MainKey", resourceCulture);

        public static string Megabyte => ResourceManager.GetString("Megabyte", resourceCulture);

        public static string MemoryOptimizer => ResourceManager.GetString("MemoryOptimizer", resourceCulture);

        public static string MemoryOptimizerDescription => ResourceManager.GetString("MemoryOptimizerDescription", resourceCulture);

        public static string MemoryStatus => ResourceManager.GetString("MemoryStatus", resourceCulture);

        public static string MenuAfterTime => ResourceManager.GetString("MenuAfterTime", resourceCulture);

        public static string MenuAlwaysExpanded => ResourceManager.GetString("MenuAlwaysExpanded", resourceCulture);

        public static string MenuAndOtherDescription => ResourceManager.GetString("MenuAndOtherDescription", resourceCulture);

        public static string MenuAndOtherSettingsTab => ResourceManager.GetString("MenuAndOtherSettingsTab", resourceCulture);

        public static string MenuAnimation => ResourceManager.GetString("MenuAnimation", resourceCulture);

        public static string MessageLabel => ResourceManager.GetString("MessageLabel", resourceCulture);

        public static string Middle => ResourceManager.GetString("Middle", resourceCulture);

        public static string MinToTray => ResourceManager.GetString("MinToTray", resourceCulture);

        public static string MinToTrayTooltip => ResourceManager.GetString("MinToTrayTooltip", resourceCulture);

        public static string Moderate => ResourceManager.GetString("Moderate", resourceCulture);

        public static string MultiLineType => ResourceManager.GetString("MultiLineType", resourceCulture);

        public static string MultiLineTypeGroup => ResourceManager.GetString("MultiLineTypeGroup", resourceCulture);

        public static string Name => ResourceManager.GetString("Name", resourceCulture);

        public static string NetworkDescription => ResourceManager.GetString("NetworkDescription", resourceCulture);

        public static string NetworkTab => ResourceManager.GetString("NetworkTab", resourceCulture);

        public static string New => ResourceManager.GetString("New", resourceCulture);

        public static string No => ResourceManager.GetString("No", resourceCulture);

        public static string NoBrowserOptions => ResourceManager.GetString("NoBrowserOptions", resourceCulture);

        public static string NoErrorsAvailable => ResourceManager.GetString("NoErrorsAvailable", resourceCulture);

        public static string NotEnoughRights => ResourceManager.GetString("NotEnoughRights", resourceCulture);

        public static string NotInstalled => ResourceManager.GetString("NotInstalled", resourceCulture);

        public static string NotSupportedBackupDrive => ResourceManager.GetString("NotSupportedBackupDrive", resourceCulture);

        public static string NumberType => ResourceManager.GetString("NumberType", resourceCulture);

        public static string NumberTypeGroup => ResourceManager.GetString("NumberTypeGroup", resourceCulture);

        public static string OK => ResourceManager.GetString("OK", resourceCulture);

        public static string ObserverStartButton => ResourceManager.GetString("ObserverStartButton", resourceCulture);

        public static string Office => ResourceManager.GetString("Office", resourceCulture);

        public static string OfficeDescription => ResourceManager.GetString("OfficeDescription", resourceCulture);

        public static string OfficeWizardDescription => ResourceManager.GetString("OfficeWizardDescription", resourceCulture);

        public static string OfficeWizardHeader => ResourceManager.GetString("OfficeWizardHeader", resourceCulture);

        public static string OfficeWizardRepairHeaderDescription => ResourceManager.GetString("OfficeWizardRepairHeaderDescription", resourceCulture);

        public static string OneClickOptimizer => ResourceManager.GetString("OneClickOptimizer", resourceCulture);

        public static string OneClickOptimizerDescription => ResourceManager.GetString("OneClickOptimizerDescription", resourceCulture);

        public static string OneClickOptimizerStartButton => ResourceManager.GetString("OneClickOptimizerStartButton", resourceCulture);

        public static string OneNote => ResourceManager.GetString("OneNote", resourceCulture);

        public static string OneNoteDescription => ResourceManager.GetString("OneNoteDescription", resourceCulture);

        public static string OnlyNewOrChanges => ResourceManager.GetString("OnlyNewOrChanges", resourceCulture);

        public static string Open => ResourceManager.GetString("Open", resourceCulture);

        public static string OpenErrorsError => ResourceManager.GetString("OpenErrorsError", resourceCulture);

        public static string OpenFileDialogBMPFilter => ResourceManager.GetString("OpenFileDialogBMPFilter", resourceCulture);

        public static string OpenFolderInExplorer => ResourceManager.GetString("OpenFolderInExplorer", resourceCulture);

        public static string OpenOutlookExport => ResourceManager.GetString("OpenOutlookExport", resourceCulture);

        public static string OpenOutlookExportDescription => ResourceManager.GetString("OpenOutlookExportDescription", resourceCulture);

        public static string OpenOutlookImport => ResourceManager.GetString("OpenOutlookImport", resourceCulture);

        public static string OpenOutlookImportDescription => ResourceManager.GetString("OpenOutlookImportDescription", resourceCulture);

        public static string OpenRepairAssistant => ResourceManager.GetString("OpenRepairAssistant", resourceCulture);

        public static string Optimal => ResourceManager.GetString("Optimal", resourceCulture);

        public static string Options => ResourceManager.GetString("Options", resourceCulture);

        public static string Orange => ResourceManager.GetString("Orange", resourceCulture);

        public static string Outlook => ResourceManager.GetString("Outlook", resourceCulture);

        public static string OutlookDescription => ResourceManager.GetString("OutlookDescription", resourceCulture);

        public static string OutlookExportError => ResourceManager.GetString("OutlookExportError", resourceCulture);

        public static string OutlookExportSuccess => ResourceManager.GetString("OutlookExportSuccess", resourceCulture);

        public static string OutlookExportWasNotSupported => ResourceManager.GetString("OutlookExportWasNotSupported", resourceCulture);

        public static string OutlookImportSuccess => ResourceManager.GetString("OutlookImportSuccess", resourceCulture);

        public static string OwnerDescription => ResourceManager.GetString("OwnerDescription", resourceCulture);

        public static string PDFReaderNotInstalled => ResourceManager.GetString("PDFReaderNotInstalled", resourceCulture);

        public static string POP3Server => ResourceManager.GetString("POP3Server", resourceCulture);

        public static string PSTFileOpenDialogFilter => ResourceManager.GetString("PSTFileOpenDialogFilter", resourceCulture);

        public static string Page => ResourceManager.GetString("Page", resourceCulture);

        public static string PartCheckDriveNotReady => ResourceManager.GetString("PartCheckDriveNotReady", resourceCulture);

        public static string PartCheckNoMedium => ResourceManager.GetString("PartCheckNoMedium", resourceCulture);

        public static string PartCheckNotAvailable => ResourceManager.GetString("PartCheckNotAvailable", resourceCulture);

        public static string PartCheckNotSupportedFileSystem => ResourceManager.GetString("PartCheckNotSupportedFileSystem", resourceCulture);

        public static string PartCheckSelectDrive => ResourceManager.GetString("PartCheckSelectDrive", resourceCulture);

        public static string PartCheckUnknownFileSystem => ResourceManager.GetString("PartCheckUnknownFileSystem", resourceCulture);

        public static string PasswordIsNotEquals => ResourceManager.GetString("PasswordIsNotEquals", resourceCulture);

        public static string PasswordRequired => ResourceManager.GetString("PasswordRequired", resourceCulture);

        public static string PasswordRequiredFirst => ResourceManager.GetString("PasswordRequiredFirst", resourceCulture);

        public static string PerformanceDescription => ResourceManager.GetString("PerformanceDescription", resourceCulture);

        public static string PerformanceFunctions => ResourceManager.GetString("PerformanceFunctions", resourceCulture);

        public static string Plaintext => ResourceManager.GetString("Plaintext", resourceCulture);

        public static string PleaseSelectPath => ResourceManager.GetString("PleaseSelectPath", resourceCulture);

        public static string Powerpoint => ResourceManager.GetString("Powerpoint", resourceCulture);

        public static string PowerpointDescription => ResourceManager.GetString("PowerpointDescription", resourceCulture);

        public static string Preview => ResourceManager.GetString("Preview", resourceCulture);

        public static string PrinterTab => ResourceManager.GetString("PrinterTab", resourceCulture);

        public static string PrintersDescription => ResourceManager.GetString("PrintersDescription", resourceCulture);

        public static string PrivacyDescription => ResourceManager.GetString("PrivacyDescription", resourceCulture);

        public static string PrivacyTab => ResourceManager.GetString("PrivacyTab", resourceCulture);

        public static string Profile => ResourceManager.GetString("Profile", resourceCulture);

        public static string ProfileIsExists => ResourceManager.GetString("ProfileIsExists", resourceCulture);

        public static string ProfileManagementDesc => ResourceManager.GetString("ProfileManagementDesc", resourceCulture);

        public static string ProfileNameLabel => ResourceManager.GetString("ProfileNameLabel", resourceCulture);

        public static string ProfileSaved => ResourceManager.GetString("ProfileSaved", resourceCulture);

        public static string ProfilesSupportedFromV10 => ResourceManager.GetString("ProfilesSupportedFromV10", resourceCulture);

        public static string ProgramsDescription => ResourceManager.GetString("ProgramsDescription", resourceCulture);

        public static string ProgramsTab => ResourceManager.GetString("ProgramsTab", resourceCulture);

        public static string Progress => ResourceManager.GetString("Progress", resourceCulture);

        public static string Project => ResourceManager.GetString("Project", resourceCulture);

        public static string ProjectDescription => ResourceManager.GetString("ProjectDescription", resourceCulture);

        public static string PromptBeforeActivateControls => ResourceManager.GetString("PromptBeforeActivateControls", resourceCulture);

        public static string PromptBeforeActivateUFICntrols => ResourceManager.GetString("PromptBeforeActivateUFICntrols", resourceCulture);

        public static string Publisher => ResourceManager.GetString("Publisher", resourceCulture);

        public static string PublisherDescription => ResourceManager.GetString("PublisherDescription", resourceCulture);

        public static string Question => ResourceManager.GetString("Question", resourceCulture);

        public static string QuickRepair => ResourceManager.GetString("QuickRepair", resourceCulture);

        public static string RAMDefragSuccessMessage => ResourceManager.GetString("RAMDefragSuccessMessage", resourceCulture);

        public static string RAMfree => ResourceManager.GetString("RAMfree", resourceCulture);

        public static string RAMused => ResourceManager.GetString("RAMused", resourceCulture);

        public static string Refresh => ResourceManager.GetString("Refresh", resourceCulture);

        public static string RegisteredOrganization => ResourceManager.GetString("RegisteredOrganization", resourceCulture);

        public static string RegisteredOwner => ResourceManager.GetString("RegisteredOwner", resourceCulture);

        public static string RegistrationTab => ResourceManager.GetString("RegistrationTab", resourceCulture);

        public static string RegistryAnalysisExceptions => ResourceManager.GetString("RegistryAnalysisExceptions", resourceCulture);

        public static string RegistryCleaned => ResourceManager.GetString("RegistryCleaned", resourceCulture);

        public static string RegistryHivesReaded => ResourceManager.GetString("RegistryHivesReaded", resourceCulture);

        public static string RegistryInformation => ResourceManager.GetString("RegistryInformation", resourceCulture);

        public static string RegistryTotalSize => ResourceManager.GetString("RegistryTotalSize", resourceCulture);

        public static string Remove => ResourceManager.GetString("Remove", resourceCulture);

        public static string RemoveAll => ResourceManager.GetString("RemoveAll", resourceCulture);

        public static string RemoveCheckboxToolTip => ResourceManager.GetString("RemoveCheckboxToolTip", resourceCulture);

        public static string RemoveDescription => ResourceManager.GetString("RemoveDescription", resourceCulture);

        public static string RemovePicture => ResourceManager.GetString("RemovePicture", resourceCulture);

        public static string RenameDefaultProfile => ResourceManager.GetString("RenameDefaultProfile", resourceCulture);

        public static string RepairAllOffice => ResourceManager.GetString("RepairAllOffice", resourceCulture);

        public static string RepairAndIsRunning => ResourceManager.GetString("RepairAndIsRunning", resourceCulture);

        public static string RepairOfficeSettings => ResourceManager.GetString("RepairOfficeSettings", resourceCulture);

        public static string RepairSuccess => ResourceManager.GetString("RepairSuccess", resourceCulture);

        public static string RepairWithInstaller => ResourceManager.GetString("RepairWithInstaller", resourceCulture);

        public static string RepeatPassword => ResourceManager.GetString("RepeatPassword", resourceCulture);

        public static string Rescue => ResourceManager.GetString("Rescue", resourceCulture);

        public static string RescueDelete => ResourceManager.GetString("RescueDelete", resourceCulture);

        public static string RescueDescription => ResourceManager.GetString("RescueDescription", resourceCulture);

        public static string RescueHeaderText => ResourceManager.GetString("RescueHeaderText", resourceCulture);

        public static string RescueRestoreButton => ResourceManager.GetString("RescueRestoreButton", resourceCulture);

        public static string ResetChanges => ResourceManager.GetString("ResetChanges", resourceCulture);

        public static string RestartWarning => ResourceManager.GetString("RestartWarning", resourceCulture);

        public static string Restore => ResourceManager.GetString("Restore", resourceCulture);

        public static string RestoreError => ResourceManager.GetString("RestoreError", resourceCulture);

        public static string RestorePointCreating => ResourceManager.GetString("RestorePointCreating", resourceCulture);

        public static string RestoreSuccessfully => ResourceManager.GetString("RestoreSuccessfully", resourceCulture);

        public static string RibbonGroupFunction => ResourceManager.GetString("RibbonGroupFunction", resourceCulture);

        public static string RibbonStyleBlack => ResourceManager.GetString("RibbonStyleBlack", resourceCulture);

        public static string RibbonStyleBue => ResourceManager.GetString("RibbonStyleBue", resourceCulture);

        public static string RibbonStyleOrange => ResourceManager.GetString("RibbonStyleOrange", resourceCulture);

        public static string SMTPServer => ResourceManager.GetString("SMTPServer", resourceCulture);

        public static string Save => ResourceManager.GetString("Save", resourceCulture);

        public static string SaveAs => ResourceManager.GetString("SaveAs", resourceCulture);

        public static string ScanExceptionDescription => ResourceManager.GetString("ScanExceptionDescription", resourceCulture);

        public static string ScannedFileCount => ResourceManager.GetString("ScannedFileCount", resourceCulture);

        public static string ScannedFolderCount => ResourceManager.GetString("ScannedFolderCount", resourceCulture);

        public static string Scheduler => ResourceManager.GetString("Scheduler", resourceCulture);

        public static string SearchDescription => ResourceManager.GetString("SearchDescription", resourceCulture);

        public static string SearchProvider => ResourceManager.GetString("SearchProvider", resourceCulture);

        public static string SearchTab => ResourceManager.GetString("SearchTab", resourceCulture);

        public static string SearchURL => ResourceManager.GetString("SearchURL", resourceCulture);

        public static string Section => ResourceManager.GetString("Section", resourceCulture);

        public static string SecuredMode => ResourceManager.GetString("SecuredMode", resourceCulture);

        public static string SecurityDescription => ResourceManager.GetString("SecurityDescription", resourceCulture);

        public static string SecurityTab => ResourceManager.GetString("SecurityTab", resourceCulture);

        public static string SelectAll => ResourceManager.GetString("SelectAll", resourceCulture);

        public static string SelectFile => ResourceManager.GetString("SelectFile", resourceCulture);

        public static string SelectFolder => ResourceManager.GetString("SelectFolder", resourceCulture);

        public static string SelectFolderDestination => ResourceManager.GetString("SelectFolderDestination", resourceCulture);

        public static string SelectFolderDestinationCombo => ResourceManager.GetString("SelectFolderDestinationCombo", resourceCulture);

        public static string SelectFolderSource => ResourceManager.GetString("SelectFolderSource", resourceCulture);

        public static string SelectFolderSourceCombo => ResourceManager.GetString("SelectFolderSourceCombo", resourceCulture);

        public static string SelectProfile => ResourceManager.GetString("SelectProfile", resourceCulture);

        public static string SelectedFileNotFound => ResourceManager.GetString("SelectedFileNotFound", resourceCulture);

        public static string Service => ResourceManager.GetString("Service", resourceCulture);

        public static string ServiceFAQItem => ResourceManager.GetString("ServiceFAQItem", resourceCulture);

        public static string Shop => ResourceManager.GetString("Shop", resourceCulture);

        public static string ShopItem => ResourceManager.GetString("ShopItem", resourceCulture);

        public static string ShowDefragSuccessMessage => ResourceManager.GetString("ShowDefragSuccessMessage", resourceCulture);

        public static string ShowLogFile => ResourceManager.GetString("ShowLogFile", resourceCulture);

        public static string ShowRAMDefragSuccess => ResourceManager.GetString("ShowRAMDefragSuccess", resourceCulture);

        public static string ShowRegistryAnalysisDetails => ResourceManager.GetString("ShowRegistryAnalysisDetails", resourceCulture);

        public static string SideBarOnRight => ResourceManager.GetString("SideBarOnRight", resourceCulture);

        public static string SidebarOnLeft => ResourceManager.GetString("SidebarOnLeft", resourceCulture);

        public static string SidebarPositionDescription => ResourceManager.GetString("SidebarPositionDescription", resourceCulture);

        public static string SignatureFileFilter => ResourceManager.GetString("SignatureFileFilter", resourceCulture);

        public static string Signatures => ResourceManager.GetString("Signatures", resourceCulture);

        public static string Size => ResourceManager.GetString("Size", resourceCulture);

        public static string SmallSymbols => ResourceManager.GetString("SmallSymbols", resourceCulture);

        public static string SoftwareDescription => ResourceManager.GetString("SoftwareDescription", resourceCulture);

        public static string SoftwareTab => ResourceManager.GetString("SoftwareTab", resourceCulture);

        public static string Standard => ResourceManager.GetString("Standard", resourceCulture);

        public static string StartBackup => ResourceManager.GetString("StartBackup", resourceCulture);

        public static string StartBackupButton => ResourceManager.GetString("StartBackupButton", resourceCulture);

        public static string StartBackupButtonDesc => ResourceManager.GetString("StartBackupButtonDesc", resourceCulture);

        public static string StartButton => ResourceManager.GetString("StartButton", resourceCulture);

        public static string StartCleaning => ResourceManager.GetString("StartCleaning", resourceCulture);

        public static string StartDefrag => ResourceManager.GetString("StartDefrag", resourceCulture);

        public static string StartManualClearing => ResourceManager.GetString("StartManualClearing", resourceCulture);

        public static string StartOSTRepairTool => ResourceManager.GetString("StartOSTRepairTool", resourceCulture);

        public static string StartOSTRepairToolDescription => ResourceManager.GetString("StartOSTRepairToolDescription", resourceCulture);

        public static string StartPSTRepairTool => ResourceManager.GetString("StartPSTRepairTool", resourceCulture);

        public static string StartPSTRepairToolDescription => ResourceManager.GetString("StartPSTRepairToolDescription", resourceCulture);

        public static string StartRestoreButton => ResourceManager.GetString("StartRestoreButton", resourceCulture);

        public static string StartRestoreButtonDesc => ResourceManager.GetString("StartRestoreButtonDesc", resourceCulture);

        public static string Status => ResourceManager.GetString("Status", resourceCulture);

        public static string SubKey => ResourceManager.GetString("SubKey", resourceCulture);

        public static string SuccessDialogs => ResourceManager.GetString("SuccessDialogs", resourceCulture);

        public static string SuccessExport => ResourceManager.GetString("SuccessExport", resourceCulture);

        public static string SuccessImport => ResourceManager.GetString("SuccessImport", resourceCulture);

        public static string SuccessRepair => ResourceManager.GetString("SuccessRepair", resourceCulture);

        public static string SureToDeletePST => ResourceManager.GetString("SureToDeletePST", resourceCulture);

        public static string SureToReInstall => ResourceManager.GetString("SureToReInstall", resourceCulture);

        public static string SureToRepair => ResourceManager.GetString("SureToRepair", resourceCulture);

        public static string SystemObserverAutomaticStart => ResourceManager.GetString("SystemObserverAutomaticStart", resourceCulture);

        public static string SystemSettings => ResourceManager.GetString("SystemSettings", resourceCulture);

        public static string TabActiveX => ResourceManager.GetString("TabActiveX", resourceCulture);

        public static string TabFolder => ResourceManager.GetString("TabFolder", resourceCulture);

        public static string TabMaintenance => ResourceManager.GetString("TabMaintenance", resourceCulture);

        public static string TabOffice => ResourceManager.GetString("TabOffice", resourceCulture);

        public static string TabOther => ResourceManager.GetString("TabOther", resourceCulture);

        public static string TabRepair => ResourceManager.GetString("TabRepair", resourceCulture);

        public static string TabSecurity => ResourceManager.GetString("TabSecurity", resourceCulture);

        public static string TaskSchedulerAdded => ResourceManager.GetString("TaskSchedulerAdded", resourceCulture);

        public static string TaskSchedulerFolderAdded => ResourceManager.GetString("TaskSchedulerFolderAdded", resourceCulture);

        public static string TaskSchedulerFolderNameDE => ResourceManager.GetString("TaskSchedulerFolderNameDE", resourceCulture);

        public static string TaskSchedulerFolderNameEN => ResourceManager.GetString("TaskSchedulerFolderNameEN", resourceCulture);

        public static string TaskSchedulerFolderOnWork => ResourceManager.GetString("TaskSchedulerFolderOnWork", resourceCulture);

        public static string TaskSchedulerFolderRemoved => ResourceManager.GetString("TaskSchedulerFolderRemoved", resourceCulture);

        public static string TaskSchedulerFolderStatusDisabled => ResourceManager.GetString("TaskSchedulerFolderStatusDisabled", resourceCulture);

        public static string TaskSchedulerFolderStatusEnabled => ResourceManager.GetString("TaskSchedulerFolderStatusEnabled", resourceCulture);

        public static string TaskSchedulerHeader => ResourceManager.GetString("TaskSchedulerHeader", resourceCulture);

        public static string TaskSchedulerNameDE => ResourceManager.GetString("TaskSchedulerNameDE", resourceCulture);

        public static string TaskSchedulerNameEN => ResourceManager.GetString("TaskSchedulerNameEN", resourceCulture);

        public static string TaskSchedulerRegistryDescription => ResourceManager.GetString("TaskSchedulerRegistryDescription", resourceCulture);

        public static string TaskSchedulerRegistryOnWork => ResourceManager.GetString("TaskSchedulerRegistryOnWork", resourceCulture);

        public static string TaskSchedulerRemove => ResourceManager.GetString("TaskSchedulerRemove", resourceCulture);

        public static string TaskSchedulerRemoved => ResourceManager.GetString("TaskSchedulerRemoved", resourceCulture);

        public static string TaskSchedulerSave => ResourceManager.GetString("TaskSchedulerSave", resourceCulture);

        public static string TaskSchedulerStatusDisabled => ResourceManager.GetString("TaskSchedulerStatusDisabled", resourceCulture);

        public static string TaskSchedulerStatusEnabled => ResourceManager.GetString("TaskSchedulerStatusEnabled", resourceCulture);

        public static string TaskSchedulerTab => ResourceManager.GetString("TaskSchedulerTab", resourceCulture);

        public static string TextType => ResourceManager.GetString("TextType", resourceCulture);

        public static string TextTypeGroup => ResourceManager.GetString("TextTypeGroup", resourceCulture);

        public static string Title => ResourceManager.GetString("Title", resourceCulture);

        public static string TitleEndWithDot => ResourceManager.GetString("TitleEndWithDot", resourceCulture);

        public static string ToScanExceptionList => ResourceManager.GetString("ToScanExceptionList", resourceCulture);

        public static string TooltipAttachBlock => ResourceManager.GetString("TooltipAttachBlock", resourceCulture);

        public static string TooltipAttachUnblock => ResourceManager.GetString("TooltipAttachUnblock", resourceCulture);

        public static string TooltipDisabledItems => ResourceManager.GetString("TooltipDisabledItems", resourceCulture);

        public static string TooltipEMail => ResourceManager.GetString("TooltipEMail", resourceCulture);

        public static string TooltipJournal => ResourceManager.GetString("TooltipJournal", resourceCulture);

        public static string TooltipPSTFile => ResourceManager.GetString("TooltipPSTFile", resourceCulture);

        public static string TooltipSignatures => ResourceManager.GetString("TooltipSignatures", resourceCulture);

        public static string TrailExpiration => ResourceManager.GetString("TrailExpiration", resourceCulture);

        public static string Turbo => ResourceManager.GetString("Turbo", resourceCulture);

        public static string TweakControlPanel => ResourceManager.GetString("TweakControlPanel", resourceCulture);

        public static string Type => ResourceManager.GetString("Type", resourceCulture);

        public static string UnblockAllItem => ResourceManager.GetString("UnblockAllItem", resourceCulture);

        public static string UnblockSelectedItem => ResourceManager.GetString("UnblockSelectedItem", resourceCulture);

        public static string UnknownType => ResourceManager.GetString("UnknownType", resourceCulture);

        public static string UnknownTypeGroup => ResourceManager.GetString("UnknownTypeGroup", resourceCulture);

        public static string UnselectAll => ResourceManager.GetString("UnselectAll", resourceCulture);

        public static string Update => ResourceManager.GetString("Update", resourceCulture);

        public static string UpdateAvailable => ResourceManager.GetString("UpdateAvailable", resourceCulture);

        public static string UpdateCheckFailed => ResourceManager.GetString("UpdateCheckFailed", resourceCulture);

        public static string UpdateItem => ResourceManager.GetString("UpdateItem", resourceCulture);

        public static string UpdateMsgBoxHeader => ResourceManager.GetString("UpdateMsgBoxHeader", resourceCulture);

        public static string UpdateMsgBoxText => ResourceManager.GetString("UpdateMsgBoxText", resourceCulture);

        public static string UpdateNewVersion => ResourceManager.GetString("UpdateNewVersion", resourceCulture);

        public static string UpdateNoNewVersion => ResourceManager.GetString("UpdateNoNewVersion", resourceCulture);

        public static string UseAppProtection => ResourceManager.GetString("UseAppProtection", resourceCulture);

        public static string UsedPageFileSize => ResourceManager.GetString("UsedPageFileSize", resourceCulture);

        public static string UsedPhysicalMemSize => ResourceManager.GetString("UsedPhysicalMemSize", resourceCulture);

        public static string UsedVirtualMemSize => ResourceManager.GetString("UsedVirtualMemSize", resourceCulture);

        public static string Value => ResourceManager.GetString("Value", resourceCulture);

        public static string ValueName => ResourceManager.GetString("ValueName", resourceCulture);

        public static string Version => ResourceManager.GetString("Version", resourceCulture);

        public static string VeryHigh => ResourceManager.GetString("VeryHigh", resourceCulture);

        public static string ViewDescription => ResourceManager.GetString("ViewDescription", resourceCulture);

        public static string ViewTab => ResourceManager.GetString("ViewTab", resourceCulture);

        public static string Visio => ResourceManager.GetString("Visio", resourceCulture);

        public static string VisioDescription => ResourceManager.GetString("VisioDescription", resourceCulture);

        public static string WMIDefrag => ResourceManager.GetString("WMIDefrag", resourceCulture);

        public static string WMIDefragDescription => ResourceManager.GetString("WMIDefragDescription", resourceCulture);

        public static string WaitForConnection => ResourceManager.GetString("WaitForConnection", resourceCulture);

        public static string WaitForEndOfDefrag => ResourceManager.GetString("WaitForEndOfDefrag", resourceCulture);

        public static string WaitingText => ResourceManager.GetString("WaitingText", resourceCulture);

        public static string Warning => ResourceManager.GetString("Warning", resourceCulture);

        public static string WinExplorerDescription => ResourceManager.GetString("WinExplorerDescription", resourceCulture);

        public static string WindowsConfigFunctions => ResourceManager.GetString("WindowsConfigFunctions", resourceCulture);

        public static string WindowsExplorerTab => ResourceManager.GetString("WindowsExplorerTab", resourceCulture);

        public static string WindowsRestart => ResourceManager.GetString("WindowsRestart", resourceCulture);

        public static string WindowsTools => ResourceManager.GetString("WindowsTools", resourceCulture);

        public static string WindowsToolsDescription => ResourceManager.GetString("WindowsToolsDescription", resourceCulture);

        public static string Wizard => ResourceManager.GetString("Wizard", resourceCulture);

        public static string WizardAnalysis => ResourceManager.GetString("WizardAnalysis", resourceCulture);

        public static string WizardDefrag => ResourceManager.GetString("WizardDefrag", resourceCulture);

        public static string WizardFinish => ResourceManager.GetString("WizardFinish", resourceCulture);

        public static string WizardHeader => ResourceManager.GetString("WizardHeader", resourceCulture);

        public static string WizardHeaderDescription => ResourceManager.GetString("WizardHeaderDescription", resourceCulture);

        public static string WizardNotStarted => ResourceManager.GetString("WizardNotStarted", resourceCulture);

        public static string WizardOLKAvailableBackupFiles => ResourceManager.GetString("WizardOLKAvailableBackupFiles", resourceCulture);

        public static string WizardOLKAvailableEmails => ResourceManager.GetString("WizardOLKAvailableEmails", resourceCulture);

        public static string WizardOLKBackupDescription => ResourceManager.GetString("WizardOLKBackupDescription", resourceCulture);

        public static string WizardOLKBackupHeader => ResourceManager.GetString("WizardOLKBackupHeader", resourceCulture);

        public static string WizardOLKRestoreDescription => ResourceManager.GetString("WizardOLKRestoreDescription", resourceCulture);

        public static string WizardOLKRestoreHeader => ResourceManager.GetString("WizardOLKRestoreHeader", resourceCulture);

        public static string WizardRegistryAnalysis => ResourceManager.GetString("WizardRegistryAnalysis", resourceCulture);

        public static string WizardRegistryDefrag => ResourceManager.GetString("WizardRegistryDefrag", resourceCulture);

        public static string WizardStartWizard => ResourceManager.GetString("WizardStartWizard", resourceCulture);

        public static string WizardWindowsRestart => ResourceManager.GetString("WizardWindowsRestart", resourceCulture);

        public static string Word => ResourceManager.GetString("Word", resourceCulture);

        public static string WordDescription => ResourceManager.GetString("WordDescription", resourceCulture);

        public static string Workplace => ResourceManager.GetString("Workplace", resourceCulture);

        public static string Yes => ResourceManager.GetString("Yes", resourceCulture);

        public static string btnCancelMemoryDefrag => ResourceManager.GetString("btnCancelMemoryDefrag", resourceCulture);

        public static string btnDiscard => ResourceManager.GetString("btnDiscard", resourceCulture);

        public static string btnDiskDefrag => ResourceManager.GetString("btnDiskDefrag", resourceCulture);

        public static string btnDiskDefragDesc => ResourceManager.GetString("btnDiskDefragDesc", resourceCulture);

        public static string btnDiskPartitionAnalysis => ResourceManager.GetString("btnDiskPartitionAnalysis", resourceCulture);

        public static string btnDiskPartitionAnalysisDesc => ResourceManager.GetString("btnDiskPartitionAnalysisDesc", resourceCulture);

        public static string btnStartHarddiskScan => ResourceManager.GetString("btnStartHarddiskScan", resourceCulture);

        public static string btnStartHarddiskScanCancel => ResourceManager.GetString("btnStartHarddiskScanCancel", resourceCulture);

        public static string btnStartHarddiskScanClear => ResourceManager.GetString("btnStartHarddiskScanClear", resourceCulture);

        public static string btnStartMemoryDefrag => ResourceManager.GetString("btnStartMemoryDefrag", resourceCulture);

        public static string btnTempFileAndRecycleBinClean => ResourceManager.GetString("btnTempFileAndRecycleBinClean", resourceCulture);

        public static string btnTempFileAndRecycleBinCleanDesc => ResourceManager.GetString("btnTempFileAndRecycleBinCleanDesc", resourceCulture);

        public static string btnWindowsCleanTool => ResourceManager.GetString("btnWindowsCleanTool", resourceCulture);

        public static string btnWindowsCleanToolDesc => ResourceManager.GetString("btnWindowsCleanToolDesc", resourceCulture);

        public static string btnWindowsRestoreTool => ResourceManager.GetString("btnWindowsRestoreTool", resourceCulture);

        public static string btnWindowsRestoreToolDesc => ResourceManager.GetString("btnWindowsRestoreToolDesc", resourceCulture);

        public static string ckbAutomaticMemoryDefrag => ResourceManager.GetString("ckbAutomaticMemoryDefrag", resourceCulture);

        public static string ckbCorrectAll => ResourceManager.GetString("ckbCorrectAll", resourceCulture);

        public static string ckbCorrectAutorun => ResourceManager.GetString("ckbCorrectAutorun", resourceCulture);

        public static string ckbCorrectDisabledElements => ResourceManager.GetString("ckbCorrectDisabledElements", resourceCulture);

        public static string ckbCorrectRestoreDocuments => ResourceManager.GetString("ckbCorrectRestoreDocuments", resourceCulture);

        public static string ckbCreateVBAProjects => ResourceManager.GetString("ckbCreateVBAProjects", resourceCulture);

        public static string ckbDeveloper => ResourceManager.GetString("ckbDeveloper", resourceCulture);

        public static string ckbDisableAllAddins => ResourceManager.GetString("ckbDisableAllAddins", resourceCulture);

        public static string ckbEditorOptions => ResourceManager.GetString("ckbEditorOptions", resourceCulture);

        public static string ckbEnableCOMAddIns => ResourceManager.GetString("ckbEnableCOMAddIns", resourceCulture);

        public static string ckbEventsEnabled => ResourceManager.GetString("ckbEventsEnabled", resourceCulture);

        public static string ckbExplorerOptions => ResourceManager.GetString("ckbExplorerOptions", resourceCulture);

        public static string ckbFindEmptyFiles => ResourceManager.GetString("ckbFindEmptyFiles", resourceCulture);

        public static string ckbFindEmptyFolders => ResourceManager.GetString("ckbFindEmptyFolders", resourceCulture);

        public static string ckbIntensivDiskPartitionCheck => ResourceManager.GetString("ckbIntensivDiskPartitionCheck", resourceCulture);

        public static string ckbLoadVBAProjectsFromText => ResourceManager.GetString("ckbLoadVBAProjectsFromText", resourceCulture);

        public static string ckbNoTBPromptUnsignedAddin => ResourceManager.GetString("ckbNoTBPromptUnsignedAddin", resourceCulture);

        public static string ckbNoVBA => ResourceManager.GetString("ckbNoVBA", resourceCulture);

        public static string ckbOrphanedShortCuts => ResourceManager.GetString("ckbOrphanedShortCuts", resourceCulture);

        public static string ckbRecycleBinClearing => ResourceManager.GetString("ckbRecycleBinClearing", resourceCulture);

        public static string ckbRepairEmailAddressesBar => ResourceManager.GetString("ckbRepairEmailAddressesBar", resourceCulture);

        public static string ckbRepairFactory => ResourceManager.GetString("ckbRepairFactory", resourceCulture);

        public static string ckbRepairNormalDOT => ResourceManager.GetString("ckbRepairNormalDOT", resourceCulture);

        public static string ckbRepairNormalDOTV12 => ResourceManager.GetString("ckbRepairNormalDOTV12", resourceCulture);

        public static string ckbRepairOptions => ResourceManager.GetString("ckbRepairOptions", resourceCulture);

        public static string ckbRepairOutlookBar => ResourceManager.GetString("ckbRepairOutlookBar", resourceCulture);

        public static string ckbRepairSendReceiveSettings => ResourceManager.GetString("ckbRepairSendReceiveSettings", resourceCulture);

        public static string ckbRepairToolbars => ResourceManager.GetString("ckbRepairToolbars", resourceCulture);

        public static string ckbRepairWithInstallerInclUser => ResourceManager.GetString("ckbRepairWithInstallerInclUser", resourceCulture);

        public static string ckbRequireAddSign => ResourceManager.GetString("ckbRequireAddSign", resourceCulture);

        public static string ckbSearchInSubFolders => ResourceManager.GetString("ckbSearchInSubFolders", resourceCulture);

        public static string ckbSecurityManagedByExchange => ResourceManager.GetString("ckbSecurityManagedByExchange", resourceCulture);

        public static string ckbStartOnNewBoot => ResourceManager.GetString("ckbStartOnNewBoot", resourceCulture);

        public static string ckbTempFolderClearing => ResourceManager.GetString("ckbTempFolderClearing", resourceCulture);

        public static string ckbTrustAddins => ResourceManager.GetString("ckbTrustAddins", resourceCulture);

        public static string ckbTrustVBProjects => ResourceManager.GetString("ckbTrustVBProjects", resourceCulture);

        public static string colAddinsLoadBehavior => ResourceManager.GetString("colAddinsLoadBehavior", resourceCulture);

        public static string colAddinsType => ResourceManager.GetString("colAddinsType", resourceCulture);

        public static string cptAutomaticFolderClearing => ResourceManager.GetString("cptAutomaticFolderClearing", resourceCulture);

        public static string cptHarddiskAnalysingAndCleaning => ResourceManager.GetString("cptHarddiskAnalysingAndCleaning", resourceCulture);

        public static string cptManuelDefrag => ResourceManager.GetString("cptManuelDefrag", resourceCulture);

        public static string cptMemoryDefrag => ResourceManager.GetString("cptMemoryDefrag", resourceCulture);

        public static string cptTempFolderAndRecycleBin => ResourceManager.GetString("cptTempFolderAndRecycleBin", resourceCulture);

        public static string cptWindowsTools => ResourceManager.GetString("cptWindowsTools", resourceCulture);

        public static string lblOptimizeProgress => ResourceManager.GetString("lblOptimizeProgress", resourceCulture);

        public static string mnuAppProtect => ResourceManager.GetString("mnuAppProtect", resourceCulture);

        public static string rdoAtTime => ResourceManager.GetString("rdoAtTime", resourceCulture);

        public static string rdoByMinMemory => ResourceManager.GetString("rdoByMinMemory", resourceCulture);

        public static string rdoByTimer => ResourceManager.GetString("rdoByTimer", resourceCulture);

        public static string rlblMemoryStatus => ResourceManager.GetString("rlblMemoryStatus", resourceCulture);
    }
}
