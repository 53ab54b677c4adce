using System;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.Common.RegistryLib;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.Office.Helper {
    /// <summary>
    /// Helper-Class für die Office-Reparatur (Ausführung vom Installer)
    /// </summary>
    public class RepairWithInstaller {
        /// <summary>
        /// Wird ausgelöst, wenn eine weitere Instanz des Installers startet.
        /// </summary>
        public static event EventHandler OtherInstallationIsRunning;

        /// <summary>
        /// Methode die das Ereignis "OtherInstallationIsRunning" auslöst.
        /// </summary>
        private static void OnOtherInstallationIsRunning(Process process, EventArgs e) {
            // Copying the handler to a local is not done here, so a subscriber removed between the
            // null check and the call can make this throw; the sender passed is the running
            // installer process, not this class.
            if(!ReferenceEquals(OtherInstallationIsRunning, null)) {
                OtherInstallationIsRunning(process, e);
            }
        }

        /// <summary>
        /// Startet die Office-Installer-Funktion.
        /// </summary>
        /// <param name="component">Welche Office-Komponente wird gestartet.</param>
        /// <param name="delUserSettings">Gibt an, ob die Benutzereinstellungen gelöscht werden.</param>
        /// <returns>Für false muss bei evtl Folgeaufträge abgerochen werden.</returns>
        public static bool Start(IOfficeComponent component, bool delUserSettings) {
            // A null component yields false, which callers read as "abort follow-up jobs", the
            // same as a failed repair.
            if(ReferenceEquals(component, null)) {
                return false;
            }
            try {
                // Pumps pending window messages so the form can repaint before the blocking
                // installer run below.
                System.Windows.Forms.Application.DoEvents();
                string[] parameters = new string[2];
                // An MSI product key takes precedence over an installer file path; the file path
                // is used only when no key is set.
                if(!string.IsNullOrEmpty(component.VersionReader.InstallKey)) {
                    if(delUserSettings) {
                        // Both switch strings share the "/fedcum" repair letters; the only
                        // difference is the trailing "s", and only the branch without it is
                        // commented as deleting settings.
                        parameters[0] = "/fedcum"; // Einstellungen löschen!
                    }
                    else {
                        parameters[0] = "/fedcums"; //Einstellungen behalten
                    }
                    parameters[1] = component.VersionReader.InstallKey;
                    return ExecuteInstaller(System.IO.Path.Combine(Environment.SystemDirectory, "MsiExec.exe"), parameters);
                }
                else if(!string.IsNullOrEmpty(component.VersionReader.InstallerFilePath)) {
                    parameters[0] = "scenario=Repair";
                    parameters[1] = "DisplayLevel=True";
                    return ExecuteInstaller(component.VersionReader.InstallerFilePath, parameters);
                }
                else {
                    // Neither key nor installer path is available; the exception is caught below
                    // and logged, so callers only see false.
                    throw new OfficeNotFoundException(component.VersionReader.Product, string.Format(CultureInfo.CurrentCulture, strings.T90004, component.VersionReader.FullAppName));
                }
            }
            catch(Exception exc) {
                // Every failure, including the exception thrown just above, ends here and becomes
                // false.
                Trace.WriteLine(null, TraceLevel.Error, exc);
            }
            return false;
        }

        /// <summary>
        /// Führt den Office-Installer aus.
        /// </summary>
        /// <param name="executable">Name der Exe</param>
        /// <param name="parameters">Parameter die übergeben werden.</param>
        /// <returns>Zeigt, ob ausgeführt wurde.</returns>
        private static bool ExecuteInstaller(string executable, params string[] parameters) {
            bool waited = false;
            // The process count must exceed one to count as "already running", so a single
            // existing MsiExec instance does not block the start.
            Process[] p = Processing.GetProcesses(executable);
            if(!ReferenceEquals(p, null) && p.Length > 1) {
                Trace.WriteLine(null, TraceLevel.Info, string.Format(CultureInfo.CurrentCulture, "{0} ist bereits gestartet", executable));
                // Only the first matching process is reported, even when several are running.
                OnOtherInstallationIsRunning(p[0], EventArgs.Empty);
                return false;
            }
            Trace.WriteLine(null, TraceLevel.Info, string.Format(CultureInfo.CurrentCulture, "Starte {0} -> {1}", executable, string.Join(" ", parameters ?? new string[0])));
            // Blocks the calling thread until the installer exits; true means it was started and
            // awaited, not that the repair succeeded.
            Process process = Processing.ProgramStart(executable, parameters as object[]);
            if(!ReferenceEquals(process, null) && !process.HasExited) {
                process.WaitForExit();
                waited = true;
            }
            return waited;
        }
    }
}
