/*
 * Hosts an access form, a navigation pane that holds a menu control, and the form's toolbar,
 * creating the form, pane and menu lazily under a lock on the instance. The license is checked
 * once in the constructor. NavPane, Toolbar, MdiParent, WindowState and ShowForm throw
 * NullReferenceException until BackupPath is set. The form's status text is forwarded to
 * OnSetStatusText, its menu-item changes select a tree item in the menu, and the menu's
 * show-control events are routed to the form. Closing the form unhooks that route and drops the
 * form, so the next access builds a new one.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using TD.Eyefinder;
using Evrefen.Common;
using Evrefen.Common.GetLicense;
using Evrefen.Access.Controls;
using Evrefen.Access.Forms;

namespace Evrefen.Access
{
  [LicenseProvider(typeof(EvrefenLicenseProvider))]	
  public class Plugin : IPlugin
  {
    public event StringReturnEventHandler	OnSetStatusText;
    public event EventHandler				OnExit;
    private EvrefenLicense _license;
    private String _backuppath;
    private String _configpath;
    private String _xmlmainsection;
    private FormAccess _formaccess;
    private NavigationPane _navpane;
    private MenuAccess _menu;

    public string XmlMainSection
    {
      get { return (_xmlmainsection); }
      set { _xmlmainsection=value; }
    }

    public string Name
    {
      get { return oFormAccess.Text; }
    }

    public Plugin()
    {
      // LicenseManager.Validate throws a LicenseException when the provider grants no valid
      // license, so construction fails instead of yielding an unlicensed plugin.
      _license = (EvrefenLicense) LicenseManager.Validate(this.GetType(), this);
    }

    ~Plugin()
    {
      // Dispose suppresses finalization, so this runs only when Dispose was never called.
      Dispose(); 
    }

    public void Dispose()
    {
      // Teardown errors are swallowed, and the finally block still suppresses finalization.
      try
      {
        if (_license!=null) _license.Dispose();
        _license = null;

        _backuppath=null;
        // Assigning null through the oMenu setter disposes the current menu.
        oMenu = null;

        if (_formaccess!=null) _formaccess.Dispose();
        _formaccess=null;

        if (_navpane!=null) _navpane.Dispose();
        _navpane = null;
      } catch {}
      finally
      { System.GC.SuppressFinalize(this); }
    }

    public string ConfigPath
    {
      get { return _configpath; }
      set { _configpath=value; }
    }

    public string BackupPath
    {
      get { return _backuppath; }
      set { _backuppath=value; }
    }

    private FormAccess oFormAccess
    {
      get
      {
        lock(this)
        {
          if (_formaccess==null)
          {
            // The field is assigned before the handlers are wired, so the nested oFormAccess call
            // in the menu hook returns this same form rather than recursing; the re-entered lock
            // is held by the same thread, which Monitor allows.
            _formaccess=new Evrefen.Access.Forms.FormAccess(this);
            _formaccess.OnSetStatusText+=delegate(object sender, StringReturnEventArgs e)
            {
              if (OnSetStatusText!=null) OnSetStatusText(sender, e);
            };
            _formaccess.OnChangeMenuItem+=new Evrefen.OffCommon.ShowControlHandler(this.ChangeMenuItem);
            // ClosingForm clears _formaccess, so a closed form is replaced on next access rather
            // than reused.
            _formaccess.Closed+=new EventHandler(this.ClosingForm);

            //Show/Hide - Events der MenuAccess weiterleiten
            oMenu.OnShowControl+=new Evrefen.OffCommon.ShowControlHandler(oFormAccess.ShowControl);
          }//if
          return _formaccess;
        }//lock
      }//get
    }//prop

    public NavigationPane NavPane
    {
      get
      {
        lock(this)
        {
          if (_backuppath==null)
            throw new NullReferenceException("Bevor das Property NavPane geholt werden kann, muss der Backup-Pfad hinterlegt sein.");
    
          if (_navpane==null)
          {
            _navpane = new NavigationPane();

            _navpane.Text = Language.GetString(10005);
            _navpane.LargeImage=Evrefen.Common.Plugin.GetImage(Common.ImageSize.Large);
            _navpane.SmallImage=Evrefen.Common.Plugin.GetImage(Common.ImageSize.Small);
            // The menu is docked to fill, so it takes the whole pane.
            _navpane.Controls.Add(oMenu);
          }//if
  
          return _navpane;
        }//lock
      }//get
    }//prop

    public TD.SandBar.ToolBar Toolbar
    {
      get 
      { 
        if (_backuppath==null)
          throw new NullReferenceException("Bevor das Property Toolbar geholt werden kann, muss der Backup-Pfad hinterlegt sein.");
      
        return oFormAccess.toolBar1; 
      }
    }

    internal MenuAccess oMenu
    {
      get
      {
        lock(this)
        {
          if (_menu==null)
          {
            _menu = new MenuAccess();
            _menu.Dock = DockStyle.Fill;
          }//if

          return _menu;
        }//lock
      }

      set
      {
        // Only a null assignment disposes the existing menu before the field is replaced.
        if (value==null)
          if (_menu!=null)
            _menu.Dispose();
        _menu = value;
      }//set
    }

    public Form MdiParent
    {
      set
      {
        lock(this)
        {
          if (_backuppath==null)
            throw new NullReferenceException("Bevor das Property MDIParent festgelegt werden kann, muss der Backup-Pfad hinterlegt sein.");

          oFormAccess.MdiParent=value;
        }//lock
      }//set
    }

    public FormWindowState WindowState
    {
      set
      {
        lock(this)
        {
          if (_backuppath==null)
            throw new NullReferenceException("Bevor das Property WindowsState festgelegt werden kann, muss der Backup-Pfad hinterlegt sein.");

          oFormAccess.WindowState=value;
        }//lock
      }//set
    }

    public void ShowForm(Form parent, bool productLicensed)
    {
		if (_backuppath==null)
			throw new NullReferenceException("Bevor das Form aufgerufen werden kann, muss der Backup-Pfad hinterlegt sein.");

	    oFormAccess.MdiParent = parent;
		// Only the form's direct child controls are disabled; WinForms treats their children as
		// disabled too.
		if(!productLicensed)
			foreach(Control cont in oFormAccess.Controls) cont.Enabled = false; 
		oFormAccess.Show();
    }

    private void ClosingForm(object sender, System.EventArgs e)
    {
      if (_formaccess!=null)
        oMenu.OnShowControl-=new Evrefen.OffCommon.ShowControlHandler(_formaccess.ShowControl);
      _formaccess = null;
    }

    private void ChangeMenuItem(byte Value)
    {
      // The byte from the form is passed unchanged as the tree item to select.
      oMenu.SelectTreeItem=Value;
    }

    /// <summary>
    /// Both handlers are empty, so starting or stopping does nothing here.
    /// </summary>
    public void StartMainFunction(object sender, System.EventArgs e) { }
    public void StopMainFunction(object sender, System.EventArgs e) { }
  }
}
