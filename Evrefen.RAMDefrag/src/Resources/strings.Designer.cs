namespace Evrefen.RAMDefrag.Resources {
    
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Evrefen.RAMDefrag.Resources.strings", typeof(strings).Assembly);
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
        ///   Looks up a localized string similar to Memory defragmentation.
        /// </summary>
        internal static string RAMDefrag {
            get {
                return ResourceManager.GetString("RAMDefrag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Frees physical memory.
        /// </summary>
        internal static string RAMDefragDescription {
            get {
                return ResourceManager.GetString("RAMDefragDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} minutes.
        /// </summary>
        internal static string IntervalMinutes {
            get {
                return ResourceManager.GetString("IntervalMinutes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} hours.
        /// </summary>
        internal static string IntervalHours {
            get {
                return ResourceManager.GetString("IntervalHours", resourceCulture);
            }
        }
    }
}
