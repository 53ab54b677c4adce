using System;
using System.Drawing;

namespace Evrefen.Common.PluginBase {
    /// <summary>
    /// base interface for plugin
    /// </summary>
    public interface IPlugin : IDisposable {
        /// <summary>
        /// Name of plugin - for view
        /// </summary>
        String Name { get; }

        /// <summary>
        /// Description of plugin - for view
        /// </summary>
        String Description { get; }

        /// <summary>
        /// Version of plugin
        /// </summary>
        Version Version { get; }

        /// <summary>
        /// Icon - representation of plugin
        /// </summary>
        Image Icon { get; }

        /// <summary>
        /// is plugin disposed?
        /// </summary>
        bool IsDisposed { get; }

        /// <summary>
        /// YES, the clearing process can be stopped
        /// </summary>
        bool IsStoppable { get; }

        /// <summary>
        /// Additional info
        /// </summary>
        Object AdditionalInfo { get; set; }

        /// <summary>
        /// Sort in TreeView
        /// </summary>
        Byte SortIndex { get; }

        /// <summary>
        /// Category in TreeView
        /// </summary>
        PluginCategory PluginCategory { get; }
    }

    /// <summary>
    /// plugin categories
    /// </summary>
    public enum PluginCategory : byte {
        /// <summary>
        /// Hard disk plugins
        /// </summary>
        HardDisk,

        /// <summary>
        ///system registry plugins
        /// </summary>
        Registry,

        /// <summary>
        /// Hard disk defragmentation
        /// </summary>
        HardDiskDefrag,

        /// <summary>
        /// Memory plugins
        /// </summary>
        Memory,

        /// <summary>
        /// Shortcuts and recent plugins
        /// </summary>
        ShortcutsRecent
    }
}
