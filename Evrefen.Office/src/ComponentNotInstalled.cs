/*
 * Stands in for an Office product that is not installed. It implements the Outlook, security,
 * repair, Visio and common-settings interfaces with members that do nothing: getters return false,
 * empty arrays or null, setters and actions ignore their input, and both repair calls report
 * false. Only Supports, RepairSupport and Security create an object, once, and then cache it.
 */
using System;
using Evrefen.Office.Abstract;
using Evrefen.Office.Data;

namespace Evrefen.Office
{
  /// <summary>
  /// Erzeugt eine Neue Instanze (Object) für das Komponenten-Object
  /// </summary>
  public class ComponentNotInstalled : ComponentBase, ISecuritySupport, IOutlookExtendedSupport, IOutlookBaseSupport, IOutlookJournalSupport, IOutlookExtended2007Support, IRepairSupport, IRepairWithInstallerSupport, IExtendedSecurity4VisioSupport, IOfficeCommon
  {
    private RepairOptionsSupport _repairOptionsSupport;
    private SupportedFeatures _supportedFeatures;
    private Security _security;

    /// <summary>
    /// Gets the supported properties of this instance.
    /// </summary>
    public override SupportedFeatures Supports
    {
      get
      {
        if (_supportedFeatures == null)
        {
          // Every flag is false, so any feature check against this object fails; the instance is
          // built on first access and reused afterwards.
          _supportedFeatures = new SupportedFeatures(supportCOMAddins: false, supportAddins: false,
            supportSecurity: false, supportDefaultPathConfig: false, repairWithInstaller: false,
            quickRepair: false, correctingDisabledItems: false);
        }
        return _supportedFeatures;
      }
    }

    /// <summary>
    /// Gets the repair options that supports this instance.
    /// </summary>
    public override RepairOptionsSupport RepairSupport
    {
      get
      {
        if (_repairOptionsSupport == null)
        {
          // All three repair options are off; like Supports, it is built once and cached.
          _repairOptionsSupport = new RepairOptionsSupport(false, false, false);
        }
        return _repairOptionsSupport;
      }
    }

    /// <summary>
    /// Dismiss old informations and load the actual data.
    /// </summary>
    public override void Reload()
    {
    }

    /// <exception cref="OfficeNotFoundException"/>
    public ComponentNotInstalled(OfficeProducts product) : base(OfficeVersionReader.CreateInstanceAtFailed(product))
    {
    }

    public Security Security
    {
      get
      {
        if (_security == null)
        {
          // Security is still read for this component, with false as the second argument. The
          // result is cached, and Reload does nothing here, so every later call returns the same
          // object.
          _security = Security.Read(this, false);
        }
        return _security;
      }
    }

    public Attachment[] AttachmentSecurity
    {
      // Each get returns a new empty array and the setter drops the value, so a write is never
      // visible on a later read.
      get { return new Attachment[0]; }
      set { }
    }

    public void LoadAlwaysDefaultProfile(bool value)
    {
    }

    public bool PickLogonProfile
    {
      get { return false; }
    }

    public void SetDefaultProfile(EMail email)
    {
    }

    public void SetDefaultProfile(string profileName)
    {
    }

    public bool IsMinToTray
    {
      get { return false; }
      set { }
    }

    public bool UseExchangeServerSecurity
    {
      get { return false; }
      set { }
    }

    public EMail[] EMails
    {
      get { return new EMail[0]; }
    }

    public PSTFile[] PSTFiles
    {
      get { return new PSTFile[0]; }
    }

    public Journal[] Journals
    {
      get { return new Journal[0]; }
    }

    public Signature[] Signatures
    {
      get { return new Signature[0]; }
    }

    public void StartPSTRepairTool()
    {
    }

    public void StartOSTRepairTool()
    {
    }

    public bool ExistsExchangeAccount
    {
      get { return false; }
    }

    public bool IsSearchDownloadPromptDisabled
    {
      get { return false; }
      set { }
    }

    public bool Repair(RepairOptions options)
    {
      return false;
    }

    public bool RepairWithInstaller(bool delUserSettings)
    {
      return false;
    }

    /// <summary>
    /// Returns null rather than an empty object, so callers must check before using it.
    /// </summary>
    public ExtendedSecurity4Visio ExtendedSecurity
    {
      get { return null; }
    }

    /// <summary>
    /// Also null, so callers need a null check here too.
    /// </summary>
    public OfficeCommon CommonSettings
    {
      get
      {
        return null;
      }
    }


    /// <summary>
    /// Left empty because Supports and RepairSupport build their own fixed values.
    /// </summary>
    protected internal override void SetSupportedProperties()
    {
    }
  }
}
