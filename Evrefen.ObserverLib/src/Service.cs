#region using
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using S4UCommon = Evrefen.Common;
using Reg = Evrefen.Common.RegistryLib;
#endregion

namespace Evrefen.ObserverLib
{
  public static class Service
  {
    #region constants
    private const string OBSERVER_APPLICATION = "Evrefen.SCObserver.exe";				// name of the program launched when windows starts
    private const string REGISTRY_RUN_PATH = @"Software\Microsoft\Windows\CurrentVersion\Run";			// where the starup program is registered
    private const string REGISTRY_RUN_NAME = "Evrefen Registry Observer";				// the name of the registry parameterthat starts the program
    #endregion

    #region fields
    private static readonly Reg.RegistryFunctions _regFunc;
    #endregion

    static Service()
    {
      if (_regFunc == null)
        _regFunc = new Reg.RegistryFunctions();
    }

    #region public members
    /// <summary>
    /// Instals the observer in the current user registry startup group
    /// </summary>
    public static void Install()
    {
      // The value written is the full path in the current application folder, so moving the
      // application leaves the registered path stale until Install runs again.
      _regFunc.SetRegistryValue(Microsoft.Win32.Registry.CurrentUser, REGISTRY_RUN_PATH, REGISTRY_RUN_NAME, Path.Combine(Application.StartupPath, OBSERVER_APPLICATION));
    }

    /// <summary>
    /// uninstalls the observer from the current user's registry startup group 
    /// </summary>
    public static void Uninstall()
    {
      _regFunc.DelRegistryValue(Microsoft.Win32.Registry.CurrentUser, REGISTRY_RUN_PATH, REGISTRY_RUN_NAME);
    }

    /// <summary>
    /// returns true if the observer is running
    /// </summary>
    public static bool IsRunning
    {
      get
      {
        // Processes are looked up by file name without ".exe", so any process with that name
        // counts, whatever folder it started from.
        var processes = S4UCommon.Processing.GetProcesses(Path.GetFileNameWithoutExtension(OBSERVER_APPLICATION));
        return processes != null && processes.Length > 0;
      }
	}

    /// <summary>
    /// starts the observer independently of how is installed
    /// </summary>
    public static void Start()
    {
      S4UCommon.Processing.ProgramStart(Path.Combine(Application.StartupPath, OBSERVER_APPLICATION));
    }

    /// <summary>
    /// tells wether it's installed
    /// </summary>
    public static bool IsInstalled
    {
      get
      {
        // Only the presence of the value counts; a value pointing at another folder still reads as
        // installed.
        return _regFunc.GetRegistryValue(Microsoft.Win32.Registry.CurrentUser, REGISTRY_RUN_PATH, REGISTRY_RUN_NAME) != null;;
      }
    }
 
    /// <summary>
    /// closes the process in the best possible way
    /// </summary>
    public static void Close()
    {
      var processes = S4UCommon.Processing.GetProcesses(Path.GetFileNameWithoutExtension(OBSERVER_APPLICATION));
      if (processes != null)
      {
        foreach (Process p in processes)
        {
          try
          {
            // CloseMainWindow only posts a close request to a process that has a main window and
            // returns without waiting, so the observer may still be running after this method
            // returns.
            p.CloseMainWindow();
            // Close frees only this Process handle and does not end the process; failures are
            // swallowed so one copy cannot stop the others from being asked to close.
            p.Close();
          }
          catch { }
        }
      }
    }
    #endregion
  }
}
