using System;
using System.Drawing;
using Evrefen.Common.PluginBase;

namespace Evrefen.Registry
{
    /// <summary>
    /// The scan as a cleaning task of Evrefen.Common.PluginBase (OneClick lists and runs it like
    /// its other cleaning plugins; StartCleaning/StopCleaning are in RegScan.Plugin.cs).
    /// </summary>
    public partial class RegScan : ICleaning
    {
        public string Name
        {
            get { return "Registry scan"; }
        }

        public string Description
        {
            get { return "Finds and removes faulty registry entries"; }
        }

        public Version Version
        {
            get { return GetType().Assembly.GetName().Version; }
        }

        public Image Icon
        {
            get { return null; }
        }

        public bool IsDisposed
        {
            get { return _isDisposed; }
        }

        public bool IsStoppable
        {
            get { return true; }
        }

        public object AdditionalInfo { get; set; }

        public byte SortIndex
        {
            get { return 0; }
        }

        public PluginCategory PluginCategory
        {
            get { return PluginCategory.Registry; }
        }
    }
}
