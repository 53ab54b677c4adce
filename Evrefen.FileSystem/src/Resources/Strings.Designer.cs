namespace Evrefen.FileSystem.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Strings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Evrefen.FileSystem.Resources.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string DeleteBrowserCache {
            get {
                return ResourceManager.GetString("DeleteBrowserCache", resourceCulture);
            }
        }
        
        internal static string DeleteBrowserCacheDescription {
            get {
                return ResourceManager.GetString("DeleteBrowserCacheDescription", resourceCulture);
            }
        }
        
        internal static string HDDDefrag {
            get {
                return ResourceManager.GetString("HDDDefrag", resourceCulture);
            }
        }
        
        internal static string HDDDefragDescription {
            get {
                return ResourceManager.GetString("HDDDefragDescription", resourceCulture);
            }
        }
        
        internal static string RecentFilesCleaner {
            get {
                return ResourceManager.GetString("RecentFilesCleaner", resourceCulture);
            }
        }
        
        internal static string RecentFilesCleanerDescription {
            get {
                return ResourceManager.GetString("RecentFilesCleanerDescription", resourceCulture);
            }
        }
        
        internal static string RecycleBinCleaner {
            get {
                return ResourceManager.GetString("RecycleBinCleaner", resourceCulture);
            }
        }
        
        internal static string RecycleBinCleanerDescription {
            get {
                return ResourceManager.GetString("RecycleBinCleanerDescription", resourceCulture);
            }
        }
        
        internal static string TempFileAutoCleaner {
            get {
                return ResourceManager.GetString("TempFileAutoCleaner", resourceCulture);
            }
        }
        
        internal static string TempFileAutoCleanerDescription {
            get {
                return ResourceManager.GetString("TempFileAutoCleanerDescription", resourceCulture);
            }
        }
    }
}
