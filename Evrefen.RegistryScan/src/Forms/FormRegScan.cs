using System.Windows.Forms;

namespace Evrefen.RegistryScan.Forms
{
    /// <summary>
    /// The registry scan plug-in's window, which owns its pages (ScanSummery disposes it with itself).
    /// The plug-in that would create it (Plugin.cs) is not built: no program hosts it.
    /// </summary>
    internal class FormRegScan : Form
    {
    }
}
