/*
 * Wraps Microsoft.Win32 registry access: writing values, reading values or key trees into
 * RegKeyList collections, counting, listing and deleting keys and values, a recursive name and
 * value search, a regedit export on a worker thread, byte and hex text helpers, and Export
 * overloads that forward to a lazily created RegistryFile. Many methods open a subkey under a
 * passed root key, act on it, and close the opened key (and often the root) in finally. Many
 * errors become trace output and a false, null, zero or empty result, though write and delete
 * paths rethrow access errors. Results and progress are reported through events.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Evrefen.Common.GetLicense;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.Win32;
using strings = Evrefen.Common.Properties.Resources;
using System.Runtime.CompilerServices;

namespace Evrefen.Common.RegistryLib
{
  /// <summary>
  /// LicenseManager.Validate in the public constructor consults the provider named here.
  /// </summary>
  [LicenseProvider(typeof(EvrefenLicenseProvider))]
  public class RegistryFunctions : IDisposable
  {
    /// <summary>
    /// File name of the registry editor. BackupThread appends it to the Windows path and then to
    /// the system path when looking for the program.
    /// </summary>
    private const String REGEDITFILE = "regedit.exe";

    //~Events abfangen------------------------------                

    public event EventHandler<EventArgs<int>> RegKeyMax;
    /// <summary>
    /// Raises RegKeyMax, which carries how many subkeys a listing is about to walk. Each subscriber
    /// is called separately. When a subscriber's target implements ISynchronizeInvoke (a WinForms
    /// control, for instance) and reports InvokeRequired, Invoke runs it synchronously on that
    /// object's thread; otherwise DynamicInvoke runs it on the calling thread. The empty catch
    /// means a handler that throws does not stop the remaining handlers or abort the registry walk
    /// that raised the event.
    /// </summary>
    protected void OnRegKeyMax(EventArgs<int> e)
    {
      // The delegate is copied to a local first, so a subscriber removed between the null check
      // and the loop cannot leave the loop with a null reference.
      var handler = RegKeyMax;
      if (handler != null)
      {
        // GetInvocationList splits the multicast delegate so each handler can be marshaled to its
        // own thread and can fail without affecting the others.
        foreach (Delegate del in handler.GetInvocationList())
        {
          var synch = del.Target as ISynchronizeInvoke;
          try
          {
            if ((synch != null) && (synch.InvokeRequired))
              synch.Invoke(del, new object[] { this, e });
            else
              del.DynamicInvoke(this, e);
          }
          catch 
          { }
        }
      }
    }

    /// <summary>
    /// Carries the 1-based number of the subkey currently being processed. A listener can read it
    /// against the last RegKeyMax total.
    /// </summary>
    public event EventHandler<EventArgs<int>> RegKeyCurrent;
    /// <summary>
    /// Uses the same per-handler dispatch as OnRegKeyMax: each handler is marshaled through
    /// ISynchronizeInvoke when required, and exceptions thrown by handlers are swallowed.
    /// </summary>
    protected void OnRegKeyCurrent(EventArgs<int> e)
    {
      var handler = RegKeyCurrent;
      if (handler != null)
      {
        foreach (Delegate del in handler.GetInvocationList())
        {
          var synch = del.Target as ISynchronizeInvoke;
          try
          {
            if ((synch != null) && (synch.InvokeRequired))
              synch.Invoke(del, new object[] { this, e });
            else
              del.DynamicInvoke(this, e);
          }
          catch
          { }
        }
      }
    }


    /// <summary>
    /// Raised with true by BackupThread when the export begins. That code runs on a worker thread,
    /// so the ISynchronizeInvoke marshaling in OnStart is what moves a control's handler back onto
    /// the control's own thread.
    /// </summary>
    public event EventHandler<EventArgs<bool>> Start;
    protected void OnStart(EventArgs<bool> e)
    {
      var handler = Start;
      if (handler != null)
      {
        foreach (Delegate del in handler.GetInvocationList())
        {
          var synch = del.Target as ISynchronizeInvoke;
          try
          {
            if ((synch != null) && (synch.InvokeRequired))
              synch.Invoke(del, new object[] { this, e });
            else
              del.DynamicInvoke(this, e);
          }
          catch
          { }
        }
      }
    }


    /// <summary>
    /// Raised with true after the public SearchKey walk completes, and after BackupThread's regedit
    /// run ends or is killed. The argument is true on every path shown here.
    /// </summary>
    public event EventHandler<EventArgs<bool>> Finish;
    protected void OnFinish(EventArgs<bool> e)
    {
      var handler = Finish;
      if (handler != null)
      {
        foreach (Delegate del in handler.GetInvocationList())
        {
          var synch = del.Target as ISynchronizeInvoke;
          try
          {
            if ((synch != null) && (synch.InvokeRequired))
              synch.Invoke(del, new object[] { this, e });
            else
              del.DynamicInvoke(this, e);
          }
          catch
          { }
        }
      }
    }


    /// <summary>
    /// Receives backup failures: an invalid target file name, an exception in Backup or
    /// BackupThread, and a start failure reported through Processing.ProcessStartException.
    /// </summary>
    public event EventHandler<RegistryExceptionEventArgs> BackupError;
    protected void OnBackupError(RegistryExceptionEventArgs e)
    {
      var handler = BackupError;
      if (handler != null)
      {
        foreach (Delegate del in handler.GetInvocationList())
        {
          var synch = del.Target as ISynchronizeInvoke;
          try
          {
            if ((synch != null) && (synch.InvokeRequired))
              synch.Invoke(del, new object[] { this, e });
            else
              del.DynamicInvoke(this, e);
          }
          catch
          { }
        }
      }
    }


    /// <summary>
    /// Raised for each search hit with a RegKey describing it. A matching subkey gives the full
    /// SubKey path. A matching value name gives SubKey plus KeyName. A matching value also fills
    /// KeyValue and KeyType.
    /// </summary>
    public event EventHandler<EventArgs<RegKey>> SearchWordFound;
    protected void OnSearchWordFound(EventArgs<RegKey> e)
    {
      var handler = SearchWordFound;
      if (handler != null)
      {
        foreach (Delegate del in handler.GetInvocationList())
        {
          var synch = del.Target as ISynchronizeInvoke;
          try
          {
            if ((synch != null) && (synch.InvokeRequired))
              synch.Invoke(del, new object[] { this, e });
            else
              del.DynamicInvoke(this, e);
          }
          catch
          { }
        }
      }
    }


    /// <summary>
    /// Dispatched in the same per-handler way as the other events; the exception travels wrapped in
    /// RegistryExceptionEventArgs.
    /// </summary>
    public event EventHandler<RegistryExceptionEventArgs>RegistryAccessError;
    protected void OnRegistryAccessError(RegistryExceptionEventArgs e)
    {
      var handler = RegistryAccessError;
      if (handler != null)
      {
        foreach (Delegate del in handler.GetInvocationList())
        {
          var synch = del.Target as ISynchronizeInvoke;
          try
          {
            if ((synch != null) && (synch.InvokeRequired))
              synch.Invoke(del, new object[] { this, e });
            else
              del.DynamicInvoke(this, e);
          }
          catch
          { }
        }
      }
    }


    /// <summary>
    /// Raised with the subkey path each time the recursive search opens a key, before that key's
    /// names are checked.
    /// </summary>
    public event EventHandler<EventArgs<string>> SearchCurrentKey;
    protected void OnSearchCurrentKey(EventArgs<string> e)
    {
      var handler = SearchCurrentKey;
      if (handler != null)
      {
        foreach (Delegate del in handler.GetInvocationList())
        {
          var synch = del.Target as ISynchronizeInvoke;
          try
          {
            if ((synch != null) && (synch.InvokeRequired))
              synch.Invoke(del, new object[] { this, e });
            else
              del.DynamicInvoke(this, e);
          }
          catch
          { }
        }
      }
    }


    /// <summary>
    /// License obtained in the constructor. It is handed to every RegKeyList and to the
    /// RegistryFile this class creates, and it is disposed in Dispose.
    /// </summary>
    private EvrefenLicense _license;
    /// <summary>
    /// Ensures Dispose runs its cleanup only once, whether it is called directly or from the
    /// finalizer.
    /// </summary>
    private bool _disposed;
    /// <summary>
    /// Target .reg path. Backup writes it after validating it, and BackupThread reads it later on
    /// the worker thread.
    /// </summary>
    private String _filename;
    private Computerinfo _computerinfo;
    /// <summary>
    /// Created on first read. Assigning null disposes an existing instance without creating a new
    /// one; this is how Dispose releases it.
    /// </summary>
    private Computerinfo oComputerInfo
    {
      get { return _computerinfo ?? (_computerinfo = new Computerinfo()); }
      set
      {
        if (value == null && _computerinfo != null)
        {
          _computerinfo.Dispose();
        }
        _computerinfo = value;
      }
    }
    /// <summary>
    /// Search parameters copied in by the public SearchKey. The recursive private SearchKey and the
    /// Check helpers read these fields instead of taking arguments, so only one search can use them
    /// at a time.
    /// </summary>
    private String _searchword;
    /// <summary>
    /// True selects substring matching of key and value names through CheckIndexOf; false selects
    /// exact matching through CheckEquals.
    /// </summary>
    private bool _indexof;
    private bool _casesensitiv;
    /// <summary>
    /// When true, the search looks only at subkey names and skips value names and value data.
    /// </summary>
    private bool _onlykeys;
    /// <summary>
    /// Root key of the running search. Every path reported through SearchWordFound is relative to
    /// it.
    /// </summary>
    private RegistryKey _mainkey;
    /// <summary>
    /// Path of the key the search is currently inspecting. SearchKey sets it just before recursing
    /// into a child, so while SearchKey(x) checks names this field equals x. The Check helpers
    /// build result paths from it.
    /// </summary>
    private string _subkey;
    /// <summary>
    /// Set by SearchStop and cleared at the start of each public SearchKey. It is polled between
    /// names and between subkeys, so the walk unwinds early once it is set.
    /// </summary>
    private bool _searchstop;
    /// <summary>
    /// CheckEquals sets this when its search window cannot shrink any further. The next unequal
    /// comparison then ends the lookup without a hit.
    /// </summary>
    private bool _notfound;
    private RegistryFile _regfile;
    /// <summary>
    /// Created on first read, using the license. BackupPath and FileName set by the Export
    /// overloads that take a path remain on this shared instance, so later Export calls without a
    /// path write to the same location.
    /// </summary>
    private RegistryFile oRegFile
    {
      get { return _regfile ?? (_regfile = new RegistryFile(_license)); }
      set
      {
        if (value == null && _regfile != null)
        {
          _regfile.Dispose();
        }
        _regfile = value;
      }
    }


    /// <summary>
    /// Validates the license for this type through LicenseManager, which consults the provider
    /// named in the attribute. The result is cast to the license class and kept for the lifetime of
    /// the instance.
    /// </summary>
    public RegistryFunctions()
    {
      _license = (EvrefenLicense)LicenseManager.Validate(GetType(), this);
    }

    /// <summary>
    /// Reuses a license that was already validated, skipping LicenseManager.
    /// </summary>
    internal RegistryFunctions(EvrefenLicense license)
    {
      _license = license;
    }

    /// <summary>
    /// Finalizer fallback. Dispose sets _disposed and suppresses finalization, so this does not run
    /// after an explicit Dispose.
    /// </summary>
    ~RegistryFunctions()
    {
      Dispose();
    }

    /// <summary>
    /// Standarddestruktor, der auch die ggf. verwendeten Objekte sauber freigibt.
    /// </summary>
    public void Dispose()
    {
      if (!_disposed)
      {
        // The license is disposed and cleared first. The property setters below then dispose the
        // oComputerInfo and oRegFile instances, but only if they were ever created.
        if (_license != null)
        {
          _license.Dispose();
          _license = null;
        }

        oComputerInfo = null;
        oRegFile = null;
        _license = null;
        _disposed = true;
        // Finalization is suppressed only after cleanup has run, so an object whose Dispose was
        // never called still reaches the finalizer.
        GC.SuppressFinalize(this);
      }
    }

    /// <summary>
    /// Schreibt einen RegistryKey in Glbale Registry
    /// </summary>
    /// <param name="regKey">Registry: <see cref="RegKey"/></param>
    /// <returns></returns>
    public bool SetRegistryValue(RegKey regKey)
    {
      // A null regKey returns false without touching the registry. A ValueType of MultiString
      // selects the multi-string write; every other kind is written through SetValue's own type
      // handling.
      bool val = false;
      if (regKey != null)
      {
        val = SetRegistryValue(regKey.MainKey, regKey.SubKey, regKey.KeyName, regKey.KeyValue,
          regKey.ValueType == RegistryValueKind.MultiString);
      }
      return val;
    }

    /// <summary>
    /// Schreibt #-mehrere RegistryKeys in die globale Registry 
    /// </summary>
    /// <param name="regKeyList">Registry Liste: <see cref="RegKeyList"/></param>
    /// <returns></returns>
    public bool SetRegistryValue(IEnumerable<RegKey> regKeyList)
    {
      // The result reflects only the last non-null entry: a later success overwrites an earlier
      // failure. Null entries are skipped, and an empty list returns false.
      bool val = false;
      foreach (RegKey regKey in regKeyList)
      {
        if (regKey != null)
        {
          val = SetRegistryValue(regKey);
        }
      }
      return val;
    }

    /// <summary>
    /// Schreibt einen Key in die globale Registry.
    /// Wert wird als String geschrieben
    /// </summary>
    /// <param name="mainKey">Haupt Key <see cref="RegistryKey"/></param>
    /// <param name="subKey">Unter Key</param>
    /// <param name="valueName">Key Name</param>
    /// <param name="value">Key Wert</param>
    /// <returns></returns>
    public bool SetRegistryValue(RegistryKey mainKey, string subKey, string valueName, object value)
    {
      // Writes with valueAsMultiString set to false, so a string value is stored as a plain string
      // through SetValue's type inference.
      return SetRegistryValue(mainKey, subKey, valueName, value, false);
    }

    /// <summary>
    /// Schreibt einen Key in die globale Registry
    /// </summary>
    /// <param name="mainKey">Haupt Key <see cref="RegistryKey"/></param>
    /// <param name="subKey">Unter Key</param>
    /// <param name="valueName">Key Name</param>
    /// <param name="value">Key Wert</param>
    /// <param name="valueAsMultiString">Wert als MultiString oder als String schreiben</param>
    /// <returns></returns>
    public bool SetRegistryValue(RegistryKey mainKey, string subKey, string valueName, object value, bool valueAsMultiString)
    {
      // Opens subKey under mainKey for writing, creating it if it is missing, and then writes one
      // value. A null subKey does nothing and returns false. Any other run that raises no
      // exception returns true; this includes a null mainKey, or valueName and value both null,
      // where nothing is written.
      bool diditwork = false;
      RegistryKey regKey = null;
      string name = null;
      try
      {
        //immer aber nit null
        if (subKey != null)
        {
          //wenn wir einen übergeben bekommen haben
          if (mainKey != null)
          {
            if (valueName == null)
            {
              // This text is used only in the exception messages below. Without a value name it
              // ends in ":null"; otherwise a semicolon and the value name follow, e.g.
              // HKEY_CURRENT_USER\Software\App;Mode.
              name = mainKey.Name + '\\' + subKey + ":null";
            }
            else
            {
              name = mainKey.Name + '\\' + subKey + ';' + valueName;
            }
            // Opening with write access first keeps an existing key. CreateSubKey runs only when
            // OpenSubKey returned null because the key does not exist.
            regKey = mainKey.OpenSubKey(subKey, true);
            if (regKey == null)
            {
              regKey = mainKey.CreateSubKey(subKey);
            }
          }
          //ist er auf
          if (regKey != null)
          {
            //der Name darf auch Null sein aber der (Pfad) Unterordner muß auf sein
            if ((valueName != null) || (value != null))
            {
              // Wert darf auch leer sein                  
              if (value == null)
              {
                // A null value with a value name is written as an empty string. A null valueName
                // with a non-null value writes the key's default value.
                value = String.Empty;
              }

              // SetValue stores Int32 as a DWORD. UInt32 values up to Int32.MaxValue are therefore
              // cast to Int32, so 5u is stored as the DWORD 5. Larger values, such as 4000000000,
              // are passed as the UInt32 object, and SetValue picks the kind from that type.
              if (value is UInt32)
              {
                if (Convert.ToUInt32(value) <= Int32.MaxValue)
                {
                  regKey.SetValue(valueName, (Int32)Convert.ToUInt32(value));
                }
                else
                {
                  regKey.SetValue(valueName, value);
                }
              }
              else
              {
                if (valueAsMultiString == true)
                {
                  // Multi-string mode wraps the text form of value in a one-element array, which
                  // produces a multi-string with a single entry.
                  regKey.SetValue(valueName, new string[] { value.ToString() });
                }
                else
                {
                  regKey.SetValue(valueName, value);
                }
              }
            }
          }
          diditwork = true;
        }
      }
      catch (UnauthorizedAccessException ex)
      {
        // Access failures are rethrown as the same exception type, with a resource message
        // formatted from the name built above and the original message. The opened key and mainKey
        // are still closed by finally.
        throw new UnauthorizedAccessException(
          string.Format(strings.T10005,name, ex.Message));
      }
      catch (System.Security.SecurityException ex)
      {
        throw new System.Security.SecurityException(
          string.Format(strings.T10005, name, ex.Message));
      }
      catch (NullReferenceException ex)
      {
        // IndexOf returns -1 when the text is absent. Any message that does not contain
        // "SecurityPermission" after its first character is therefore rethrown as
        // UnauthorizedAccessException with T10003; only messages containing it make the method
        // return false.
        if (ex.Message.IndexOf("SecurityPermission", StringComparison.Ordinal) < 1)
        {
          throw new UnauthorizedAccessException(
            string.Format(strings.T10003, name));
        }

        diditwork = false;
      }
      catch (Exception ex)
      {
        if (ex.Message.IndexOf("SecurityPermission", StringComparison.Ordinal) < 1)
        {
          throw new UnauthorizedAccessException(
            string.Format(strings.T10003, name));
        }

        diditwork = false;
      }
      finally
      {
        // The caller's mainKey is closed here as well, so this method takes ownership of it. A key
        // the caller opened itself cannot be reused after the call.
        if (regKey != null)
        {
          regKey.Close();
        }
        if (mainKey != null)
        {
          mainKey.Close();
        }
      }
      return diditwork;
    }

    /// <summary>
    /// Gibt als Return zurück
    /// Wenn SubKey nicht existiert dann false, sonst true
    /// </summary>
    /// <param name="regKey">Registry: <see cref="RegKey"/></param>
    /// <param name="existsSubkey">out bool</param>
    /// <returns>object</returns>
    public object GetRegistryValue(RegKey regKey, out bool existsSubkey)
    {
      // A null RegKey returns null and reports false without any registry access.
      if (regKey == null)
      {
        existsSubkey = false;
        return null;
      }

      // Reads without requesting write access.
      return GetRegistryValue(regKey.MainKey, regKey.SubKey, regKey.KeyName, false, out existsSubkey);
    }

    /// <summary>
    /// Gibt als Return zurück
    /// </summary>
    /// <param name="mainKey">Haupt Key</param>
    /// <param name="subKey">Unter Key</param>
    /// <param name="valueName">Key Name</param>
    /// <returns></returns>
    public object GetRegistryValue(RegistryKey mainKey, string subKey, string valueName)
    {
      bool existsSubKey;
      // The existence flag is discarded.
      return GetRegistryValue(mainKey, subKey, valueName, false, out existsSubKey);
    }

    /// <summary>
    /// Gibt als Return zurück
    /// </summary>
    /// <param name="mainKey">Haupt Key</param>
    /// <param name="subKey">Unter Key</param>
    /// <param name="valueName">Key Name</param>
    /// <param name="existsSubkey">out bool</param>
    /// <returns></returns>
    public object GetRegistryValue(RegistryKey mainKey, string subKey, string valueName, out bool existsSubkey)
    {
      return GetRegistryValue(mainKey, subKey, valueName, false, out existsSubkey);
    }
    /// <summary>
    /// Gibt als Return zurück
    /// </summary>
    /// <param name="regKey">Registry: <see cref="RegKey"/></param>
    /// <param name="isWritable">bool: kann Eintrag verändert werden</param>
    /// <param name="existsSubkey">out bool</param>
    /// <returns></returns>
    public object GetRegistryValue(RegKey regKey, bool isWritable, out bool existsSubkey)
    {
      if (regKey == null)
      {
        existsSubkey = false;
        return null;
      }

      return GetRegistryValue(regKey.MainKey, regKey.SubKey, regKey.KeyName, isWritable,
                              out existsSubkey);
    }

    /// <summary>
    /// Gibt als Return zurück
    /// </summary>
    /// <param name="mainKey">Haupt Key</param>
    /// <param name="subKey">Unter Key</param>
    /// <param name="valueName">Key Name</param>
    /// <param name="isWritable">bool: kann Eintrag verändert werden</param>
    /// <param name="existsKeyName">out bool: Key Name existiert</param>
    /// <returns></returns>
    public object GetRegistryValue(RegistryKey mainKey, string subKey, string valueName, bool isWritable,
      out bool existsKeyName)
    {
      // Opens subKey, reads valueName, and reports through the out flag whether that value name
      // exists, compared case-insensitively. The flag describes the value name, not the subkey. A
      // missing key, denied access, or a null mainKey or subKey returns null.
      object valueObject = null;
      RegistryKey regKey = null;
      existsKeyName = false;

      try
      {
        //immer aber nit null
        if (subKey != null)
        {
          //wenn wir einen übergeben bekommen haben
          if (mainKey != null)
          {
            try
            {
              regKey = mainKey.OpenSubKey(subKey, isWritable);
            }
            catch (System.Security.SecurityException)
            {
              //wenn writable und keine Rechte 
              //diese lösung ist besser da besser schnelle Methode
              if (isWritable == true)
              {
                // When write access is refused, a second, read-only open only confirms that the
                // key exists. The flag is set to true, but no value is read, so the result stays
                // null.
                RegistryKey keyexists = mainKey.OpenSubKey(subKey, false);
                if (keyexists != null)
                {
                  //stimmt, aber es besteht nur leseRechte
                  existsKeyName = true;
                }
              }
            }
          }
          //ist er auf
          if (regKey != null)
          {
            // RegistryAPI.CanReadRegistryValue gates the read. When it declines, the value stays
            // null, while the existence check below still runs.
            if (RegistryAPI.CanReadRegistryValue(mainKey, subKey, valueName))
            {
              //diese Abfrage ist bei einem Registry Schlüßel über 256 Zeichen nicht offen
              valueObject = regKey.GetValue(valueName, null);
            }

            //der Name darf auch Null sein aber der (Pfad) Unterordner muß auf sein
            //diese ist die bessere Methode da nicht der gesammte UnterKey gelesen wird
            string[] regNames = regKey.GetValueNames();
            // With a name, existence comes from a case-insensitive search of GetValueNames. With a
            // null name (the default value), it is true only when a non-null default value was
            // read.
            if ((valueName != null) && (regNames != null))
            {
              existsKeyName = Array.Exists(regNames, delegate(string keyName) { return String.Equals(keyName, valueName, StringComparison.InvariantCultureIgnoreCase); });
            }
            else if ((valueName == null) && (valueObject != null))
            {
              //bei NULL wird auf keinen Fall versteckt und 
              //gibt auch den bass Standardwert zurück
              existsKeyName = true;
            }  
          }
        }
      }
      catch (UnauthorizedAccessException ex)
      {
        Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1}", mainKey.Name, subKey));
      }
      catch (System.Security.SecurityException ex)
      {
        Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1}", mainKey.Name, subKey));
      }
      catch (Exception ex)
      {
        Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1}", mainKey.Name, subKey));
      }
      finally
      {
        // Closes both the opened subkey and the caller's mainKey, as SetRegistryValue does.
        if (regKey != null)
        {
          regKey.Close();
        }
        if (mainKey != null)
        {
          mainKey.Close();
        }
      }

      return valueObject;
    }

    /// <summary>
    /// Gibt als Return zurück
    /// </summary>
    /// <param name="regKey">Registry: <see cref="RegKey"/></param>
    /// <param name="getSubKeys">Alle Subkeys gleich mit holen</param>
    /// <param name="isWritable">bool: kann Eintrag verändert werden</param>
    /// <param name="maxDepth">Subkeys bis zu diese Ebene auslesen, Standard = alle</param>
    /// <returns>Registry Liste: <see cref="RegKeyList"/></returns>
    public RegKeyList GetRegistryValues(RegKey regKey, bool getSubKeys, bool isWritable, uint? maxDepth = null)
    {
      // A null RegKey yields null. Otherwise the walk starts at depth 0 with the given maxDepth.
      if (regKey == null)
      {
        return null;
      }

      return GetRegistryValues(regKey.MainKey, regKey.SubKey, getSubKeys, isWritable, 0, maxDepth);
    }

    /// <summary>
    /// Gibt als Return zurück
    /// </summary>
    /// <param name="mainKey">Haupt Key</param>
    /// <param name="subKey">Unter Key</param>
    /// <param name="getSubKeys">Alle Subkeys gleich mit holen</param>
    /// <param name="isWritable">bool: kann Eintrag verändert werden</param>
    /// <param name="maxDepth">Subkeys bis zu diese Ebene auslesen, Standard = alle</param>
    /// <returns>Registry Liste: <see cref="RegKeyList"/></returns>
    public RegKeyList GetRegistryValues(RegistryKey mainKey, string subKey, bool getSubKeys, bool isWritable,
      uint? maxDepth = null)
    {
      return GetRegistryValues(mainKey, subKey, getSubKeys, isWritable, 0, maxDepth);
    }

    /// <summary>
    /// Builds the list in this order: an entry for the key itself (no value name), then one entry
    /// per value, then, if getSubKeys is set, every child through GetSubKeyValues, which adds that
    /// child and its descendants depth-first. Without getSubKeys, only the key and its own values
    /// are returned. A missing or unreadable key yields an empty list; an unexpected exception
    /// yields null.
    /// </summary>
    private RegKeyList GetRegistryValues(RegistryKey mainKey, string subKey, bool getSubKeys, bool isWritable,
      uint startDepth = 0, uint? maxDepth = null)
    {
      //Wenn wir ein Wert übergeben bekommen haben oder ein Key über die ganze Liste
      RegKeyList regKeyList = new RegKeyList(_license);
      //immer aber nit null            
      RegistryKey regKey = null;
      // Progress counter for RegKeyCurrent, starting at 1 for the first child.
      int count = 1;

      try
      {
        if (subKey != null)
        {
          //wenn wir einen übergeben bekommen haben
          if (mainKey != null)
          {
            try
            {
              // On a SecurityException with write access requested, the empty list is returned
              // immediately, and finally still closes mainKey. With read-only access, regKey stays
              // null and the same empty list results.
              regKey = mainKey.OpenSubKey(subKey, isWritable);
            }
            catch (System.Security.SecurityException)
            {
              //wenn Rechte nicht Ausreichen
              if (isWritable == true)
              {
                //Damit überhaupt was sichtbar wird diese Methode geht davon aus
                //das nur die Rechte beim schreiben nicht ausreichen
                //Beim lesen als Administrator alles wichtige vorhanden
                return regKeyList;
              }
            }
          }
          //ist er auf
          if (regKey != null)
          {
            //Der Schlüssel an sich.
            RegKey regKeySetting = new RegKey() { MainKey = mainKey, SubKey = subKey };
            // Once the key has opened, it is always the first entry, so element 0 holds the
            // starting path.
            regKeyList.Add(regKeySetting);

            //Auch mit Werte falls wir welche übergeben bekommen haben ansonsten nur ein Wert
            if (getSubKeys)
            {
              //erst mal der ganze Wurzelschlüßel
              try
              {
                string[] valueNames = regKey.GetValueNames();
                foreach (string keyname in valueNames)
                {
                  regKeySetting = new RegKey() {MainKey = mainKey, SubKey = subKey, KeyName = keyname};
                  // Each value is read only if RegistryAPI.CanReadRegistryValue allows it. A
                  // skipped or null value is recorded with KeyType String and the default
                  // ValueType; a value that was read records its CLR type and its registry kind.
                  if (RegistryAPI.CanReadRegistryValue(regKeySetting))
                    regKeySetting.KeyValue = regKey.GetValue(keyname);
                  if (regKeySetting.KeyValue != null)
                  {
                    regKeySetting.KeyType = regKeySetting.KeyValue.GetType();
                    regKeySetting.ValueType = regKey.GetValueKind(keyname);
                  }
                  else
                  {
                    regKeySetting.KeyType = typeof (String);
                  }
                  regKeyList.Add(regKeySetting);
                }
              }
              catch (System.Security.SecurityException ex)
              {
                // A SecurityException while listing values is traced, and the subkeys are still
                // walked.
                Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1}", mainKey.Name, subKey));
              }

              //Subkey Werte auslesen
              if (regKey.SubKeyCount > 0)
              {
                // RegKeyMax reports only the number of direct children. Deeper levels added by the
                // recursion raise no progress events.
                OnRegKeyMax(new EventArgs<int>(regKey.SubKeyCount));
                try
                {
                  foreach (String valueString in regKey.GetSubKeyNames())
                  {
                    OnRegKeyCurrent(new EventArgs<int>(count));
                    // An empty subKey means the walk starts at the root itself, so the child path
                    // is the bare name. Otherwise the child is joined with a backslash: Software
                    // plus Vendor gives Software\Vendor.
                    if (subKey.Equals(string.Empty))
                    {
                      // Children start at depth 0 here. GetSubKeyValues adds one for each further
                      // level when it compares against maxDepth.
                      GetSubKeyValues(mainKey, valueString, regKeyList, isWritable, startDepth, maxDepth);
                    }
                    else
                    {
                      GetSubKeyValues(mainKey, subKey + @"\" + valueString, regKeyList, isWritable, startDepth, maxDepth);
                    }
                    count++;
                  }                  
                }
                catch (System.Security.SecurityException ex)
                {
                  Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1}", mainKey.Name, subKey, startDepth, maxDepth));
                }
              }
            }
            else
            {
              //ohne SubKeys geht es auch zum Registry Editor
              try
              {
                foreach (String keyname in regKey.GetValueNames())
                {
                  regKeySetting = new RegKey() {MainKey = mainKey, SubKey = subKey, KeyName = keyname};
                  if (RegistryAPI.CanReadRegistryValue(regKeySetting))
                    regKeySetting.KeyValue = regKey.GetValue(keyname);
                  if (regKeySetting.KeyValue != null)
                  {
                    regKeySetting.KeyType = regKeySetting.KeyValue.GetType();
                    regKeySetting.ValueType = regKey.GetValueKind(keyname);

                  }
                  else
                  {
                    regKeySetting.KeyType = typeof (String);
                  }
                  regKeyList.Add(regKeySetting);
                }
              }
              catch (System.Security.SecurityException ex)
              {
                Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1}", mainKey.Name, subKey));
              }
            }
            //den aufrufenden Main-Subkey auch mit speichern um immer den gesammten weg wieder zu verwenden
            if (regKeyList.Count == 0)
            {
              regKeySetting = new RegKey() { MainKey = mainKey, SubKey = subKey };
              regKeyList.Add(regKeySetting);
            }

          }
        }
      }
      catch (UnauthorizedAccessException ex)
      {
        // Any exception that escapes discards the partial result and returns null.
        Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1}", mainKey == null ? "No mainkey" : mainKey.Name, subKey));
        regKeyList = null;
      }
      catch (System.Security.SecurityException ex)
      {
        Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1}", mainKey == null ? "No mainkey" : mainKey.Name, subKey));
        regKeyList = null;
      }
      catch (Exception)
      {
        regKeyList = null;
      }
      finally
      {
        if (regKey != null)
        {
          regKey.Close();
        }
        if (mainKey != null)
        {
          mainKey.Close();
        }
      }

      return regKeyList;
    }

    /// <summary>
    /// Adds an entry for subKey and one for each of its values, then recurses into every child.
    /// With maxDepth null there is no limit; otherwise a key recurses only while startDepth &lt;=
    /// maxDepth, passing startDepth + 1. For maxDepth 1: children of the start key run at depth 0
    /// and recurse, grandchildren run at depth 1 and recurse, and great-grandchildren at depth 2
    /// are listed with their values but go no deeper.
    /// </summary>
    private void GetSubKeyValues(RegistryKey mainKey, String subKey, RegKeyList regKeyList, bool isWritable, uint startDepth = 0, uint? maxDepth = null)
    {
      //immer aber nit null            
      RegistryKey regKey = null;

      try
      {
        // SearchException is true only for a null subKey, which ends this branch before any
        // registry call.
        if (SearchException(ref subKey))
        {
          return;
        }

        //wenn wir einen übergeben bekommen haben
        if (mainKey != null)
        {
          try
          {
            regKey = mainKey.OpenSubKey(subKey, isWritable);
          }
          catch (System.Security.SecurityException ex)
          {
            Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1}", mainKey.Name, subKey));
          }
        }

        // A null key here means the subkey is missing or could not be opened with the requested
        // access; nothing is added for it.
        if (regKey == null)//kann auch schreibrechten nicht ausgereicht haben.
          return;

        //ist er auf 
        RegKey regKeySetting = new RegKey() { MainKey = mainKey, SubKey = subKey };
        regKeyList.Add(regKeySetting);

        //Auch mit Werte falls wir welche übergeben bekommen haben ansonsten nur ein Wert
        //erst mal der ganze Wurzelschlüßel
        try
        {
          if (regKey.GetValueNames().Length > 0)
          {
            foreach (string valueName in regKey.GetValueNames())
            {
              regKeySetting = new RegKey() { MainKey = mainKey, SubKey = subKey, KeyName = valueName };

              //Diese Funktion versucht diese mit eigener API einzulesen und geht besser
              //da nicht die gesammte MainKey gelesen werden muß (bei über 255 Zeichen wird nix mehr angezeigt)
              if (RegistryAPI.CanReadRegistryValue(regKeySetting))
                regKeySetting.KeyValue = regKey.GetValue(valueName);
              if (regKeySetting.KeyValue != null)
              {
                regKeySetting.KeyType = regKeySetting.KeyValue.GetType();
                regKeySetting.ValueType = regKey.GetValueKind(valueName);
              }
              else
              {
                regKeySetting.KeyType = typeof (String);
              }
              regKeyList.Add(regKeySetting);
            }
          }
        }
        catch (System.Security.SecurityException ex)
        {
          Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1}", mainKey.Name, subKey));
        }

        // Both branches walk the children in the same way; the depth check is the only difference.
        if (maxDepth != null)
        {
          //Subkey Werte auslesen
          if (startDepth <= maxDepth)
          {
            if (regKey.SubKeyCount > 0)
            {
              try
              {
                // A SecurityException while listing children ends this level silently; entries
                // already added stay in the list.
                foreach (String valueString in regKey.GetSubKeyNames())
                {
                  if (subKey.Equals(string.Empty))
                  {
                    GetSubKeyValues(mainKey, valueString, regKeyList, isWritable, startDepth + 1, maxDepth);
                  }
                  else
                  {
                    GetSubKeyValues(mainKey, subKey + @"\" + valueString, regKeyList, isWritable, startDepth + 1,
                                    maxDepth);
                  }
                }
              }
              catch (System.Security.SecurityException)
              { }
            }
          }
        }
        else
        {
          //Subkey Werte auslesen
          if (regKey.SubKeyCount > 0)
          {
            try
            {
              foreach (String valueString in regKey.GetSubKeyNames())
              {
                if (subKey.Equals(string.Empty))
                {
                  GetSubKeyValues(mainKey, valueString, regKeyList, isWritable, startDepth + 1, maxDepth);
                }
                else
                {
                  GetSubKeyValues(mainKey, subKey + @"\" + valueString, regKeyList, isWritable, startDepth + 1,
                                  maxDepth);
                }
              }
            }
            catch (System.Security.SecurityException)
            { }
          }
        }
      }
      catch (UnauthorizedAccessException ex)
      {
        Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1}", mainKey == null ? "No mainkey" : mainKey.Name, subKey));
      }
      catch (System.Security.SecurityException ex)
      {
        Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1}", mainKey == null ? "No mainkey" : mainKey.Name, subKey));
      }
      catch (Exception)
      {
      }
      finally
      {
        // Closes mainKey as well, like the public entry points. The catch-all handlers above leave
        // everything added so far in regKeyList.
        if (regKey != null)
        {
          regKey.Close();
        }
        if (mainKey != null)
        {
          mainKey.Close();
        }
      }
    }

    /// <summary>
    /// Gibt als Return zurück
    /// </summary>
    /// <param name="regKey">Registry: <see cref="RegKey"/></param>
    /// <param name="keyName">Key Name</param>
    /// <returns></returns>
    public bool ExistRegistryKeyValueName(RegKey regKey, String keyName)
    {
      // A null RegKey returns false.
      if (regKey == null)
      {
        return false;
      }

      return ExistRegistryKeyValueName(regKey.MainKey, regKey.SubKey, keyName);
    }

    /// <summary>
    /// Gibt als Return zurück
    /// <remarks>Bessere diese Methode gibt gleich die Subkeys mit zurück</remarks>
    /// </summary>
    /// <param name="mainKey">Haupt Key</param>
    /// <param name="subKey">Unter Key</param>
    /// <param name="keyName">Key Name</param>
    /// <returns></returns>
    public bool ExistRegistryKeyValueName(RegistryKey mainKey, String subKey, String keyName)
    {
      //Wenn wir ein Wert übergeben bekommen haben oder ein Key über die ganze Liste
      //immer aber nit null            
      RegistryKey regKey = null;
      // Starts as true and changes only inside the subKey != null branch or a catch, so a null
      // subKey returns true. A null mainKey leaves regKey null, which returns false.
      bool paramReturn = true;

      try
      {
        //immer aber nit null
        if (subKey != null)
        {
          //wenn wir einen übergeben bekommen haben
          if (mainKey != null)
          {
            try
            {
              regKey = mainKey.OpenSubKey(subKey, false);
            }
            catch (System.Security.SecurityException ex)
            {
              Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1}", mainKey.Name, subKey));
            }
          }
          //ist er auf
          if (regKey == null)
          {
            paramReturn = false;
          }
          else
          {
            // Value names are compared case-insensitively using the invariant culture, so Path and
            // PATH count as the same name.
            string[] valueNames = regKey.GetValueNames();
            //LIST<String> besser, geht nach Gleichheit
            paramReturn = Array.Exists(valueNames,
                                       delegate(string name) { return string.Equals(name, keyName, StringComparison.InvariantCultureIgnoreCase); });
          }
        }
      }
      catch (UnauthorizedAccessException)
      {
        paramReturn = false;
      }
      catch (System.Security.SecurityException)
      {
        paramReturn = false;
      }
      catch (Exception)
      {
        paramReturn = false;
      }
      finally
      {
        if (regKey != null)
        {
          regKey.Close();
        }
        regKey = null;
        if (mainKey != null)
        {
          mainKey.Close();
        }
        mainKey = null;
      }
      return paramReturn;
    }

    /// <summary>
    /// Gibt als Return zurück
    /// </summary>
    /// <param name="mainKey">Haupt Key</param>
    /// <param name="subKey">Unter Key</param>
    /// <param name="isWritable">bool: kann Eintrag verändert werden</param>
    /// <returns></returns>
    public bool ExistRegistryKeyName(RegistryKey mainKey, String subKey, bool isWritable)
    {
      //immer aber nit null            
      RegistryKey regKey = null;
      // Starts as true. A null subKey leaves it true; a null mainKey or a key that cannot be
      // opened makes it false.
      bool paramReturn = true;

      try
      {
        //immer aber nit null
        if (subKey != null)
        {
          //wenn wir einen übergeben bekommen haben
          if (mainKey != null)
          {
            try
            {
              regKey = mainKey.OpenSubKey(subKey, isWritable);
            }
            catch (System.Security.SecurityException exc)
            {
              // When the requested write access is refused, the key is reopened read-only, so a
              // readable key still counts as existing. The result therefore reports existence, not
              // writability.
              Trace.WriteLine(null, TraceLevel.Info, exc,
                              string.Format(@"{0}\{1} : Writable: {2}", mainKey.Name, subKey, isWritable));
              try
              {
                regKey = mainKey.OpenSubKey(subKey, false);
              }
              catch (System.Security.SecurityException ex)
              {
                Trace.WriteLine(null, TraceLevel.Info, ex,
                              string.Format(@"{0}\{1} : Writable: {2} -> 2", mainKey.Name, subKey, isWritable));
              }
            }
          }
          if (regKey == null)
          {
            paramReturn = false;
          }
        }
      }
      catch (UnauthorizedAccessException)
      {
        paramReturn = false;
      }
      catch (System.Security.SecurityException)
      {
        paramReturn = false;
      }
      catch (Exception)
      {
        paramReturn = false;
      }
      finally
      {
        if (regKey != null)
        {
          regKey.Close();
        }
        regKey = null;
        if (mainKey != null)
        {
          mainKey.Close();
        }
        mainKey = null;
      }
      return paramReturn;
    }

    /// <summary>
    /// Gibt als Return zurück
    /// </summary>
    /// <param name="regKey">Registry: <see cref="RegKey"/></param>
    /// <returns></returns>
    public int GetRegistrySubKeyCount(RegKey regKey)
    {
      // Unlike the other RegKey overloads, this one has no null check: a null regKey throws
      // NullReferenceException before any registry call.
      return GetRegistrySubKeyCount(regKey.MainKey, regKey.SubKey);

    }

    /// <summary>
    /// Gibt als Return zurück
    /// </summary>
    /// <param name="mainKey">Haupt Key</param>
    /// <param name="subKey">Unter Key</param>
    /// <returns></returns>
    public int GetRegistrySubKeyCount(RegistryKey mainKey, string subKey)
    {
      // Counts direct children only.
      return GetRegistrySubKeyCount(mainKey, subKey, false);
    }

    /// <summary>
    /// Gibt als Return zurück
    /// </summary>
    /// <param name="regKey">Registry: <see cref="RegKey"/></param>
    /// <param name="inclSubKeys">bool: inklusive der Subkeys</param>
    /// <returns></returns>
    public int GetRegistrySubKeyCount(RegKey regKey, bool inclSubKeys)
    {
      return GetRegistrySubKeyCount(regKey.MainKey, regKey.SubKey, inclSubKeys);
    }

    /// <summary>
    /// Gibt als Return zurück
    /// </summary>
    /// <param name="mainKey">Haupt Key</param>
    /// <param name="subKey">Unter Key</param>
    /// <param name="inclSubKeys">bool: inklusive der Subkeys</param>
    /// <returns></returns>
    public int GetRegistrySubKeyCount(RegistryKey mainKey, string subKey, bool inclSubKeys)
    {
      //immer aber nit null
      int count = 0;
      //wenn wir einen übergeben bekommen haben
      RegistryKey regKey = null;

      // Returns the number of direct children, or with inclSubKeys the number of all descendants,
      // because each level adds its own SubKeyCount. Example: A has children B and C, and B has D
      // and E; the total is 2 for A, plus 2 for B, plus 0 each for C, D and E, giving 4. A null
      // mainKey returns 0; a missing key or denied access returns whatever was counted so far.
      if (mainKey == null)
      {
        return count;
      }
      try
      {
        // Opened read-only. Unlike SetRegistryValue and the value readers, this method does not
        // close mainKey; only the opened key is closed.
        regKey = mainKey.OpenSubKey(subKey, false);
        if (regKey != null)
        {
          count = regKey.SubKeyCount;
          if (inclSubKeys && regKey.SubKeyCount > 0)
          {
            foreach (String valueString in regKey.GetSubKeyNames())
            {
              // Children are opened relative to the already opened regKey, not by building a full
              // path from mainKey.
              GetRegistrySubKeyCount(regKey, valueString, true, ref count);
            }
          }
        }
      }
      catch (System.Security.SecurityException ex)
      {
        Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1} : Writable: false", mainKey.Name, subKey));
      }
      catch (UnauthorizedAccessException ex)
      {
        Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1} : Writable: false", mainKey.Name, subKey));
      }
      finally
      {
        if (regKey != null)
        {
          regKey.Close();
        }
      }
      return count;
    }

    /// <summary>
    /// Recursive helper. It adds this key's SubKeyCount to the shared count, then descends into
    /// each child, opened relative to mainKey, which here is the parent key opened by the caller.
    /// It closes only the key it opened itself.
    /// </summary>
    private void GetRegistrySubKeyCount(RegistryKey mainKey, String subKey, bool inclSubKeys, ref int count)
    {
      RegistryKey regKey = null;

      if (mainKey == null)
      {
        return;
      }

      try
      {
        regKey = mainKey.OpenSubKey(subKey, false);
        if (regKey != null)
        {
          count += regKey.SubKeyCount;
          if (inclSubKeys && regKey.SubKeyCount > 0)
          {
            foreach (String valueString in regKey.GetSubKeyNames())
            {
              GetRegistrySubKeyCount(regKey, valueString, inclSubKeys, ref count);
            }
          }
        }
      }
      catch (System.Security.SecurityException ex)
      {
        Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1} : Writable: false", mainKey.Name, subKey));
      }
      catch (UnauthorizedAccessException ex)
      {
        Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1} : Writable: false", mainKey.Name, subKey));
      }
      finally
      {
        if (regKey != null)
        {
          regKey.Close();
        }
        regKey = null;
      }
    }

    /// <summary>
    /// Gibt als Return zurück
    /// </summary>
    /// <param name="regKey">Registry: <see cref="RegKey"/></param>
    /// <param name="isWritable">bool: kann Eintrag verändert werden</param>
    /// <returns></returns>
    public String[] GetRegistrySubKeyNames(RegKey regKey, bool isWritable)
    {
      // A null RegKey returns null.
      if (regKey == null)
      {
        return null;
      }

      return GetRegistrySubKeyNames(regKey.MainKey, regKey.SubKey, isWritable);
    }

    /// <summary>
    /// Gibt als Return zurück
    /// </summary>
    /// <param name="mainKey">Haupt Key</param>
    /// <param name="subKey">Unter Key</param>
    /// <param name="isWritable">bool: kann Eintrag verändert werden</param>
    /// <returns></returns>
    public String[] GetRegistrySubKeyNames(RegistryKey mainKey, String subKey, bool isWritable)
    {
      //immer aber nit null
      String[] valueString = null;
      // Returns the direct child names in the order GetSubKeyNames gives them, or null when
      // mainKey is null, the key is missing, or access is denied.
      RegistryKey regKey;
      //wenn wir einen übergeben bekommen haben

      if (mainKey == null)
      {
        return valueString;
      }

      try
      {
        regKey = mainKey.OpenSubKey(subKey, isWritable);
        if (regKey != null)
        {
          valueString = regKey.GetSubKeyNames();
        }
      }
      catch (System.Security.SecurityException ex)
      {
        Trace.WriteLine(null, TraceLevel.Info, ex,
                        string.Format(@"{0}\{1} : Writable: {2}", mainKey.Name, subKey, isWritable));
      }
      catch (UnauthorizedAccessException ex)
      {
        Trace.WriteLine(null, TraceLevel.Info, ex,
                        string.Format(@"{0}\{1} : Writable: {2}", mainKey.Name, subKey, isWritable));
      }

      return valueString;
    }

    /// <summary>
    /// Gibt als Return zurück
    /// Gibt die SubKeys als Registry Liste zurück
    /// </summary>
    /// <param name="mainKey">Haupt Key</param>
    /// <param name="subKey">Unter Key</param>
    /// <param name="getSubKeys">bool</param>
    /// <param name="isWritable">bool: kann Eintrag verändert werden</param>
    /// <returns>Registry Key Liste: <see cref="RegKeyList"/></returns>
    public RegKeyList GetRegistrySubKeyNamesList(RegistryKey mainKey, String subKey, bool getSubKeys, bool isWritable)
    {
      // Returns a flat list of subkey entries without values: first the key itself, then every
      // descendant if getSubKeys is set, otherwise only its direct children. A null subKey means
      // the root of mainKey. Exceptions are traced, and the list gathered so far is returned.
      RegistryKey keyPoint = null;
      //immer aber nit null
      RegistryKey regKey = null;
      RegKeyList regKeyList = null;
      RegKey regKeySetting = null;
      string[] subKeysString = null;
      // 1-based number passed to RegKeyCurrent.
      int count = 1;

      try
      {
        regKeyList = new RegKeyList(_license);
        if (subKey == null)
        {
          subKey = string.Empty;
        }
        //wenn wir einen übergeben bekommen haben
        if (mainKey != null)
        {
          try
          {
            regKey = mainKey.OpenSubKey(subKey, isWritable);
          }
          catch (System.Security.SecurityException ex)
          {
            Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1} : Writable: {2}", mainKey.Name, subKey, isWritable));
            regKey = null;
          }
        }

        if (regKey != null)
        {
          //Der Schlüssel an sich.
          regKeySetting = new RegKey();
          regKeySetting.MainKey = mainKey;
          regKeySetting.SubKey = subKey;
          regKeyList.Add(regKeySetting);

          //Auch mit Subkeys falls wir welche übergeben bekommen haben ansonsten nur ein Sub-Schlüßel des Wurzelschlüßels
          if (getSubKeys)
          {
            //erst mal der ganze Wurzelschlüßel
            subKeysString = regKey.GetSubKeyNames();
            // RegKeyMax reports the number of direct children, which is what RegKeyCurrent counts.
            OnRegKeyMax(new EventArgs<int>(subKeysString.Length));

            foreach (String valueString in subKeysString)
            {
              OnRegKeyCurrent(new EventArgs<int>(count));
              regKeySetting = new RegKey { MainKey = mainKey };
              // With an empty subKey the children sit directly under mainKey, so no leading
              // backslash is added.
              if (subKey.Equals(string.Empty) == true)
              {
                regKeySetting.SubKey = valueString;
              }
              else
              {
                regKeySetting.SubKey = subKey + @"\" + valueString;
              }
              regKeyList.Add(regKeySetting);
              try
              {
                if (subKey.Equals(string.Empty))
                {
                  // The child is opened by its full path from mainKey so that its own children can
                  // be listed.
                  keyPoint = mainKey.OpenSubKey(valueString, isWritable);
                }
                else
                {
                  keyPoint = mainKey.OpenSubKey(subKey + @"\" + valueString, isWritable);
                }
              }
              catch (System.Security.SecurityException ex)
              {
                if (subKey.Equals(string.Empty))
                {
                  Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1} : Writable: {2}", mainKey.Name, valueString,
                          isWritable));
                }
                else
                {
                  Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1}\{2} : Writable: {3}", mainKey.Name, subKey,
                                  valueString, isWritable));
                }

                keyPoint = null;
              }
              //der 2 erus Subkey
              if (keyPoint != null)
              {
                if (keyPoint.SubKeyCount > 0)
                {
                  try
                  {
                    // Each grandchild is added, then GetSubKeys adds all of its descendants
                    // depth-first. The resulting order is: child, grandchild, that grandchild's
                    // subtree, next grandchild.
                    foreach (String valueString1 in keyPoint.GetSubKeyNames())
                    {
                      regKeySetting = new RegKey();
                      regKeySetting.MainKey = mainKey;
                      if (subKey.Equals(string.Empty))
                      {
                        regKeySetting.SubKey = valueString + @"\" + valueString1;
                      }
                      else
                      {
                        regKeySetting.SubKey = subKey + @"\" + valueString + @"\" + valueString1;
                      }
                      regKeyList.Add(regKeySetting);
                      if (subKey.Equals(string.Empty))
                      {
                        GetSubKeys(mainKey, valueString + @"\" + valueString1, regKeyList, isWritable);
                      }
                      else
                      {
                        GetSubKeys(mainKey, subKey + @"\" + valueString + @"\" + valueString1, regKeyList, isWritable);
                      }
                    }                    
                  }
                  catch (Exception ex)
                  {
                    Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1} : Writable: {2}", mainKey.Name, subKey, isWritable));
                  }
                }

                // The counter advances only for children that could be opened, so the child after
                // one that failed to open reports the same number again.
                count++;
              }
            }
            subKeysString = null;
          }
          else
          {
            //ohne SubKeys geht es auch zum Registry Editor
            try
            {
              // Without getSubKeys, only the direct children are added, each reported through
              // RegKeyCurrent.
              subKeysString = regKey.GetSubKeyNames();
              OnRegKeyMax(new EventArgs<int>(subKeysString.Length));

              foreach (String valueString in subKeysString)
              {
                OnRegKeyCurrent(new EventArgs<int>(count));
                regKeySetting = new RegKey {MainKey = mainKey};
                if (subKey == string.Empty)
                {
                  regKeySetting.SubKey = valueString;
                }
                else
                {
                  regKeySetting.SubKey = subKey + @"\" + valueString;
                }
                regKeyList.Add(regKeySetting);
                count++;
              }
            }
            catch (System.Security.SecurityException ex)
            {
              Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1} : Writable: {2}", mainKey.Name, subKey, isWritable));
            }
          }
        }
        else
        {
          // A key that could not be opened is traced, and an empty list is returned rather than
          // null.
          Trace.WriteLine(null, TraceLevel.Info, String.Format(@"Key not found: {0}\{1}", mainKey == null ? "No mainkey" : mainKey.Name, subKey));
        }
      }
      catch (UnauthorizedAccessException ex)
      {
        Trace.WriteLine(null, TraceLevel.Error, ex, string.Format(@"{0}\{1}", mainKey.Name, subKey));
      }
      catch (System.Security.SecurityException ex)
      {
        Trace.WriteLine(null, TraceLevel.Error, ex, string.Format(@"{0}\{1}", mainKey.Name, subKey));
      }
      catch (Exception ex)
      {
        Trace.WriteLine(null, TraceLevel.Error, ex, string.Format(@"{0}\{1}", mainKey.Name, subKey));
      }
      finally
      {
        if (regKey != null)
        {
          regKey.Close();
          regKey = null;
        }
        if (mainKey != null)
        {
          mainKey.Close();
          mainKey = null;
        }
      }

      return regKeyList;

    }

    /// <summary>
    /// Adds every descendant of subKey depth-first, each as a path-only entry without values.
    /// subKey itself is not added here.
    /// </summary>
    private void GetSubKeys(RegistryKey mainKey, String subKey, RegKeyList regKeyList, bool isWritable)
    {
      //immer aber nit null
      RegistryKey regKey = null;
      RegKey regKeySetting = null;

      try
      {
        if (SearchException(ref subKey))
        {
          return;
        }

        //wenn wir einen übergeben bekommen haben
        if (mainKey != null)
        {
          try
          {
            regKey = mainKey.OpenSubKey(subKey, isWritable);
          }
          catch (System.Security.SecurityException ex)
          {
            Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1} : Writable: {2}", mainKey.Name, subKey, isWritable));
          }
        }
        //ist er auf
        if (regKey == null)
        {
          return;
        }

        if (regKey.SubKeyCount > 0)
        {
          //Subkey Werte auslesen
          try
          {
            foreach (String valueString in regKey.GetSubKeyNames())
            {
              regKeySetting = new RegKey();
              regKeySetting.MainKey = mainKey;
              if (subKey.Equals(string.Empty))
              {
                regKeySetting.SubKey = valueString;
              }
              else
              {
                regKeySetting.SubKey = subKey + @"\" + valueString;
              }
              regKeyList.Add(regKeySetting);
              //der 2 erus Subkey
              if (subKey.Equals(string.Empty))
              {
                GetSubKeys(mainKey, valueString, regKeyList, isWritable);
              }
              else
              {
                GetSubKeys(mainKey, subKey + @"\" + valueString, regKeyList, isWritable);
              }
            }
          }
          catch (System.Security.SecurityException ex)
          {
            Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1} : Writable: {2}", mainKey.Name, subKey, isWritable));
          }
        }
      }
      catch (UnauthorizedAccessException ex)
      {
        Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1} : Writable: {2}", mainKey.Name, subKey, isWritable));
      }
      catch (System.Security.SecurityException ex)
      {
        Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1} : Writable: {2}", mainKey.Name, subKey, isWritable));
      }
      catch (Exception)
      {
      }
      finally
      {
        if (regKey != null)
        {
          regKey.Close();
          regKey = null;
        }
        if (mainKey != null)
        {
          mainKey.Close();
          mainKey = null;
        }
      }
    }

    /// <summary>
    /// Adds an entry for each value of subKey, with no entry for the key itself. GetSubKeyValues
    /// then adds each child with its values; there is no depth limit because maxDepth stays null.
    /// </summary>
    private void GetSubKeysValues(RegistryKey mainKey, String subKey, RegKeyList regKeyList, bool isWritable)
    {
      //immer aber nit null            
      RegistryKey regKey = null;

      try
      {
        if (SearchException(ref subKey))
        {
          return;
        }

        //wenn wir einen übergeben bekommen haben
        if (mainKey != null)
        {
          try
          {
            regKey = mainKey.OpenSubKey(subKey, isWritable);
          }
          catch (System.Security.SecurityException ex)
          {
            Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1} : Writable: {2}", mainKey.Name, subKey, isWritable));
          }
        }
        //ist er auf
        if (regKey == null)
        {
          return;
        }

        //Der Wurzelschlüßel holen (so tief wie hier die Subkeyliste geht)
        foreach (string valueNames in regKey.GetValueNames())
        {
          RegKey regKeySetting = new RegKey();
          regKeySetting.MainKey = mainKey;
          regKeySetting.SubKey = subKey;
          regKeySetting.KeyName = valueNames;
          // Values go through the same CanReadRegistryValue gate and type recording as in
          // GetRegistryValues.
          if (RegistryAPI.CanReadRegistryValue(regKeySetting))
            regKeySetting.KeyValue = regKey.GetValue(valueNames);
          if (regKeySetting.KeyValue != null)
          {
            regKeySetting.KeyType = regKeySetting.KeyValue.GetType();
            regKeySetting.ValueType = regKey.GetValueKind(valueNames);
          }
          else
          {
            regKeySetting.KeyType = typeof (String);
          }
          regKeyList.Add(regKeySetting);
        }

        //Subkey Werte auslesen
        if (regKey.SubKeyCount > 0)
        {
          foreach (String valueString in regKey.GetSubKeyNames())
          {
            GetSubKeyValues(mainKey, subKey + @"\" + valueString, regKeyList, isWritable);
          }
        }
      }
      catch (UnauthorizedAccessException ex)
      {
        Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1} : Writable: {2}", mainKey.Name, subKey, isWritable));
      }
      catch (System.Security.SecurityException ex)
      {
        Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1} : Writable: {2}", mainKey.Name, subKey, isWritable));
      }
      catch (Exception)
      {
      }
      finally
      {
        if (regKey != null)
        {
          regKey.Close();
          regKey = null;
        }
        if (mainKey != null)
        {
          mainKey.Close();
          mainKey = null;
        }
      }
    }

    /// <summary>
    /// Gibt als Return zurück
    /// </summary>
    /// <param name="mainKey">Haupt Key</param>
    /// <param name="subKey">Unter Key</param>
    /// <param name="getSubKeys">bool: inklusive der Subkeys</param>
    /// <param name="stringInKey">Nach was Soll im Schlüßel gesucht werden</param>
    /// <param name="startIndex">startIndex des Strings
    /// gehts bis Ende des Keys dann auch Leerstring eingeben</param>    
    /// <param name="count">wie weit Länge des Strings</param>
    /// <param name="isWritable">bool: kann Eintrag verändert werden</param>
    /// <returns></returns>
    public RegKeyList GetRegistrySubKeyNames(RegistryKey mainKey, String subKey, bool getSubKeys, string stringInKey,
      int startIndex, int count, bool isWritable)
    {

      // Lists the children of subKey whose names contain stringInKey, compared case-insensitively,
      // within the window of count characters starting at startIndex. For stringInKey Run,
      // startIndex 0 and count 3, RunOnce matches because its window is Run, while AutoRun does
      // not because its window is Aut. Every name checked must be at least startIndex + count
      // characters long; a shorter name makes IndexOf throw, and the catch-all then returns the
      // entries gathered so far.
      RegKeyList regKeyList = null;
      RegKey regKeySetting;
      RegistryKey keyPoint = null;
      //immer aber nit null
      RegistryKey regKey = null;
      string[] subKeysString = null;
      int counter = 1;

      try
      {
        regKeyList = new RegKeyList(_license);
        if (subKey != null)
        {
          //wenn wir einen übergeben bekommen haben
          if (mainKey != null)
          {
            try
            {
              regKey = mainKey.OpenSubKey(subKey, isWritable);
            }
            catch (System.Security.SecurityException ex)
            {
              Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1} : Writable: {2}", mainKey.Name, subKey, isWritable));
            }
          }
          //ist er auf
          if (regKey != null)
          {
            if (getSubKeys)
            {
              subKeysString = regKey.GetSubKeyNames();
              // RegKeyMax is the number of all children, while RegKeyCurrent is raised only for
              // matches. Because counter advances for every child, each match reports its position
              // in the full list, e.g. 1 and 4 when the first and fourth children match.
              OnRegKeyMax(new EventArgs<int>(subKeysString.Length));

              foreach (String valueString in subKeysString)
              {
                if (valueString.IndexOf(stringInKey, startIndex, count, StringComparison.InvariantCultureIgnoreCase) != -1)
                {
                  OnRegKeyCurrent(new EventArgs<int>(counter));
                  // Matches are path-only entries; KeyName and KeyValue are left null.
                  regKeySetting = new RegKey
                                    {
                                      MainKey = mainKey,
                                      SubKey = subKey + @"\" + valueString,
                                      KeyName = null,
                                      KeyValue = null
                                    };
                  regKeyList.Add(regKeySetting);
                }

                try
                {
                  // With getSubKeys, every child is opened, matching or not, to look one level
                  // deeper.
                  keyPoint = mainKey.OpenSubKey(subKey + @"\" + valueString, isWritable);
                }
                catch (System.Security.SecurityException ex)
                {
                  Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1} : Writable: {2}", mainKey.Name, subKey, isWritable));
                  keyPoint = null;
                }
                if (keyPoint != null && keyPoint.SubKeyCount > 0)
                {
                  foreach (String valueString1 in keyPoint.GetSubKeyNames())
                  {
                    // A grandchild is skipped unless its name has at least count characters and
                    // its window contains stringInKey. For a match, GetSubKeys adds that
                    // grandchild's descendants, but not the grandchild itself.
                    if (valueString1.Length >= count)
                    {
                      if (valueString1.IndexOf(stringInKey, startIndex, count, StringComparison.InvariantCultureIgnoreCase) !=
                          -1)
                      {
                        GetSubKeys(mainKey, subKey + @"\" + valueString + @"\" + valueString1, regKeyList, isWritable);
                      }
                    }
                  }
                }
                counter++;
              }
              subKeysString = null;
            }
            else
            {
              subKeysString = regKey.GetSubKeyNames();
              OnRegKeyMax(new EventArgs<int>(subKeysString.Length));
              foreach (String valueString in subKeysString)
              {
                if (valueString.IndexOf(stringInKey, startIndex, count, StringComparison.InvariantCultureIgnoreCase) != -1)
                {
                  OnRegKeyCurrent(new EventArgs<int>(counter));
                  regKeySetting = new RegKey
                                    {
                                      MainKey = mainKey,
                                      SubKey = subKey + @"\" + valueString,
                                      KeyName = null,
                                      KeyValue = null
                                    };
                  regKeyList.Add(regKeySetting);
                }
                counter++;
              }
            }
          }
        }
      }
      catch (UnauthorizedAccessException ex)
      {
        Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1} : Writable: {2}", mainKey.Name, subKey, isWritable));
      }
      catch (System.Security.SecurityException ex)
      {
        Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1} : Writable: {2}", mainKey.Name, subKey, isWritable));
      }
      catch (Exception)
      {
      }
      finally
      {
        if (regKey != null)
        {
          regKey.Close();
          regKey = null;
        }
        if (mainKey != null)
        {
          mainKey.Close();
          mainKey = null;
        }
      }

      return regKeyList;
    }

    /// <summary>
    /// Gibt als Return zurück
    /// </summary>
    /// <param name="mainKey">Haupt Key</param>
    /// <param name="subKey">Unter Key</param>
    /// <param name="isWritable">bool: kann Eintrag verändert werden</param>
    /// <returns></returns>
    public int GetRegistryKeyNamesCount(RegistryKey mainKey, String subKey, bool isWritable)
    {
      //immer aber nit null
      RegistryKey regKey = null;
      // Returns the number of direct subkeys, not value names. It is 0 when subKey or mainKey is
      // null, when the key is missing, or when write access was requested and refused.
      int count = 0;

      //immer aber nit null
      if (subKey != null)
      {
        //wenn wir einen übergeben bekommen haben
        if (mainKey != null)
        {
          try
          {
            regKey = mainKey.OpenSubKey(subKey, isWritable);
          }
          catch (System.Security.SecurityException ex)
          {
            Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1} : Writable: {2}", mainKey.Name, subKey, isWritable));
          }
        }
        if (regKey != null)
        {
          count = regKey.SubKeyCount;
        }
      }
      return count;
    }

    /// <summary>
    /// Gibt als Return zurück
    /// </summary>
    /// <param name="mainKey">Haupt Key</param>
    /// <param name="subKey">Unter Key</param>
    /// <param name="isWritable">bool: kann Eintrag verändert werden</param>
    /// <returns></returns>
    public int GetRegistryValuesCount(RegistryKey mainKey, String subKey, bool isWritable)
    {
      //immer aber nit null
      RegistryKey regKey = null;
      // Returns the number of values in the key, or 0 in the same cases as
      // GetRegistryKeyNamesCount.
      int count = 0;

      //immer aber nit null
      if (subKey != null)
      {
        //wenn wir einen übergeben bekommen haben
        if (mainKey != null)
        {
          try
          {
            regKey = mainKey.OpenSubKey(subKey, isWritable);
          }
          catch (System.Security.SecurityException ex)
          {
            Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1} : Writable: {2}", mainKey.Name, subKey, isWritable));
          }
        }
        if (regKey != null)
        {
          count = regKey.ValueCount;
        }
      }
      return count;
    }

    /// <summary>
    /// Gibt als Return zurück
    /// </summary>
    /// <param name="mainKey">Haupt Key</param>
    /// <param name="subKey">Unter Key</param>
    /// <param name="isWritable">bool: kann Eintrag verändert werden</param>
    /// <returns></returns>
    public String[] GetRegistryValueNames(RegistryKey mainKey, String subKey, bool isWritable)
    {
      //immer aber nit null
      RegistryKey regKey = null;

      //wenn wir einen übergeben bekommen haben
      if (mainKey != null)
      {
        // Returns the key's value names, or an empty array when mainKey is null or the key could
        // not be opened, so the result can be enumerated without a null check.
        try
        {
          regKey = mainKey.OpenSubKey(subKey, isWritable);
        }
        catch (System.Security.SecurityException ex)
        {
          Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1} : Writable: {2}", mainKey.Name, subKey, isWritable));
        }
      }
      //ist er auf
      if (regKey != null)
      {
        return regKey.GetValueNames();
      }
      return new String[] { };
    }

    /// <summary>
    /// Gibt als Return zurück
    /// </summary>
    /// <param name="regKey">Registry: <see cref="RegKey"/></param>
    /// <param name="isWritable">bool: kann Eintrag verändert werden</param>
    /// <returns></returns>
    public String[] GetRegistryValueNames(RegKey regKey, bool isWritable)
    {
      //Wenn wir ein Wert übergeben bekommen haben 
      //also alle Schlüssel des Registrypunktes holen
      //immer aber nit null
      String[] paramReturn = null;

      // A null regKey throws inside the try and lands in the catch-all, so the result is null
      // rather than an exception.
      try
      {
        paramReturn = GetRegistryValueNames(regKey.MainKey, regKey.SubKey, isWritable);
      }
      catch (UnauthorizedAccessException ex)
      {
        Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1} : Writable: {2}", regKey.MainKey.Name, regKey.SubKey, isWritable));
      }
      catch (System.Security.SecurityException ex)
      {
        Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1} : Writable: {2}", regKey.MainKey.Name, regKey.SubKey, isWritable));
      }
      catch (Exception)
      {
      }
      finally
      {
        // The caller's RegKey is disposed here, so it must not be used after this call.
        if (regKey != null)
        {
          regKey.Dispose();
          regKey = null;
        }
      }
      return paramReturn;
    }

    /// <summary>
    /// Gibt als Return zurück
    /// </summary>
    /// <param name="regKeyList">Registry Key Liste: <see cref="RegKeyList"/></param>
    /// <param name="isWritable">bool: kann Eintrag verändert werden</param>
    /// <returns></returns>
    public String[] GetRegistryValueNames(IEnumerable<RegKey> regKeyList, bool isWritable)
    {
      //Wenn wir ein Wert übergeben bekommen haben oder ein Key über die ganze Liste
      //immer aber nit null
      String[] paramReturn = null;
      String[] helpArray = null;
      String[] helpArray1 = null;
      RegKey regKey = null;

      try
      {
        // Concatenates the value names of all keys. Each key's names are placed before those
        // gathered so far, so the keys appear in reverse order: A with a1, a2 followed by B with
        // b1 gives b1, a1, a2. Duplicates are kept, an empty list returns null, and an exception
        // returns whatever was assembled before it.
        foreach (RegKey regKeySetting in regKeyList)
        {
          regKey = regKeySetting;
          helpArray = GetRegistryValueNames(regKeySetting.MainKey, regKeySetting.SubKey, isWritable);
          if (paramReturn == null)
          {
            // The clone keeps the result separate from the array returned by
            // GetRegistryValueNames.
            paramReturn = (String[])helpArray.Clone();
          }
          else
          {
            helpArray1 = (String[])paramReturn.Clone();
            paramReturn = new String[helpArray.Length + helpArray1.Length];
            helpArray.CopyTo(paramReturn, 0);//Auf die erste Siination anhängen
            helpArray1.CopyTo(paramReturn, helpArray.Length);//Auf die erste Siination anhängen
          }
        }
      }
      catch (UnauthorizedAccessException ex)
      {
        Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1} : Writable: {2}", regKey.MainKey.Name, regKey.SubKey, isWritable));
      }
      catch (System.Security.SecurityException ex)
      {
        Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1} : Writable: {2}", regKey.MainKey.Name, regKey.SubKey, isWritable));
      }
      catch (Exception)
      {
      }
      finally
      {
        if (regKeyList != null)
        {
          regKeyList = null;
        }
      }
      return paramReturn;
    }

    /// <summary>
    /// Gibt als Return zurück
    /// </summary>
    /// <param name="mainKey">Haupt Key</param>
    /// <param name="subKey">Unter Key</param>
    /// <param name="subElements">Alle Unterschlüselü Löschen</param>
    /// <returns></returns>
    public bool DelRegistrySubKeys(RegistryKey mainKey, String subKey, bool subElements)
    {
      //der ganze Key mit allen Unterschlüsseln bzw nur der hintere
      bool diditwork = false;
      // Deletes subKey under mainKey: the whole tree if subElements is set, otherwise only a key
      // without children. The key is first opened for writing, so a key that cannot be opened that
      // way is left alone and false is returned.
      RegistryKey regKey = null;
      string name = null;

      try
      {
        //immer aber nit null
        if (subKey != null)
        {
          //wenn wir einen übergeben bekommen haben
          if (mainKey != null)
          {
            name = mainKey.Name + '\\' + subKey;
            try
            {
              regKey = mainKey.OpenSubKey(subKey, true);
            }
            catch(System.Security.SecurityException ex)
            {
              Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1}", mainKey.Name, subKey));
            }
          }
          //ist er auf
          if (regKey != null)
          {
            if (subElements)
            {
              // DelRegistrySubKeyTree returns false on every path that does not throw, so the
              // result below depends on whether the key can still be opened.
              diditwork = DelRegistrySubKeyTree(mainKey, subKey);
            }
            else
            {
              // DeleteSubKey with false does not throw for a missing key. It refuses a key that
              // has children by throwing InvalidOperationException, which the catch-all turns into
              // false.
              mainKey.DeleteSubKey(subKey, false);
            }
            //Prüfen ob auch wirklich gelöscht
            if ((mainKey.OpenSubKey(subKey) != null) && (diditwork == false))
            {
              diditwork = false;
            }
            else
            {
              // True when the key no longer opens; a key that still exists gives false.
              diditwork = true;
            }
          }
        }
      }
      catch (UnauthorizedAccessException ex)
      {
        diditwork = false;
        // Access failures are rethrown with the same type and a resource message built from the
        // key path and the original message.
        throw new UnauthorizedAccessException(
          string.Format(strings.T10006, name, ex.Message));
      }
      catch (System.Security.SecurityException ex)
      {
        diditwork = false;
        throw new System.Security.SecurityException(
          string.Format(strings.T10006,name,ex.Message));
      }
      catch (NullReferenceException)
      {
        diditwork = false;
      }
      catch (Exception)
      {
      }
      finally
      {
        if (regKey != null)
        {
          regKey.Close();
          regKey = null;
        }
        if (mainKey != null)
        {
          mainKey.Close();
          mainKey = null;
        }
        name = null;
      }

      return diditwork;
    }


    /// <summary>
    /// Gibt als Return zurück
    /// </summary>
    /// <param name="regKeyList">Registry Key Liste: <see cref="RegKeyList"/></param>
    /// <param name="SubElements">Alle Unterschlüselü Löschen</param>
    /// <returns></returns>
    public bool DelRegistrySubKeys(IEnumerable<RegKey> regKeyList, bool SubElements)
    {
      //der ganze Key mit allen Unterschlüsseln bzw nur der hintere
      bool diditwork = false;
      // Deletes each entry's SubKey, or its whole tree if SubElements is set. Entries without
      // MainKey or SubKey are skipped, an entry that cannot be opened for writing is traced and
      // skipped, and exceptions from the delete itself are swallowed. The result is that of the
      // last entry that was opened, or false for an empty or null list.
      RegistryKey regKey = null;
      string name = null;

      try
      {
        if (regKeyList != null)
        {
          foreach (RegKey regKeySetting in regKeyList)
          {
            if (regKeySetting.MainKey != null && regKeySetting.SubKey != null)
            {
              if (regKeySetting.KeyName == null)
              {
                name = regKeySetting.MainKey.Name + '\\' + regKeySetting.SubKey;
              }
              else
              {
                name = regKeySetting.MainKey.Name + '\\' + regKeySetting.SubKey + ';' + regKeySetting.KeyName;
              }
              try
              {
                regKey = regKeySetting.MainKey.OpenSubKey(regKeySetting.SubKey, true);
              }
              catch (System.Security.SecurityException ex)
              {
                Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1}", regKeySetting.MainKey.Name, regKeySetting.SubKey));
                continue;
              }

              if (regKey != null)
              {
                //Hier muß der ganze Subkeybaum abgehen
                if (SubElements)
                {
                  try
                  {
                    diditwork = DelRegistrySubKeyTree(regKeySetting.MainKey, regKeySetting.SubKey);
                  }
                  catch (Exception)
                  {
                  }
                }
                else
                {
                  try
                  {
                    regKeySetting.MainKey.DeleteSubKey(regKeySetting.SubKey, false);
                  }
                  catch (Exception)
                  { }
                }

                //Prüfen ob auch wirklich gelöscht
                if ((regKeySetting.MainKey.OpenSubKey(regKeySetting.SubKey) != null) && (diditwork == false))
                {
                  diditwork = false;
                }
                else
                {
                  diditwork = true;
                }
                if (regKey != null)
                {
                  regKey.Close();
                  regKey = null;
                }
              }
            }
          }
        }
      }
      catch (ArgumentException)
      {
        diditwork = false;
      }
      catch (UnauthorizedAccessException ex)
      {
        diditwork = false;
        throw new UnauthorizedAccessException(
          string.Format(strings.T10006, name, ex.Message));
      }
      catch (System.Security.SecurityException ex)
      {
        diditwork = false;
        throw new System.Security.SecurityException(
          string.Format(strings.T10006, name, ex.Message));
      }
      catch (NullReferenceException)
      {
        diditwork = false;
      }
      catch (Exception)
      {
      }
      finally
      {
        if (regKey != null)
        {
          regKey.Close();
          regKey = null;
        }
        if (regKeyList != null)
        {
          regKeyList = null;
        }
        name = null;
      }

      return diditwork;
    }

    /// <summary>
    /// Removes subKey and all of its descendants with DeleteSubKeyTree. Access exceptions are
    /// rethrown with a resource message; others, such as the ArgumentException DeleteSubKeyTree
    /// throws for a subkey that does not exist, are absorbed. diditwork is never set to true here,
    /// so callers learn of success only by checking the key afterwards. mainKey is closed in
    /// finally.
    /// </summary>
    private bool DelRegistrySubKeyTree(RegistryKey mainKey, String subKey)
    {
      //der ganze Key mit allen Unterschlüsseln bzw nur der hintere
      bool diditwork = false;
      RegistryKey regKey = null;
      string name = null;

      try
      {
        //immer aber nit null
        if (subKey != null)
        {
          //wenn wir einen übergeben bekommen haben
          if (mainKey != null)
          {
            name = mainKey.Name + '\\' + subKey;
            try
            {
              mainKey.DeleteSubKeyTree(subKey);
            }
            catch(System.Security.SecurityException ex)
            {
              diditwork = false;
              Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1}", mainKey.Name, subKey));
              // Rethrown so that the SecurityException handler below wraps it with the formatted
              // message.
              throw ex;
            }
          }
        }
      }
      catch (UnauthorizedAccessException ex)
      {
        diditwork = false;
        throw new UnauthorizedAccessException(
          string.Format(strings.T10006, name, ex.Message));
      }
      catch (System.Security.SecurityException ex)
      {
        diditwork = false;
        throw new System.Security.SecurityException(
          string.Format(strings.T10006, name, ex.Message));
      }
      catch (NullReferenceException)
      {
        diditwork = false;
      }
      catch (Exception)
      {
        diditwork = false;
      }
      finally
      {
        if (regKey != null)
        {
          regKey.Close();
          regKey = null;
        }
        if (mainKey != null)
        {
          mainKey.Close();
          mainKey = null;
        }
        name = null;
      }
      return diditwork;
    }

    /// <summary>
    /// Gibt als Return zurück
    /// </summary>
    /// <param name="mainKey">Haupt Key</param>
    /// <param name="subKey">Unter Key</param>
    /// <param name="valueName">Key Name</param>
    /// <returns></returns>
    public bool DelRegistryValue(RegistryKey mainKey, String subKey, String valueName)
    {
      //Löscht die angegebene registry, wenn nun subkeys vorhanden sind dann wird error geworfen
      return DelRegistryValue(mainKey, subKey, valueName, false);
    }

    /// <summary>
    /// Gibt als Return zurück
    /// </summary>
    /// <param name="mainKey">Haupt Key</param>
    /// <param name="subKey">Unter Key</param>
    /// <param name="valueName">Key Name</param>
    /// <param name="inclSubKeys">bool: inklusive der Subkeys</param>
    /// <returns></returns>
    public bool DelRegistryValue(RegistryKey mainKey, String subKey, String valueName, bool inclSubKeys)
    {
      // A null mainKey returns false. Otherwise the arguments become a single RegKey that is
      // routed through the list overload.
      if (mainKey == null)
      {
        return false;
      }

      RegKey regKeySetting = new RegKey { MainKey = mainKey, SubKey = subKey, KeyName = valueName };
      return DelRegistryValue(regKeySetting, inclSubKeys);
    }

    /// <summary>
    /// Gibt als Return zurück
    /// </summary>
    /// <param name="regKey">Registry: <see cref="RegKey"/></param>
    /// <returns></returns>
    public bool DelRegistryValue(RegKey regKey)
    {
      //Löscht die angegebene registry, wenn nun subkeys vorhanden sind dann wird error geworfen
      return DelRegistryValue(regKey, false);
    }

    /// <summary>
    /// Gibt als Return zurück
    /// </summary>
    /// <param name="regKey">Registry: <see cref="RegKey"/></param>
    /// <param name="inclSubKeys">bool: inklusive der Subkeys</param>
    /// <returns></returns>
    public bool DelRegistryValue(RegKey regKey, bool inclSubKeys)
    {
      if (regKey == null)
      {
        return false;
      }

      // Wraps the single entry in a list so every delete goes through one implementation.
      var regKeyList = new RegKeyList(_license) { regKey };
      return DelRegistryValue(regKeyList, inclSubKeys);
    }

    /// <summary>
    /// Gibt als Return zurück
    /// </summary>
    /// <param name="regKeyList">Registry Key Liste: <see cref="RegKeyList"/></param>
    /// <returns></returns>
    public bool DelRegistryValue(IEnumerable<RegKey> regKeyList)
    {
      return DelRegistryValue(regKeyList, false);
    }

    /// <summary>
    /// Gibt als Return zurück
    /// </summary>
    /// <param name="regKeyList">Registry Key Liste: <see cref="RegKeyList"/></param>
    /// <param name="inclSubKeys">bool: inklusive der Subkeys</param>
    /// <returns></returns>
    public bool DelRegistryValue(IEnumerable<RegKey> regKeyList, bool inclSubKeys)
    {
      //Wenn wir ein Wert übergeben bekommen haben oder ein Key über die ganze Liste
      //immer aber nit null            
      bool diditwork = false;
      // For each entry, deletes either one value (KeyName set) or the key itself (KeyName null).
      // The result comes from the last entry processed; entries without MainKey, and entries that
      // fail to open for writing, are skipped.
      RegistryKey regKey = null;
      string name = null;

      try
      {
        if (regKeyList != null)
        {
          foreach (RegKey regKeySetting in regKeyList)
          {
            if (regKeySetting.MainKey != null)
            {
              try
              {
                regKey = regKeySetting.MainKey.OpenSubKey(regKeySetting.SubKey, true);
              }
              catch (System.Security.SecurityException ex)
              {
                Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1}", regKeySetting.MainKey.Name, regKeySetting.SubKey));
                continue;
              }

              //ist er auf
              if (regKey != null)
              {
                try
                {
                  // With KeyName null, the key is deleted only when it has no values or
                  // inclSubKeys is set. Without inclSubKeys it must also have no children and is
                  // removed with DeleteSubKey; with inclSubKeys the whole tree is removed. A key
                  // with two values and inclSubKeys false stays in place, and the entry reports
                  // false.
                  if (regKeySetting.KeyName == null)
                  {
                    name = regKeySetting.MainKey.Name + '\\' + regKeySetting.SubKey;
                    //sonst wird der Hauptkey entfernt
                    if ((regKey.ValueCount == 0) | (inclSubKeys))
                    {
                      //sonst wird der Hauptkey entfernt
                      if (!inclSubKeys && (regKey.SubKeyCount == 0))
                      {
                        regKeySetting.MainKey.DeleteSubKey(regKeySetting.SubKey, false);
                      }
                      else if (inclSubKeys)
                      {
                        regKeySetting.MainKey.DeleteSubKeyTree(regKeySetting.SubKey);
                      }
                    }
                    // Success means the key can no longer be opened read-only.
                    if ((regKeySetting.MainKey.OpenSubKey(regKeySetting.SubKey, false) == null))
                    {
                        diditwork = true;
                    }
                    else
                    {
                      diditwork = false;
                    }
                  }
                  else
                  {
                    name = regKeySetting.MainKey.Name + '\\' + regKeySetting.SubKey + ';' + regKeySetting.KeyName;
                    // DeleteValue with false does not throw for a missing name. Success is then
                    // judged by GetValue returning null, so a value that was already missing also
                    // counts as deleted.
                    regKey.DeleteValue(regKeySetting.KeyName, false);
                    //hier müssen wir testen
                    if (regKey.GetValue(regKeySetting.KeyName) == null)
                    {
                      diditwork = true;
                    }
                    else
                    {
                      diditwork = false;
                    }
                  }
                  regKey.Close();
                  regKey = null;
                }
                catch (Exception ex)
                {
                  // A failure on one entry is traced with its path, name and value, and the loop
                  // continues; diditwork keeps the previous entry's result.
                  Trace.WriteLine(null, TraceLevel.Error, ex, string.Format(@"{0}/{1} {2}={3}", regKeySetting.MainKey,
                                                              regKeySetting.SubKey, regKeySetting.KeyName,
                                                              regKeySetting.KeyValue));
                }
              }
            }
          }
        }
      }
      catch (UnauthorizedAccessException ex)
      {
        throw new UnauthorizedAccessException(
          string.Format(strings.T10006, name, ex.Message));
      }
      catch (System.Security.SecurityException ex)
      {
        throw new System.Security.SecurityException(
          string.Format(strings.T10006, name, ex.Message));
      }
      catch (NullReferenceException)
      {
        diditwork = false;
      }
      catch (Exception)
      {
        diditwork = false;
      }
      finally
      {
        if (regKey != null)
        {
          regKey.Close();
        }
      }

      return diditwork;
    }

    /// <summary>
    /// Gibt als Return zurück
    /// </summary>
    /// <param name="mainKey">Haupt Key</param>
    /// <param name="subKey">Unter Key</param>
    /// <param name="searchInSubKeys">bool: Suche auch im Subkey</param>
    /// <returns></returns>
    public bool IsWritable(RegistryKey mainKey, String subKey, bool searchInSubKeys)
    {
      //immer aber nit null
      RegistryKey regKey = null;
      // Tests write access by opening subKey with write access. With searchInSubKeys, every
      // descendant is tested the same way, stopping at the first refusal. A SecurityException on
      // open gives false, a key that opens gives true, and a null subKey or mainKey gives false. A
      // key that does not exist opens as null without an exception, which leaves the result true.
      bool paramReturn = true;

      try
      {
        //immer aber nit null
        if (subKey != null)
        {
          //wenn wir einen übergeben bekommen haben
          if (mainKey != null)
          {
            try
            {
              regKey = mainKey.OpenSubKey(subKey, true);
            }
            catch (System.Security.SecurityException ex)
            {
              paramReturn = false;
              Trace.WriteLine(null, TraceLevel.Info, string.Format(@"{0}\{1}", mainKey, subKey));
              Trace.WriteLine(null, TraceLevel.Info, ex);
            }
            //ist er auf
            if (regKey != null)
            {
              if (searchInSubKeys == true)
              {
                foreach (string valueString in regKey.GetSubKeyNames())
                {
                  // Each child is tested by a recursive call on its full path. The first false
                  // ends the loop and becomes the result.
                  paramReturn = IsWritable(mainKey, subKey + @"\" + valueString, true);
                  if (paramReturn == false)
                  {
                    Trace.WriteLine(null, TraceLevel.Info, string.Format(@"{0}\{1}", mainKey, subKey));
                    break;
                  }
                }
              }
            }
          }
          else
          {
            paramReturn = false;
          }
        }
        else
        {
          paramReturn = false;
        }
      }
      catch (UnauthorizedAccessException ex)
      {
        Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1}", mainKey, subKey));
      }
      catch (System.Security.SecurityException ex)
      {
        Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1}", mainKey, subKey));
      }
      catch (Exception ex)
      {
        Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1}", mainKey, subKey));
      }
      finally
      {
        if (regKey != null)
        {
          regKey.Close();
        }
        if (mainKey != null)
        {
          mainKey.Close();
        }
      }

      return paramReturn;
    }

    /// <summary>
    /// Runs the whole search synchronously on the calling thread. It stores the parameters in the
    /// shared search fields, clears _searchstop, checks that the start key opens, walks the tree
    /// through the private SearchKey, and raises Finish(true) only if the start key opened and no
    /// exception escaped. Matches arrive through SearchWordFound. The Application.DoEvents calls
    /// let pending window messages, such as one that calls SearchStop, run during the walk.
    /// </summary>
    [Obsolete( "Benutzen Sie statt dieser Methode die Klassen Search oder SearchAPI.")]
    public void SearchKey(RegistryKey mainKey, String subKey, bool onlyKeys, String searchWord, bool indexOf,
      bool caseSensitiv)
    {
      if (mainKey == null)
      {
        // A null mainKey throws before any field is touched, so the previous search's state
        // remains unchanged.
        throw new ArgumentNullException("mainKey");
      }

      RegistryKey regKey = null;
      try
      {
        _searchstop = false;
        _searchword = searchWord;
        _indexof = indexOf;
        _casesensitiv = caseSensitiv;
        _onlykeys = onlyKeys;
        _mainkey = mainKey;
        _subkey = subKey;
        if (subKey == null)
        {
          // A null subKey searches from the root of mainKey.
          subKey = string.Empty;
        }
        Application.DoEvents();
        try
        {
          regKey = mainKey.OpenSubKey(subKey, false);
        }
        catch (System.Security.SecurityException)
        { }
        //ist er auf
        if (regKey == null)
        {
          return;
        }

        SearchKey(subKey);
        OnFinish(new EventArgs<bool>(true));
      }
      catch (UnauthorizedAccessException ex)
      {
        Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1}", mainKey.Name, subKey));
      }
      catch (System.Security.SecurityException ex)
      {
        Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1}", mainKey.Name, subKey));
      }
      catch (Exception)
      {
      }
      finally
      {
        if (regKey != null)
        {
          regKey.Close();
        }
        // The caller's mainKey is closed after the search.
        mainKey.Close();
      }
    }

    /// <summary>
    /// Checks one key. It raises SearchCurrentKey and matches the sorted child names. Unless
    /// _onlykeys is set, it then matches the sorted value names and the value data. Finally it
    /// recurses depth-first into each child, setting _subkey to the child's path before each call.
    /// An exception is traced at Error level and skips this key's remaining children; a child that
    /// cannot be opened is skipped.
    /// </summary>
    private void SearchKey(String subKey)
    {
      RegistryKey regKey = null;
      try
      {
        // _notfound is reset for each key, so a miss in the previous key does not end CheckEquals
        // early here.
        _notfound = false;
        try
        {
          regKey = _mainkey.OpenSubKey(subKey, false);
        }
        catch (System.Security.SecurityException)
        {
        }
        //ist er auf
        if (regKey == null)
        {
          return;
        }

        //akueller Registrykey
        OnSearchCurrentKey(new EventArgs<string>(subKey));

        string[] valueString = regKey.GetSubKeyNames();
        if (valueString.Length != 0)
        {
          // Sorting with CompareSearchNames puts the names in the same order CheckEquals compares
          // them in, which its narrowing over startIdx and lastIdx relies on. The substring check
          // does not need this order.
          Array.Sort(valueString, CompareSearchNames);
          if (_indexof)
          {
            CheckIndexOf(valueString, true);
          }
          else
          {
            CheckEquals(valueString, 0, valueString.Length - 1, true);
          }
        }
        if (!_onlykeys)
        {
          string[] keyString = regKey.GetValueNames();
          if (keyString.Length != 0)
          {
            Array.Sort(keyString, CompareSearchNames);
            if (_indexof)
            {
              CheckIndexOf(keyString, false);
              // Value data is always compared for exact equality, regardless of whether names use
              // substring or exact matching.
              CheckValue(keyString);
            }
            else
            {
              CheckEquals(keyString, 0, keyString.Length - 1, false);
              CheckValue(keyString);
            }
          }
        }

        foreach (String valueString1 in valueString)
        {
          // Checked before each child, so SearchStop takes effect between subkeys as well as
          // inside the Check helpers.
          if (_searchstop)
          {
            return;
          }
          Application.DoEvents();
          // At the root, the child path is the bare name; below it, the child is joined to the
          // current path with a backslash.
          if (string.Equals(subKey, string.Empty))
          {
            _subkey = valueString1;
            SearchKey(valueString1);
          }
          else
          {
            _subkey = subKey + @"\" + valueString1;
            SearchKey(_subkey);
          }
          Application.DoEvents();
        }
      }
      catch (Exception ex)
      {
        Trace.WriteLine(null, TraceLevel.Error, ex);
      }
    }

    /// <summary>
    /// Reports every name that contains the search word as a substring, raising SearchWordFound for
    /// each hit. Example: with the word run, case-insensitive matching and _subkey Software, the
    /// subkey name RunOnce gives SubKey Software\RunOnce. For a value name, the RegKey keeps SubKey
    /// Software and sets KeyName. Exceptions are traced, and GC.Collect runs after every call.
    /// </summary>
    private void CheckIndexOf(String[] keyNames, bool isSubKey)
    {
      RegKey regKeySetting = null;
      try
      {
        if (_searchstop)
        {
          return;
        }
        String searchstring1 = _searchword;
        Application.DoEvents();
        // Unless _casesensitiv is set, both sides are lowered, so the match ignores case. With it
        // the ordinal match is exact, and "run" does not find "Run".
        if (!_casesensitiv)
        {
          searchstring1 = searchstring1.ToLower();
        }
        for (int i = 0; i < keyNames.Length; i++)
        {
          if (_searchstop)
          {
            return;
          }
          Application.DoEvents();
          string searchstring2 = keyNames[i];
          if (!_casesensitiv)
          {
            searchstring2 = searchstring2.ToLower();
          }
          if (searchstring2.IndexOf(searchstring1, StringComparison.Ordinal) != -1)
          {
            Application.DoEvents();
            regKeySetting = new RegKey { MainKey = _mainkey };
            if (isSubKey)
            {
              //nur für den ersten
              if (string.Equals(_subkey, string.Empty))
              {
                regKeySetting.SubKey = keyNames[i];
              }
              else
              {
                regKeySetting.SubKey = _subkey + @"\" + keyNames[i];
              }
            }
            else
            {
              regKeySetting.SubKey = _subkey;
              regKeySetting.KeyName = keyNames[i];
            }
            Application.DoEvents();
            OnSearchWordFound(new EventArgs<RegKey>(regKeySetting));
          }
        }
      }
      catch (UnauthorizedAccessException ex)
      {
        if (regKeySetting == null)
        {
          Trace.WriteLine(null, TraceLevel.Info, ex);
        }
        else
        {
          Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1}", regKeySetting.MainKey.Name, regKeySetting.SubKey));
        }
      }
      catch (System.Security.SecurityException ex)
      {
        if (regKeySetting == null)
        {
          Trace.WriteLine(null, TraceLevel.Info, ex);
        }
        else
        {
          Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1}", regKeySetting.MainKey.Name, regKeySetting.SubKey));
        }
      }
      catch (Exception ex)
      {
        Trace.WriteLine(null, TraceLevel.Error, ex);
      }
      finally
      {
        GC.Collect();
      }
    }

    /// <summary>
    /// Finds an exact match among names sorted by CompareSearchNames. With six or more names it
    /// narrows startIdx and lastIdx and reports the single element found; otherwise it scans
    /// linearly. Example with names a to g and the word e: a is smaller, so startIdx becomes
    /// 6-(6-0)/2=3; d is smaller, giving 6-(6-3)/2=5; f is larger, so lastIdx becomes 5 and
    /// startIdx 5/2=2; c is smaller, giving 5-(5-2)/2=4; e matches.
    /// </summary>
    private void CheckEquals(String[] keyNames, int startIdx, int lastIdx, bool isSubKey)
    {
      RegKey regKeySetting = null;
      try
      {
        if (_searchstop)
        {
          return;
        }
        string searchstring1 = _searchword;
        Application.DoEvents();
        if (!_casesensitiv)
        {
          searchstring1 = searchstring1.ToLower();
        }
        _notfound = false;
        // More than five names selects the narrowing search; five or fewer are scanned one by one.
        if (keyNames.Length > 5)
        {
          int index;
          string searchstring2;
          IList<string> arrayTest = keyNames;
          while (true)
          {
            index = startIdx;
            searchstring2 = arrayTest[index];
            if (!_casesensitiv)
            {
              searchstring2 = searchstring2.ToLower();
            }
            if (String.CompareOrdinal(searchstring1, searchstring2) < 0)
            {
              // A miss is confirmed in two steps. When the window can shrink no further, _notfound
              // is set and one more comparison runs. If that comparison is also unequal, the
              // method returns without raising an event.
              if (_notfound)
                return;
              if (startIdx == lastIdx)
              {
                _notfound = true;
              }
              else
              {
                // The word sorts before the current element: that element becomes the new upper
                // bound, and startIdx is halved.
                lastIdx = startIdx;
                startIdx /= 2;
              }
            }
            else if (String.CompareOrdinal(searchstring1, searchstring2) > 0)
            {
              if (_notfound)
                return;
              if (index == lastIdx)
              {
                _notfound = true;
              }
              else
              {
                // The word sorts after the current element: startIdx moves to the middle of the
                // remaining range up to lastIdx.
                startIdx = lastIdx - (lastIdx - startIdx) / 2;
              }
            }
            else
            {
              if (String.CompareOrdinal(searchstring1, searchstring2) == 0)
              {
                break;
              }
            }
          }
          Application.DoEvents();
          regKeySetting = new RegKey { MainKey = _mainkey };
          if (isSubKey)
          {
            if (string.Equals(_subkey, string.Empty))
            {
              regKeySetting.SubKey = keyNames[startIdx];
            }
            else
            {
              regKeySetting.SubKey = _subkey + @"\" + keyNames[startIdx];
            }
          }
          else
          {
            regKeySetting.SubKey = _subkey;
            regKeySetting.KeyName = keyNames[startIdx];
          }
          Application.DoEvents();
          OnSearchWordFound(new EventArgs<RegKey>(regKeySetting));
        }
        else
        {
          for (int i = 0; i < keyNames.Length; i++)
          {
            if (_searchstop)
            {
              return;
            }
            Application.DoEvents();
            string searchstring2 = keyNames[i];
            if (!_casesensitiv)
            {
              searchstring2 = searchstring2.ToLower();
            }
            // Only the first equal name is reported; the scan then stops.
            if (searchstring1.Equals(searchstring2))
            {
              Application.DoEvents();
              regKeySetting = new RegKey();
              regKeySetting.MainKey = _mainkey;
              if (isSubKey)
              {
                if (string.Equals(_subkey, string.Empty))
                {
                  regKeySetting.SubKey = keyNames[i];
                }
                else
                {
                  regKeySetting.SubKey = _subkey + @"\" + keyNames[i];
                }
              }
              else
              {
                regKeySetting.SubKey = _subkey;
                regKeySetting.KeyName = keyNames[i];
              }
              Application.DoEvents();
              OnSearchWordFound(new EventArgs<RegKey>(regKeySetting));
              break;
            }
          }
        }
      }
      catch (UnauthorizedAccessException ex)
      {
        if (regKeySetting == null)
        {
          Trace.WriteLine(null, TraceLevel.Info, ex);
        }
        else
        {
          Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1}", regKeySetting.MainKey.Name, regKeySetting.SubKey));
        }
      }
      catch (System.Security.SecurityException ex)
      {
        if (regKeySetting == null)
        {
          Trace.WriteLine(null, TraceLevel.Info, ex);
        }
        else
        {
          Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1}", regKeySetting.MainKey.Name, regKeySetting.SubKey));
        }
      }
      catch (Exception ex)
      {
        Trace.WriteLine(null, TraceLevel.Info, ex);
      }
      finally
      {
        GC.Collect();
      }
    }

    /// <summary>
    /// Compares each value of the current key, read fresh through _mainkey and _subkey, with the
    /// search word for exact equality of its text form. Numbers match by their ToString text, so a
    /// DWORD value of 1 matches the word 1. Byte arrays are skipped, and a single byte is turned
    /// into the character with that code. Exceptions are traced.
    /// </summary>
    private void CheckValue(String[] valueNames)
    {
      //immer aber nit null
      RegistryKey regKey = null;
      Object value = null;

      try
      {
        if (valueNames == null)
        {
          return;
        }

        try
        {
          regKey = _mainkey.OpenSubKey(_subkey, false);
        }
        catch (System.Security.SecurityException ex)
        {
          Trace.WriteLine(null, TraceLevel.Info, ex, string.Format(@"{0}\{1}", _mainkey.Name, _subkey));
        }
        //ist er auf
        if (regKey == null)
        {
          return;
        }

        foreach (String valueString in valueNames)
        {
          Application.DoEvents();
          if (_searchstop)
          {
            return;
          }

          //Die Klammer ist Sehr wichtig wegen 255 Zeichen Fehler, das EINLESEN geht aber auch bei vielen Zeichen
          value = null;
          // The read goes through RegistryAPI.CanReadRegistryValue first. Values it declines, and
          // values that read as null, are skipped.
          if (RegistryAPI.CanReadRegistryValue(_mainkey, _subkey, valueString))
            value = regKey.GetValue(valueString);
          if (value == null)
          {
            continue;
          }

          string searchstring1 = _searchword;
          object searchstring2 = value;

          if (searchstring2.GetType() == typeof(string[]))
          {
            searchstring2 = ConvertHex2UniCode(ConvertByteArray2Hex(searchstring2 as byte[]));
          }
          else if (searchstring2.GetType() == typeof(byte[]))
          {
            //nicht überprüfen da Problem und auch nicht gefragt
            continue;
          }
          else if (searchstring2.GetType() == typeof(byte))
          {
            // A single byte passes through the hex helpers, which turn a nonzero byte into one
            // character and drop a zero byte, so 0x41 compares as A and 0 compares as an empty
            // string.
            searchstring2 = ConvertHex2UniCode(ConvertByteArray2Hex(new[] { (byte)searchstring2 }));
          }

          // Unless _casesensitiv is set, both sides are lowered, as in CheckIndexOf, so the comparison ignores case.
          if (!_casesensitiv)
          {
            //Bytearrays nicht überprüft wegen kompliziert
            searchstring1 = searchstring1.ToLower();
            // Case-insensitive comparison lowers both sides, as CheckIndexOf does.
            searchstring2 = searchstring2.ToString().ToLower();
          }
          if (searchstring1.Equals(searchstring2.ToString()))
          {
            Application.DoEvents();
            RegKey regKeySetting = new RegKey { MainKey = _mainkey, SubKey = _subkey, KeyName = valueString, KeyType = value.GetType(), KeyValue = value };

            Application.DoEvents();
            OnSearchWordFound(new EventArgs<RegKey>(regKeySetting));
          }
        }
      }
      catch (Exception ex)
      {
        Trace.WriteLine(null, TraceLevel.Info, ex);
      }
    }

    /// <summary>
    /// Durch das global setzen muß man unterschungsweise die Routine etwas abändern
    /// </summary>
    public void SearchStop()
    {
      // DoEvents runs first so that pending messages are handled. The flag is then polled by the
      // running search and is cleared again by the next public SearchKey.
      Application.DoEvents();
      _searchstop = true;
    }

    /// <summary>
    /// Orders names the same way CheckEquals compares them.
    /// </summary>
    private int CompareSearchNames(string x, string y)
    {
      // Case-insensitive example: Run and apps become run and apps, so apps sorts first. In
      // case-sensitive mode, ordinal order puts every uppercase ASCII letter before any lowercase
      // one, so Zeta precedes alpha.
      if (!_casesensitiv)
      {
        x = x.ToLower();
        y = y.ToLower();
      }
      return String.CompareOrdinal(x, y);
    }

    /// <summary>
    /// True only for a null subKey; the recursive listing helpers use this to stop a branch. The
    /// ref parameter is not changed.
    /// </summary>
    private bool SearchException(ref string subKey)
    {
      //immer aber nit null
      bool paramReturn = false;

      if (subKey == null)
      {
        paramReturn = true;
      }

      return paramReturn;
    }

    /// <summary>
    /// Sichert unter WIN XP Eine Registry als Ansi im .Reg Format
    /// </summary>
    /// <param name="FilePath">String: FileName.reg</param>
    public void Backup(String FilePath)
    {
      // Starts a regedit export into FilePath on a new thread and returns immediately; completion
      // and failures arrive through Start, Finish and BackupError. The path must be non-empty, end
      // in .reg (case-sensitive) and contain no double quote, because BackupThread wraps it in
      // quotes on the regedit command line. Otherwise BackupError is raised and no thread starts.
      Thread backupTh = null;

      try
      {
        _filename = FilePath;

        if (string.IsNullOrEmpty(_filename) || !_filename.EndsWith(".reg") || _filename.IndexOf('"') >= 0)
        {
          OnBackupError(new RegistryExceptionEventArgs(
                          new FileLoadException("Invalid Filenname: " + _filename, _filename)));
          return;
        }

        // A new Thread is a foreground thread by default, so the process keeps running until the
        // export thread ends.
        backupTh = new Thread(BackupThread);
        backupTh.Start();
      }
      catch (Win32Exception ex)
      {
        OnBackupError(new RegistryExceptionEventArgs(ex));
      }
      catch (Exception ex)
      {
        OnBackupError(new RegistryExceptionEventArgs(ex));
      }
    }

    /// <summary>
    /// Worker-thread body of Backup. It raises Start, locates regedit, runs it with the export
    /// switch, waits for it to finish, then raises Finish. Events raised here reach handlers
    /// through the marshaling in the On methods.
    /// </summary>
    private void BackupThread()
    {

      try
      {
        OnStart(new EventArgs<bool>(true));

        // Start failures reported by Processing are forwarded to BackupError through
        // Processing_ProcessStartException. The handler is added again on every run.
        Processing.ProcessStartException += Processing_ProcessStartException;
        // regedit is looked up in the Windows directory first, then in the system directory. If
        // neither contains it, the file name stays null.
        string fileP = oComputerInfo.GetWindowsPath() + REGEDITFILE;
        if (!File.Exists(fileP))
        {
          fileP = oComputerInfo.GetSystemPath() + REGEDITFILE;
          if (!File.Exists(fileP))
          {
            fileP = null;
          }
        }

        // /e followed by the quoted file name tells regedit to export to that file; no key path
        // follows it. UseShellExecute false runs regedit directly.
        var processStart = new ProcessStartInfo(fileP)
        {
          Arguments = string.Format(" /e \"{0}\"", _filename),
          UseShellExecute = false,
          ErrorDialog = true
        };

        Process process = Processing.ProgramStart(processStart);

        // Waits at most 120000 ms (two minutes), measured against the starting
        // Environment.TickCount value, checking HasExited on each pass.
        int tickCount = Environment.TickCount;
        int maxTime = 120000;
        while ((tickCount + maxTime) > Environment.TickCount)
        {
          if (process != null && process.HasExited)
          {
            break;
          }
        }

        // A regedit process still running after the wait is killed. Finish is raised with true
        // either way.
        if (process != null && (!process.HasExited))
        {
          process.Kill();
        }

        process = null;
        OnFinish(new EventArgs<bool>(true));
      }
      catch (Win32Exception ex)
      {
        OnBackupError(new RegistryExceptionEventArgs(ex));
      }
      catch (Exception ex)
      {
        OnBackupError(new RegistryExceptionEventArgs(ex));
      }
    }

    /// <summary>
    /// Turns a start failure reported by Processing into BackupError, carrying an
    /// InvalidOperationException with the resource message T10011.
    /// </summary>
    private void Processing_ProcessStartException(Object sender, EventArgs e)
    {
      OnBackupError(new RegistryExceptionEventArgs(new InvalidOperationException(strings.T10011)));
    }

    /// <summary>
    /// Converts text to one byte per character, so AB gives 0x41, 0x42. Convert.ToByte throws
    /// OverflowException for a character above 255; this is traced, and the array is returned as
    /// filled so far. Null text returns null.
    /// </summary>
    public static byte[] ConvertString2ByteArray(String text)
    {
      byte[] bytearray = null;
      int length = 0;

      try
      {
        if (text != null)
        {
          bytearray = new byte[text.Length];
          foreach (Char rune in text.ToCharArray())
          {
            Application.DoEvents();
            if (!rune.Equals(13))
            {
              bytearray[length] = Convert.ToByte(rune);
              length++;
            }
          }
        }
      }
      catch (ObjectDisposedException)
      { }
      catch (Exception ex)
      {
        Trace.WriteLine(null, TraceLevel.Info, ex);
      }
      return bytearray;
    }

    /// <summary>
    /// The same conversion as ConvertString2ByteArray, followed by ConvertByteArray2Hex, so AB
    /// gives "41 42 ". Null text returns null.
    /// </summary>
    public static string ConvertString2Hex(String text)
    {
      byte[] bytearray = null;
      int length = 0;
      String hexstring = null;

      try
      {
        if (text != null)
        {
          bytearray = new byte[text.Length];
          foreach (Char rune in text.ToCharArray())
          {
            Application.DoEvents();
            if (!rune.Equals(13))
            {
              bytearray[length] = Convert.ToByte(rune);
              length++;
            }
          }
          hexstring = ConvertByteArray2Hex(bytearray);
        }
      }
      catch (ObjectDisposedException)
      { }
      catch (Exception ex)
      {
        Trace.WriteLine(null, TraceLevel.Info, ex);
      }
      return hexstring;
    }

    /// <summary>
    /// Writes each byte as two uppercase hex digits followed by a space, so 0x0A, 0xFF gives "0A FF
    /// ". A null array gives an empty string.
    /// </summary>
    public static string ConvertByteArray2Hex(byte[] byteArray)
    {
      StringBuilder hexstring = null;
      try
      {
        hexstring = new StringBuilder();
        if (byteArray != null)
        {
          foreach (Byte rune in byteArray)
          {
            Application.DoEvents();
            hexstring.Append(rune.ToString("X2"));
            hexstring.Append(" ");
          }
        }
      }
      catch (ObjectDisposedException ex)
      {
        System.Diagnostics.Trace.WriteLine(ex.Message);
      }
      catch (Exception ex)
      {
        System.Diagnostics.Trace.WriteLine("ConvertByteArray2Hex:" + ex.Message);
      }
      return hexstring.ToString();
    }

    /// <summary>
    /// Hex round trip: the bytes become hex text, then ConvertHex2UniCode turns each nonzero byte
    /// into the character with that code. Zero bytes are dropped, so the UTF-16 little-endian bytes
    /// 41 00 42 00 come out as AB. A null array returns null.
    /// </summary>
    public static String ConvertByteArray2Text(byte[] byteArray)
    {
      String stringOut = null;
      try
      {
        if (byteArray != null)
        {
          stringOut = ConvertByteArray2Hex(byteArray);
          stringOut = ConvertHex2UniCode(stringOut);
        }
      }
      catch (ObjectDisposedException ex)
      {
        System.Diagnostics.Trace.WriteLine(ex.Message);
      }
      catch (Exception ex)
      {
        System.Diagnostics.Trace.WriteLine("ConvertByteArray2String:" + ex.Message);
      }
      return stringOut;
    }

    /// <summary>
    /// Parses the hex text and appends one character per nonzero byte. Null text returns an empty
    /// string.
    /// </summary>
    public static string ConvertHex2UniCode(string hexText)
    {
      StringBuilder stringOut = null;
      byte[] bytearray = null;
      try
      {
        stringOut = new StringBuilder();
        if (hexText != null)
        {
          bytearray = ConvertHex2ByteArray(hexText);
          foreach (Byte rune in bytearray)
          {
            Application.DoEvents();
            if (rune > 0)
            {
              stringOut.Append(Convert.ToChar(rune));
            }
          }
          bytearray = null;
        }
      }
      catch (ObjectDisposedException ex)
      {
        System.Diagnostics.Trace.WriteLine(ex.Message);
      }
      catch (Exception ex)
      {
        System.Diagnostics.Trace.WriteLine("ConvertHex2UniCode:" + ex.Message);
      }
      return stringOut.ToString();
    }

    /// <summary>
    /// Keeps only hex digits, so spaces and other separators are ignored, drops a trailing odd
    /// digit, and converts each pair. Example: "0A FF 1" leaves 0AFF1, which becomes 0AFF and gives
    /// 0x0A, 0xFF. A null string throws inside the try, and null is returned.
    /// </summary>
    public static byte[] ConvertHex2ByteArray(String hexString)
    {
      String hexString1 = String.Empty;
      char ch;
      byte[] bytearray = null;
      String tempString;
      int counter = 0;

      try
      {
        for (int i = 0; i < hexString.Length; i++)
        {
          Application.DoEvents();
          ch = hexString[i];
          if (IsHexDigit(ch))
          {
            hexString1 += ch.ToString();
          }
        }
        if ((hexString1.Length % 2) != 0)
        {
          hexString1 = hexString1.Substring(0, hexString1.Length - 1);
        }

        bytearray = new byte[hexString1.Length / 2];
        for (int i = 0; i < bytearray.Length; i++)
        {
          Application.DoEvents();
          tempString = new String(new[] { hexString1[counter], hexString1[counter + 1] });
          bytearray[i] = HexToByte(tempString);
          counter = counter + 2;
        }
      }
      catch (Exception ex)
      {
        System.Diagnostics.Trace.WriteLine("ConvertHex2ByteArray:" + ex.Message);
      }
      return bytearray;
    }

    /// <summary>
    /// Accepts 0-9 and A-F after uppercasing, checked as the code ranges 48 to 57 and 65 to 70. For
    /// example, f becomes F (70) and is accepted, while g becomes G (71) and is rejected.
    /// </summary>
    private static bool IsHexDigit(char c)
    {
      int charCode = 0;
      int textvon = Convert.ToInt32('A');
      int zahlvon = Convert.ToInt32('0');
      try
      {
        c = char.ToUpper(c);
        charCode = Convert.ToInt32(c);
        if ((charCode >= textvon) && (charCode < (textvon + 6)))
        {
          return true;
        }
        else if ((charCode >= zahlvon) && (charCode < (zahlvon + 10)))
        {
          return true;
        }
      }
      catch (Exception ex)
      {
        System.Diagnostics.Trace.WriteLine("IsHexDigit:" + ex.Message);
      }
      return false;
    }

    /// <summary>
    /// Parses one or two hex digits. A wrong length or invalid digits are traced and return 0, so
    /// such input cannot be told apart from 00.
    /// </summary>
    public static byte HexToByte(string hex)
    {
      byte result = 0;
      try
      {
        if ((hex.Length > 2) || (hex.Length <= 0))
        {
          throw new ArgumentException("hex must be 1 or 2 characters in length");
        }
        result = byte.Parse(hex, System.Globalization.NumberStyles.HexNumber);
      }
      catch (Exception ex)
      {
        System.Diagnostics.Trace.WriteLine("HexToByte:" + ex.Message);
      }
      return result;
    }

    /// <summary>
    /// Joins the elements with a space after each one, so a and b give "a b ". A null array gives
    /// an empty string.
    /// </summary>
    public static string ConvertStringArray2String(String[] stringArray)
    {
      StringBuilder stringOut = null;
      try
      {
        stringOut = new StringBuilder();
        if (stringArray != null)
        {
          foreach (String rune in stringArray)
          {
            Application.DoEvents();
            stringOut.Append(rune);
            stringOut.Append(" ");
          }
        }
      }
      catch (ObjectDisposedException ex)
      {
        System.Diagnostics.Trace.WriteLine(ex.Message);
      }
      catch (Exception ex)
      {
        System.Diagnostics.Trace.WriteLine("ConvertStringArray2String:" + ex.Message);
      }
      return stringOut.ToString();
    }
    #region RegFile

    /// <summary>
    /// Sets the folder and file name on the shared RegistryFile, then exports the key. The path
    /// stays set for later Export calls that do not take one. Any exception yields false.
    /// </summary>
    public bool Export(string backupPath, string backupFile, RegistryKey mainKey, String subKey)
    {
      bool diditwork = false;

      try
      {
        oRegFile.BackupPath = backupPath;
        oRegFile.FileName = backupFile;
        diditwork = oRegFile.Export(mainKey, subKey);
      }
      catch (Exception)
      {
        diditwork = false;
      }

      return diditwork;
    }

    /// <summary>
    /// Exports to the folder and file name already held by the shared RegistryFile, as left by an
    /// earlier overload that took a path.
    /// </summary>
    public bool Export(RegistryKey mainKey, String subKey)
    {
      bool diditwork = false;

      try
      {
        diditwork = oRegFile.Export(mainKey, subKey);
      }
      catch (Exception)
      {
        diditwork = false;
      }

      return diditwork;
    }

    /// <summary>
    /// Like the overload that takes a path, but exports a single value of the key.
    /// </summary>
    public bool Export(string backupPath, string backupFile, RegistryKey mainKey, String subKey, string valueName)
    {
      bool diditwork = false;

      try
      {
        oRegFile.BackupPath = backupPath;
        oRegFile.FileName = backupFile;
        diditwork = oRegFile.Export(mainKey, subKey, valueName);
      }
      catch (Exception)
      {
        diditwork = false;
      }

      return diditwork;
    }

    public bool Export(RegistryKey mainKey, String subKey, string valueName)
    {
      bool diditwork = false;

      try
      {
        diditwork = oRegFile.Export(mainKey, subKey, valueName);
      }
      catch (Exception)
      {
        diditwork = false;
      }

      return diditwork;
    }

    /// <summary>
    /// overrideFile is passed to RegistryFile.Export unchanged.
    /// </summary>
    public bool Export(string backupPath, string backupFile, RegistryKey mainKey, String subKey, string valueName,
      bool overrideFile)
    {
      bool diditwork = false;

      try
      {
        oRegFile.BackupPath = backupPath;
        oRegFile.FileName = backupFile;
        diditwork = oRegFile.Export(mainKey, subKey, valueName, overrideFile);
      }
      catch (Exception)
      {
        diditwork = false;
      }

      return diditwork;
    }

    public bool Export(RegistryKey mainKey, String subKey, string valueName, bool overrideFile)
    {
      bool diditwork = false;

      try
      {
        diditwork = oRegFile.Export(mainKey, subKey, valueName, overrideFile);
      }
      catch (Exception)
      {
        diditwork = false;
      }
      return diditwork;
    }

    public bool Export(string backupPath, string backupFile, RegKey regK)
    {
      bool diditwork = false;

      try
      {
        oRegFile.BackupPath = backupPath;
        oRegFile.FileName = backupFile;
        diditwork = oRegFile.Export(regK);
      }
      catch (Exception)
      {
        diditwork = false;
      }

      return diditwork;
    }

    public bool Export(RegKey regK)
    {
      bool diditwork = false;

      try
      {
        diditwork = oRegFile.Export(regK);
      }
      catch (Exception)
      {
        diditwork = false;
      }

      return diditwork;
    }

    public bool Export(string backupPath, string backupFile, RegKey regK, bool overrideFile)
    {
      bool diditwork = false;

      try
      {
        oRegFile.BackupPath = backupPath;
        oRegFile.FileName = backupFile;
        diditwork = oRegFile.Export(regK, overrideFile);
      }
      catch (Exception)
      {
        diditwork = false;
      }

      return diditwork;
    }

    /// <summary>
    /// This overload and the RegKeyList overloads trace the exception before returning false; the
    /// overloads above return false silently.
    /// </summary>
    public bool Export(RegKey regK, bool overrideFile)
    {
      bool diditwork = false;

      try
      {
        diditwork = oRegFile.Export(regK, overrideFile);
      }
      catch (Exception ex)
      {
        Trace.WriteLine(null, TraceLevel.Info, ex);
        diditwork = false;
      }

      return diditwork;
    }

    public bool Export(string backupPath, string backupFile, RegKeyList regKeyList)
    {
      bool diditwork = false;

      try
      {
        oRegFile.BackupPath = backupPath;
        oRegFile.FileName = backupFile;
        diditwork = oRegFile.Export(regKeyList);
      }
      catch (Exception ex)
      {
        Trace.WriteLine(null, TraceLevel.Info, ex);
        diditwork = false;
      }

      return diditwork;
    }

    /// <summary>
    /// Splits a full path into a folder and a file name: D:\backup\keys.reg gives BackupPath
    /// D:\backup and FileName keys.reg.
    /// </summary>
    public bool Export(String fileName, RegKeyList regKeyList)
    {
      bool diditwork = false;

      try
      {
          oRegFile.BackupPath = Path.GetDirectoryName(fileName);
          oRegFile.FileName = Path.GetFileName(fileName);
          diditwork = oRegFile.Export(regKeyList);
      }
      catch (Exception ex)
      {
          Trace.WriteLine(null, TraceLevel.Info, ex);
          diditwork = false;
      }

      return diditwork;
    }

    public bool Export(RegKeyList regKeyList)
    {
      bool diditwork = false;

      try
      {
        diditwork = oRegFile.Export(regKeyList);
      }
      catch (Exception ex)
      {
        Trace.WriteLine(null, TraceLevel.Info, ex);
        diditwork = false;
      }

      return diditwork;
    }

    public bool Export(string backupPath, string backupFile, RegKeyList regKeyList, bool overrideFile)
    {
      bool diditwork = false;

      try
      {
        oRegFile.BackupPath = backupPath;
        oRegFile.FileName = backupFile;
        diditwork = oRegFile.Export(regKeyList, overrideFile);
      }
      catch (Exception ex)
      {
        Trace.WriteLine(null, TraceLevel.Info, ex);
        diditwork = false;
      }

      return diditwork;
    }

    public bool Export(RegKeyList regKeyList, bool overrideFile)
    {
      bool diditwork = false;

      try
      {
        diditwork = oRegFile.Export(regKeyList, overrideFile);
      }
      catch (Exception ex)
      {
        Trace.WriteLine(null, TraceLevel.Info, ex);
        diditwork = false;
      }

      return diditwork;
    }

    #endregion

    /// <summary>
    /// Wandelt einen String in einen <see cref="RegistryKey"/> um.
    /// </summary>
    /// <param name="mainKey">Hauptschlüssel der Registry</param>
    /// <returns>RegistryKey, mit dem gearbeitet werden kann</returns>
    public static RegistryKey ConvertString2RegistryKey(string mainKey)
    {
      // Maps a root name to its predefined RegistryKey by exact, case-sensitive comparison with
      // each root's Name. HKEY_LOCAL_MACHINE gives Registry.LocalMachine, while HKLM or
      // hkey_local_machine gives null. Only the five roots listed below are recognized.
      RegistryKey paramReturn = null;

      //Welcher Schlüßel ist das?
      if (string.Equals(mainKey, Registry.ClassesRoot.Name))
      {
        paramReturn = Registry.ClassesRoot;
      }
      else if (string.Equals(mainKey, Registry.CurrentUser.Name))
      {
        paramReturn = Registry.CurrentUser;
      }
      else if (string.Equals(mainKey, Registry.LocalMachine.Name))
      {
        paramReturn = Registry.LocalMachine;
      }
      else if (string.Equals(mainKey, Registry.Users.Name))
      {
        paramReturn = Registry.Users;
      }
      else if (string.Equals(mainKey, Registry.CurrentConfig.Name))
      {
        paramReturn = Registry.CurrentConfig;
      }
      else
      {
        paramReturn = null;
      }

      return paramReturn;

    }
  }
}
