using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Globalization;

namespace Evrefen.Common.PluginBase {

    public class AvailablePlugin<TIPluginInterface> {
        public TIPluginInterface Instance { get; set; }
        public String AssemblyPath { get; set; }
    }

    /// <summary>
    /// plugin handling
    /// </summary>
    /// <typeparam name="TIPluginInterface"></typeparam>
    public class PluginServices<TIPluginInterface> {
        List<AvailablePlugin<TIPluginInterface>> _plugInList;
        CultureInfo _currentCultureInfo;

        public PluginServices(CultureInfo cultureInfo) {
            _currentCultureInfo = cultureInfo;
        }

        /// <summary>
        /// finds plugins
        /// </summary>
        /// <remarks>
        /// plugin must be cleared manually over "PluginServices.ClosePlugins()" method
        /// </remarks>
        public List<AvailablePlugin<TIPluginInterface>> FindPlugins() {
            return FindPlugins(false);
        }
        
        /// <summary>
        /// Find plugins
        /// </summary>
        /// <param name="reload">reload?</param>
        /// <returns>list of plugins</returns>
        /// <remarks>
        /// plugin must be cleared manually over "PluginServices.ClosePlugins()" method
        /// </remarks>
        public List<AvailablePlugin<TIPluginInterface>> FindPlugins(Boolean reload) {
            // Searches the application's base directory, not the current working directory.
            return FindPlugins(AppDomain.CurrentDomain.BaseDirectory, reload);
        }

        /// <summary>
        /// Find plugins
        /// </summary>
        /// <param name="path">where are plugins located</param>
        /// <returns></returns>
        public List<AvailablePlugin<TIPluginInterface>> FindPlugins(String path) {
            return FindPlugins(path, false);
        }

        /// <summary>
        /// Find plugins
        /// </summary>
        /// <param name="path">where are plugins located</param>
        /// <param name="reload">reload?</param>
        /// <returns></returns>
        public List<AvailablePlugin<TIPluginInterface>> FindPlugins(String path, Boolean reload) {
            //already in memory?
            if (_plugInList == null) {
                _plugInList = new List<AvailablePlugin<TIPluginInterface>>();
            } else if (reload) {
                // Clearing on reload drops the old instances without disposing them, so call
                // ClosePlugins first if they hold resources.
                _plugInList.Clear();
            } else {
                // Without reload the cached list is returned even if a different path is passed;
                // the path is only searched on the first call or on reload.
                return _plugInList;
            }

            //invalid path
            if (string.IsNullOrEmpty(path)) {
                return _plugInList;
            }

            //search dll
            FileInfo file;
            foreach (String fileName in Directory.GetFiles(path)) {
                file = new FileInfo(fileName);

                // Only the extension is checked, so any file ending in .dll, in any letter case,
                // is loaded.
                if (file.Extension.Equals(".dll", StringComparison.InvariantCultureIgnoreCase)) {
                    try {
                        AddPlugin(fileName);
                    } catch (Exception) {
                        // not a loadable plugin assembly; continue with the next file
                    }
                }
            }

            return _plugInList;
        }

        /// <summary>
        /// should be called before exiting
        /// </summary>
        public void ClosePlugins() {
            //return
            if (_plugInList == null) {
                return;
            }
            //let's dispose it
            IDisposable disposePlugIn;
            foreach (AvailablePlugin<TIPluginInterface> availablePlugIn in _plugInList) {
                if (availablePlugIn != null && availablePlugIn.Instance != null) {
                    disposePlugIn = availablePlugIn.Instance as IDisposable;
                    if (disposePlugIn != null) {
                        // Every IPlugin is IDisposable, so this only skips instances when the type
                        // argument is not a plugin interface.
                        disposePlugIn.Dispose();
                    }
                }
            }
            // After clearing, the next FindPlugins call returns an empty list unless reload is
            // true, because the list is not null.
            _plugInList.Clear();
        }

        #region internal methods
        void AddPlugin(String fileName) {
            //exists?
            if (string.IsNullOrEmpty(fileName )) {
                return;
            }

            //load dll
            Assembly assembly = Assembly.LoadFrom(fileName);
            if (assembly == null) {
                return;
            }

            //supported plugin interface
            Type pluginType;
            AvailablePlugin<TIPluginInterface> plugIn;
            // GetTypes throws when a type cannot be loaded, for example when a referenced library
            // is missing.
            foreach (Type type in assembly.GetTypes()) {
                if (type.IsPublic) {
                    if (!type.IsAbstract) {
                        // The interface is matched by full name only, so a plugin built against
                        // another copy of the same contract is still found, but the cast below can
                        // then fail.
                        pluginType = type.GetInterface(typeof(TIPluginInterface).FullName, false);

                        if (pluginType != null) {
                            plugIn = new AvailablePlugin<TIPluginInterface>();
                            plugIn.AssemblyPath = fileName;
                            // Each plugin type must have a public constructor taking a single
                            // CultureInfo, or CreateInstance throws and the remaining types in the
                            // assembly are not loaded.
                            plugIn.Instance = (TIPluginInterface)Activator.CreateInstance(assembly.GetType(type.ToString()),
                                new Object[] { _currentCultureInfo});
                            
                            if (_plugInList != null) {
                                _plugInList.Add(plugIn);
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
