//------------------------------------------------------------------------------
// Strongly typed access to Resources/strings.resx (written for the build; the first commit had no designer class).
//------------------------------------------------------------------------------
namespace Evrefen.OfficeCleanUP.Resources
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
                    resourceMan = new ResourceManager("Evrefen.OfficeCleanUP.Resources.strings", typeof(strings).Assembly);
                return resourceMan;
            }
        }

        public static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        public static string About => ResourceManager.GetString("About", resourceCulture);

        public static string AboutThisProgram => ResourceManager.GetString("AboutThisProgram", resourceCulture);

        public static string Access => ResourceManager.GetString("Access", resourceCulture);

        public static string AccessDescription => ResourceManager.GetString("AccessDescription", resourceCulture);

        public static string Account => ResourceManager.GetString("Account", resourceCulture);

        public static string Actions => ResourceManager.GetString("Actions", resourceCulture);

        public static string Activate => ResourceManager.GetString("Activate", resourceCulture);

        public static string ActivateAllControlsWithoutConstrains => ResourceManager.GetString("ActivateAllControlsWithoutConstrains", resourceCulture);

        public static string Addins => ResourceManager.GetString("Addins", resourceCulture);

        public static string AllInstalledOfficeApplications => ResourceManager.GetString("AllInstalledOfficeApplications", resourceCulture);

        public static string AppIsStarted => ResourceManager.GetString("AppIsStarted", resourceCulture);

        public static string Apply => ResourceManager.GetString("Apply", resourceCulture);

        public static string Attachments => ResourceManager.GetString("Attachments", resourceCulture);

        public static string BlockAllItem => ResourceManager.GetString("BlockAllItem", resourceCulture);

        public static string BlockSelectedItem => ResourceManager.GetString("BlockSelectedItem", resourceCulture);

        public static string Cancel => ResourceManager.GetString("Cancel", resourceCulture);

        public static string CheckUncheckJournals => ResourceManager.GetString("CheckUncheckJournals", resourceCulture);

        public static string ChooseProfile => ResourceManager.GetString("ChooseProfile", resourceCulture);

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

        public static string ckbLoadVBAProjectsFromText => ResourceManager.GetString("ckbLoadVBAProjectsFromText", resourceCulture);

        public static string ckbNoTBPromptUnsignedAddin => ResourceManager.GetString("ckbNoTBPromptUnsignedAddin", resourceCulture);

        public static string ckbNoVBA => ResourceManager.GetString("ckbNoVBA", resourceCulture);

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

        public static string ckbSecurityManagedByExchange => ResourceManager.GetString("ckbSecurityManagedByExchange", resourceCulture);

        public static string ckbTrustAddins => ResourceManager.GetString("ckbTrustAddins", resourceCulture);

        public static string ckbTrustVBProjects => ResourceManager.GetString("ckbTrustVBProjects", resourceCulture);

        public static string colAddinsLoadBehavior => ResourceManager.GetString("colAddinsLoadBehavior", resourceCulture);

        public static string colAddinsType => ResourceManager.GetString("colAddinsType", resourceCulture);

        public static string ColorScheme => ResourceManager.GetString("ColorScheme", resourceCulture);

        public static string Comment => ResourceManager.GetString("Comment", resourceCulture);

        public static string Configurable => ResourceManager.GetString("Configurable", resourceCulture);

        public static string Configure => ResourceManager.GetString("Configure", resourceCulture);

        public static string ConfigureDescription => ResourceManager.GetString("ConfigureDescription", resourceCulture);

        public static string Correct => ResourceManager.GetString("Correct", resourceCulture);

        public static string CorrectDescription => ResourceManager.GetString("CorrectDescription", resourceCulture);

        public static string CreateDate => ResourceManager.GetString("CreateDate", resourceCulture);

        public static string CTFMonDesc => ResourceManager.GetString("CTFMonDesc", resourceCulture);

        public static string Datafiles => ResourceManager.GetString("Datafiles", resourceCulture);

        public static string Deactivate => ResourceManager.GetString("Deactivate", resourceCulture);

        public static string DefaultProfile => ResourceManager.GetString("DefaultProfile", resourceCulture);

        public static string DefaultSettings => ResourceManager.GetString("DefaultSettings", resourceCulture);

        public static string Delete => ResourceManager.GetString("Delete", resourceCulture);

        public static string DeleteEntry => ResourceManager.GetString("DeleteEntry", resourceCulture);

        public static string Description => ResourceManager.GetString("Description", resourceCulture);

        public static string DisableAllControlsWithoutNotice => ResourceManager.GetString("DisableAllControlsWithoutNotice", resourceCulture);

        public static string DisabledItemFound => ResourceManager.GetString("DisabledItemFound", resourceCulture);

        public static string DisabledItemsFound => ResourceManager.GetString("DisabledItemsFound", resourceCulture);

        public static string DisableSearchDownloadPrompt => ResourceManager.GetString("DisableSearchDownloadPrompt", resourceCulture);

        public static string DisableSearchDownloadPromptDescription => ResourceManager.GetString("DisableSearchDownloadPromptDescription", resourceCulture);

        public static string DontShowRepairSuccessMessage => ResourceManager.GetString("DontShowRepairSuccessMessage", resourceCulture);

        public static string EMailAddress => ResourceManager.GetString("EMailAddress", resourceCulture);

        public static string EMailFileDialogFilter => ResourceManager.GetString("EMailFileDialogFilter", resourceCulture);

        public static string EMailFileDialogOpenFilter => ResourceManager.GetString("EMailFileDialogOpenFilter", resourceCulture);

        public static string EMails => ResourceManager.GetString("EMails", resourceCulture);

        public static string English => ResourceManager.GetString("English", resourceCulture);

        public static string ErrorAtAccountImport => ResourceManager.GetString("ErrorAtAccountImport", resourceCulture);

        public static string ErrorAtCopingPSTFiles => ResourceManager.GetString("ErrorAtCopingPSTFiles", resourceCulture);

        public static string ErrorAtRepairing => ResourceManager.GetString("ErrorAtRepairing", resourceCulture);

        public static string Excel => ResourceManager.GetString("Excel", resourceCulture);

        public static string ExcelDescription => ResourceManager.GetString("ExcelDescription", resourceCulture);

        public static string Exit => ResourceManager.GetString("Exit", resourceCulture);

        public static string Export => ResourceManager.GetString("Export", resourceCulture);

        public static string ExportDescription => ResourceManager.GetString("ExportDescription", resourceCulture);

        public static string ExportImportCanntBeStarting => ResourceManager.GetString("ExportImportCanntBeStarting", resourceCulture);

        public static string Extension => ResourceManager.GetString("Extension", resourceCulture);

        public static string FileName => ResourceManager.GetString("FileName", resourceCulture);

        public static string FileNotFound => ResourceManager.GetString("FileNotFound", resourceCulture);

        public static string Finish => ResourceManager.GetString("Finish", resourceCulture);

        public static string Folder => ResourceManager.GetString("Folder", resourceCulture);

        public static string FolderBrowseDescription => ResourceManager.GetString("FolderBrowseDescription", resourceCulture);

        public static string FolderCantCreating => ResourceManager.GetString("FolderCantCreating", resourceCulture);

        public static string Frontpage => ResourceManager.GetString("Frontpage", resourceCulture);

        public static string FrontpageDescription => ResourceManager.GetString("FrontpageDescription", resourceCulture);

        public static string Functions => ResourceManager.GetString("Functions", resourceCulture);

        public static string German => ResourceManager.GetString("German", resourceCulture);

        public static string HelpToolTip => ResourceManager.GetString("HelpToolTip", resourceCulture);

        public static string High => ResourceManager.GetString("High", resourceCulture);

        public static string Home => ResourceManager.GetString("Home", resourceCulture);

        public static string ID => ResourceManager.GetString("ID", resourceCulture);

        public static string Import => ResourceManager.GetString("Import", resourceCulture);

        public static string ImportDescription => ResourceManager.GetString("ImportDescription", resourceCulture);

        public static string Info => ResourceManager.GetString("Info", resourceCulture);

        public static string Infopath => ResourceManager.GetString("Infopath", resourceCulture);

        public static string InfopathDescription => ResourceManager.GetString("InfopathDescription", resourceCulture);

        public static string Information => ResourceManager.GetString("Information", resourceCulture);

        public static string Internet => ResourceManager.GetString("Internet", resourceCulture);

        public static string InternetItem => ResourceManager.GetString("InternetItem", resourceCulture);

        public static string Journaling => ResourceManager.GetString("Journaling", resourceCulture);

        public static string Languages => ResourceManager.GetString("Languages", resourceCulture);

        public static string LargeSymbols => ResourceManager.GetString("LargeSymbols", resourceCulture);

        public static string LastChanged => ResourceManager.GetString("LastChanged", resourceCulture);

        public static string LicenseDemoDays => ResourceManager.GetString("LicenseDemoDays", resourceCulture);

        public static string LicenseDisabledText => ResourceManager.GetString("LicenseDisabledText", resourceCulture);

        public static string LicenseHeader => ResourceManager.GetString("LicenseHeader", resourceCulture);

        public static string LicenseKey => ResourceManager.GetString("LicenseKey", resourceCulture);

        public static string LicenseKeyInvalid => ResourceManager.GetString("LicenseKeyInvalid", resourceCulture);

        public static string LicenseRequired => ResourceManager.GetString("LicenseRequired", resourceCulture);

        public static string ListOfBlockedAttaches => ResourceManager.GetString("ListOfBlockedAttaches", resourceCulture);

        public static string ListOfSignatures => ResourceManager.GetString("ListOfSignatures", resourceCulture);

        public static string ListOfUnblockedAttaches => ResourceManager.GetString("ListOfUnblockedAttaches", resourceCulture);

        public static string LoggingDisabled => ResourceManager.GetString("LoggingDisabled", resourceCulture);

        public static string LoggingEnabled => ResourceManager.GetString("LoggingEnabled", resourceCulture);

        public static string LoggingEnabledWarning => ResourceManager.GetString("LoggingEnabledWarning", resourceCulture);

        public static string LookForUpdates => ResourceManager.GetString("LookForUpdates", resourceCulture);

        public static string Low => ResourceManager.GetString("Low", resourceCulture);

        public static string Main => ResourceManager.GetString("Main", resourceCulture);

        public static string MenuAfterTime => ResourceManager.GetString("MenuAfterTime", resourceCulture);

        public static string MenuAlwaysExpanded => ResourceManager.GetString("MenuAlwaysExpanded", resourceCulture);

        public static string MenuAnimation => ResourceManager.GetString("MenuAnimation", resourceCulture);

        public static string Middle => ResourceManager.GetString("Middle", resourceCulture);

        public static string MinToTray => ResourceManager.GetString("MinToTray", resourceCulture);

        public static string MinToTrayTooltip => ResourceManager.GetString("MinToTrayTooltip", resourceCulture);

        public static string Name => ResourceManager.GetString("Name", resourceCulture);

        public static string No => ResourceManager.GetString("No", resourceCulture);

        public static string NotEnoughRights => ResourceManager.GetString("NotEnoughRights", resourceCulture);

        public static string NotInstalled => ResourceManager.GetString("NotInstalled", resourceCulture);

        public static string NoUpdateAvailable => ResourceManager.GetString("NoUpdateAvailable", resourceCulture);

        public static string Office => ResourceManager.GetString("Office", resourceCulture);

        public static string OfficeDescription => ResourceManager.GetString("OfficeDescription", resourceCulture);

        public static string OK => ResourceManager.GetString("OK", resourceCulture);

        public static string OneNote => ResourceManager.GetString("OneNote", resourceCulture);

        public static string OneNoteDescription => ResourceManager.GetString("OneNoteDescription", resourceCulture);

        public static string OpenFolderInExplorer => ResourceManager.GetString("OpenFolderInExplorer", resourceCulture);

        public static string OpenOutlookExport => ResourceManager.GetString("OpenOutlookExport", resourceCulture);

        public static string OpenOutlookExportDescription => ResourceManager.GetString("OpenOutlookExportDescription", resourceCulture);

        public static string OpenOutlookImport => ResourceManager.GetString("OpenOutlookImport", resourceCulture);

        public static string OpenOutlookImportDescription => ResourceManager.GetString("OpenOutlookImportDescription", resourceCulture);

        public static string OpenRepairAssistant => ResourceManager.GetString("OpenRepairAssistant", resourceCulture);

        public static string Options => ResourceManager.GetString("Options", resourceCulture);

        public static string OtherApps => ResourceManager.GetString("OtherApps", resourceCulture);

        public static string OtherFunctions => ResourceManager.GetString("OtherFunctions", resourceCulture);

        public static string OtherInstallationIsRunning => ResourceManager.GetString("OtherInstallationIsRunning", resourceCulture);

        public static string OutgoingServer => ResourceManager.GetString("OutgoingServer", resourceCulture);

        public static string Outlook => ResourceManager.GetString("Outlook", resourceCulture);

        public static string OutlookDescription => ResourceManager.GetString("OutlookDescription", resourceCulture);

        public static string OutlookExportError => ResourceManager.GetString("OutlookExportError", resourceCulture);

        public static string OutlookExportSuccess => ResourceManager.GetString("OutlookExportSuccess", resourceCulture);

        public static string OutlookExportWasNotSupported => ResourceManager.GetString("OutlookExportWasNotSupported", resourceCulture);

        public static string OutlookImportSuccess => ResourceManager.GetString("OutlookImportSuccess", resourceCulture);

        public static string OutlookPSTFileExportFailed => ResourceManager.GetString("OutlookPSTFileExportFailed", resourceCulture);

        public static string OutlookPSTFileExportOutlookIsOpen => ResourceManager.GetString("OutlookPSTFileExportOutlookIsOpen", resourceCulture);

        public static string Powerpoint => ResourceManager.GetString("Powerpoint", resourceCulture);

        public static string PowerpointDescription => ResourceManager.GetString("PowerpointDescription", resourceCulture);

        public static string Preview => ResourceManager.GetString("Preview", resourceCulture);

        public static string Profile => ResourceManager.GetString("Profile", resourceCulture);

        public static string ProfilesSupportedFromV10 => ResourceManager.GetString("ProfilesSupportedFromV10", resourceCulture);

        public static string Project => ResourceManager.GetString("Project", resourceCulture);

        public static string ProjectDescription => ResourceManager.GetString("ProjectDescription", resourceCulture);

        public static string PromptBeforeActivateControls => ResourceManager.GetString("PromptBeforeActivateControls", resourceCulture);

        public static string PromptBeforeActivateUFICntrols => ResourceManager.GetString("PromptBeforeActivateUFICntrols", resourceCulture);

        public static string PSTFileOpenDialogFilter => ResourceManager.GetString("PSTFileOpenDialogFilter", resourceCulture);

        public static string Publisher => ResourceManager.GetString("Publisher", resourceCulture);

        public static string PublisherDescription => ResourceManager.GetString("PublisherDescription", resourceCulture);

        public static string Question => ResourceManager.GetString("Question", resourceCulture);

        public static string QuickRepair => ResourceManager.GetString("QuickRepair", resourceCulture);

        public static string Refresh => ResourceManager.GetString("Refresh", resourceCulture);

        public static string Remove => ResourceManager.GetString("Remove", resourceCulture);

        public static string RemoveDescription => ResourceManager.GetString("RemoveDescription", resourceCulture);

        public static string RepairAllOffice => ResourceManager.GetString("RepairAllOffice", resourceCulture);

        public static string RepairAndIsRunning => ResourceManager.GetString("RepairAndIsRunning", resourceCulture);

        public static string RepairOfficeSettings => ResourceManager.GetString("RepairOfficeSettings", resourceCulture);

        public static string RepairSuccess => ResourceManager.GetString("RepairSuccess", resourceCulture);

        public static string RepairWithInstaller => ResourceManager.GetString("RepairWithInstaller", resourceCulture);

        public static string RibbonGroupFunction => ResourceManager.GetString("RibbonGroupFunction", resourceCulture);

        public static string RibbonStyleBlack => ResourceManager.GetString("RibbonStyleBlack", resourceCulture);

        public static string RibbonStyleBlue => ResourceManager.GetString("RibbonStyleBlue", resourceCulture);

        public static string RibbonStyleOrange => ResourceManager.GetString("RibbonStyleOrange", resourceCulture);

        public static string SaveAs => ResourceManager.GetString("SaveAs", resourceCulture);

        public static string SecuredMode => ResourceManager.GetString("SecuredMode", resourceCulture);

        public static string SelectedFileNotFound => ResourceManager.GetString("SelectedFileNotFound", resourceCulture);

        public static string SelectFolder => ResourceManager.GetString("SelectFolder", resourceCulture);

        public static string SelectFolderDestination => ResourceManager.GetString("SelectFolderDestination", resourceCulture);

        public static string SelectFolderDestinationCombo => ResourceManager.GetString("SelectFolderDestinationCombo", resourceCulture);

        public static string SelectFolderSource => ResourceManager.GetString("SelectFolderSource", resourceCulture);

        public static string SelectFolderSourceCombo => ResourceManager.GetString("SelectFolderSourceCombo", resourceCulture);

        public static string SelectProfile => ResourceManager.GetString("SelectProfile", resourceCulture);

        public static string Service => ResourceManager.GetString("Service", resourceCulture);

        public static string ServiceFAQItem => ResourceManager.GetString("ServiceFAQItem", resourceCulture);

        public static string Shop => ResourceManager.GetString("Shop", resourceCulture);

        public static string ShopItem => ResourceManager.GetString("ShopItem", resourceCulture);

        public static string ShowLogFile => ResourceManager.GetString("ShowLogFile", resourceCulture);

        public static string SignatureFileFilter => ResourceManager.GetString("SignatureFileFilter", resourceCulture);

        public static string Signatures => ResourceManager.GetString("Signatures", resourceCulture);

        public static string Size => ResourceManager.GetString("Size", resourceCulture);

        public static string SMTPServer => ResourceManager.GetString("SMTPServer", resourceCulture);

        public static string StartOSTRepairTool => ResourceManager.GetString("StartOSTRepairTool", resourceCulture);

        public static string StartOSTRepairToolDescription => ResourceManager.GetString("StartOSTRepairToolDescription", resourceCulture);

        public static string StartPSTRepairTool => ResourceManager.GetString("StartPSTRepairTool", resourceCulture);

        public static string StartPSTRepairToolDescription => ResourceManager.GetString("StartPSTRepairToolDescription", resourceCulture);

        public static string SuccessDialogs => ResourceManager.GetString("SuccessDialogs", resourceCulture);

        public static string SuccessExport => ResourceManager.GetString("SuccessExport", resourceCulture);

        public static string SuccessImport => ResourceManager.GetString("SuccessImport", resourceCulture);

        public static string SuccessRepair => ResourceManager.GetString("SuccessRepair", resourceCulture);

        public static string SureToDeletePST => ResourceManager.GetString("SureToDeletePST", resourceCulture);

        public static string SureToReInstall => ResourceManager.GetString("SureToReInstall", resourceCulture);

        public static string SureToRepair => ResourceManager.GetString("SureToRepair", resourceCulture);

        public static string TabActiveX => ResourceManager.GetString("TabActiveX", resourceCulture);

        public static string TabFolder => ResourceManager.GetString("TabFolder", resourceCulture);

        public static string TabRepair => ResourceManager.GetString("TabRepair", resourceCulture);

        public static string TabSecurity => ResourceManager.GetString("TabSecurity", resourceCulture);

        public static string Title => ResourceManager.GetString("Title", resourceCulture);

        public static string TitleEndWithDot => ResourceManager.GetString("TitleEndWithDot", resourceCulture);

        public static string TooltipAttachBlock => ResourceManager.GetString("TooltipAttachBlock", resourceCulture);

        public static string TooltipAttachUnblock => ResourceManager.GetString("TooltipAttachUnblock", resourceCulture);

        public static string TooltipDisabledItems => ResourceManager.GetString("TooltipDisabledItems", resourceCulture);

        public static string TooltipEMail => ResourceManager.GetString("TooltipEMail", resourceCulture);

        public static string TooltipJournal => ResourceManager.GetString("TooltipJournal", resourceCulture);

        public static string TooltipPSTFile => ResourceManager.GetString("TooltipPSTFile", resourceCulture);

        public static string TooltipSignatures => ResourceManager.GetString("TooltipSignatures", resourceCulture);

        public static string UnblockAllItem => ResourceManager.GetString("UnblockAllItem", resourceCulture);

        public static string UnblockSelectedItem => ResourceManager.GetString("UnblockSelectedItem", resourceCulture);

        public static string Update => ResourceManager.GetString("Update", resourceCulture);

        public static string UpdateAvailable => ResourceManager.GetString("UpdateAvailable", resourceCulture);

        public static string UpdateCheckFailed => ResourceManager.GetString("UpdateCheckFailed", resourceCulture);

        public static string UpdateItem => ResourceManager.GetString("UpdateItem", resourceCulture);

        public static string Version => ResourceManager.GetString("Version", resourceCulture);

        public static string VeryHigh => ResourceManager.GetString("VeryHigh", resourceCulture);

        public static string Visio => ResourceManager.GetString("Visio", resourceCulture);

        public static string VisioDescription => ResourceManager.GetString("VisioDescription", resourceCulture);

        public static string Warning => ResourceManager.GetString("Warning", resourceCulture);

        public static string Wizard => ResourceManager.GetString("Wizard", resourceCulture);

        public static string WizardDescription => ResourceManager.GetString("WizardDescription", resourceCulture);

        public static string WizardHeader => ResourceManager.GetString("WizardHeader", resourceCulture);

        public static string WizardNotStarted => ResourceManager.GetString("WizardNotStarted", resourceCulture);

        public static string WizardOLKAvailableBackupFiles => ResourceManager.GetString("WizardOLKAvailableBackupFiles", resourceCulture);

        public static string WizardOLKAvailableEmails => ResourceManager.GetString("WizardOLKAvailableEmails", resourceCulture);

        public static string WizardOLKBackupDescription => ResourceManager.GetString("WizardOLKBackupDescription", resourceCulture);

        public static string WizardOLKBackupHeader => ResourceManager.GetString("WizardOLKBackupHeader", resourceCulture);

        public static string WizardOLKRestoreDescription => ResourceManager.GetString("WizardOLKRestoreDescription", resourceCulture);

        public static string WizardOLKRestoreHeader => ResourceManager.GetString("WizardOLKRestoreHeader", resourceCulture);

        public static string WizardRepairHeaderDescription => ResourceManager.GetString("WizardRepairHeaderDescription", resourceCulture);

        public static string WizardStartWizard => ResourceManager.GetString("WizardStartWizard", resourceCulture);

        public static string Word => ResourceManager.GetString("Word", resourceCulture);

        public static string WordDescription => ResourceManager.GetString("WordDescription", resourceCulture);

        public static string Yes => ResourceManager.GetString("Yes", resourceCulture);

    }
}
