namespace Evrefen.RAMDfrg.Resources {
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal strings() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Evrefen.RAMDfrg.Resources.strings", typeof(strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MB.
        /// </summary>
        internal static string Megabyte {
            get {
                return ResourceManager.GetString("Megabyte", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Memory status.
        /// </summary>
        internal static string MemoryStatus {
            get {
                return ResourceManager.GetString("MemoryStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to free.
        /// </summary>
        internal static string RAMfree {
            get {
                return ResourceManager.GetString("RAMfree", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to used.
        /// </summary>
        internal static string RAMused {
            get {
                return ResourceManager.GetString("RAMused", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Used page file.
        /// </summary>
        internal static string UsedPageFileSize {
            get {
                return ResourceManager.GetString("UsedPageFileSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Used physical memory.
        /// </summary>
        internal static string UsedPhysicalMemSize {
            get {
                return ResourceManager.GetString("UsedPhysicalMemSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Used virtual memory.
        /// </summary>
        internal static string UsedVirtualMemSize {
            get {
                return ResourceManager.GetString("UsedVirtualMemSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        internal static string btnCancelMemoryDefrag {
            get {
                return ResourceManager.GetString("btnCancelMemoryDefrag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start memory defrag.
        /// </summary>
        internal static string btnStartMemoryDefrag {
            get {
                return ResourceManager.GetString("btnStartMemoryDefrag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Automatic memory defrag.
        /// </summary>
        internal static string ckbAutomaticMemoryDefrag {
            get {
                return ResourceManager.GetString("ckbAutomaticMemoryDefrag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manual defrag.
        /// </summary>
        internal static string cptManuelDefrag {
            get {
                return ResourceManager.GetString("cptManuelDefrag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Memory defrag.
        /// </summary>
        internal static string cptMemoryDefrag {
            get {
                return ResourceManager.GetString("cptMemoryDefrag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Progress.
        /// </summary>
        internal static string lblOptimizeProgress {
            get {
                return ResourceManager.GetString("lblOptimizeProgress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to At time.
        /// </summary>
        internal static string rdoAtTime {
            get {
                return ResourceManager.GetString("rdoAtTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to By minimum free memory.
        /// </summary>
        internal static string rdoByMinMemory {
            get {
                return ResourceManager.GetString("rdoByMinMemory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to By interval.
        /// </summary>
        internal static string rdoByTimer {
            get {
                return ResourceManager.GetString("rdoByTimer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Memory status.
        /// </summary>
        internal static string rlblMemoryStatus {
            get {
                return ResourceManager.GetString("rlblMemoryStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} MB memory freed ({1}%)..
        /// </summary>
        internal static string RAMDefragSuccessMessage {
            get {
                return ResourceManager.GetString("RAMDefragSuccessMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OK.
        /// </summary>
        internal static string OK {
            get {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }
    }
}
