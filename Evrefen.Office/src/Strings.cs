namespace Evrefen.Office {
    // Eine stark typisierte Ressourcen-Klasse zum Suchen von lokalisierten Zeichenfolgen usw.
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class strings {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal strings() {
        }

        /// <summary>
        ///   Gibt die zwischengespeicherte von ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Evrefen.Office.strings", typeof(strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcen-Nachschlagevorgänge, die diese stark typisierte Ressourcenklasse verwenden.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string T10000 {
            get {
                return ResourceManager.GetString("T10000", resourceCulture);
            }
        }

        internal static string T10001 {
            get {
                return ResourceManager.GetString("T10001", resourceCulture);
            }
        }

        internal static string T10002 {
            get {
                return ResourceManager.GetString("T10002", resourceCulture);
            }
        }

        internal static string T10003 {
            get {
                return ResourceManager.GetString("T10003", resourceCulture);
            }
        }

        internal static string T10004 {
            get {
                return ResourceManager.GetString("T10004", resourceCulture);
            }
        }

        internal static string T10005 {
            get {
                return ResourceManager.GetString("T10005", resourceCulture);
            }
        }

        internal static string T10006 {
            get {
                return ResourceManager.GetString("T10006", resourceCulture);
            }
        }

        internal static string T10007 {
            get {
                return ResourceManager.GetString("T10007", resourceCulture);
            }
        }

        internal static string T10008 {
            get {
                return ResourceManager.GetString("T10008", resourceCulture);
            }
        }

        internal static string T10009 {
            get {
                return ResourceManager.GetString("T10009", resourceCulture);
            }
        }

        internal static string T10010 {
            get {
                return ResourceManager.GetString("T10010", resourceCulture);
            }
        }

        internal static string T10011 {
            get {
                return ResourceManager.GetString("T10011", resourceCulture);
            }
        }

        internal static string T10012 {
            get {
                return ResourceManager.GetString("T10012", resourceCulture);
            }
        }

        internal static string T10013 {
            get {
                return ResourceManager.GetString("T10013", resourceCulture);
            }
        }

        internal static string T10014 {
            get {
                return ResourceManager.GetString("T10014", resourceCulture);
            }
        }

        internal static string T10015 {
            get {
                return ResourceManager.GetString("T10015", resourceCulture);
            }
        }

        internal static string T10016 {
            get {
                return ResourceManager.GetString("T10016", resourceCulture);
            }
        }

        internal static string T10017 {
            get {
                return ResourceManager.GetString("T10017", resourceCulture);
            }
        }

        internal static string T10018 {
            get {
                return ResourceManager.GetString("T10018", resourceCulture);
            }
        }

        internal static string T10019 {
            get {
                return ResourceManager.GetString("T10019", resourceCulture);
            }
        }

        internal static string T10020 {
            get {
                return ResourceManager.GetString("T10020", resourceCulture);
            }
        }

        internal static string T10021 {
            get {
                return ResourceManager.GetString("T10021", resourceCulture);
            }
        }

        internal static string T10022 {
            get {
                return ResourceManager.GetString("T10022", resourceCulture);
            }
        }

        internal static string T10023 {
            get {
                return ResourceManager.GetString("T10023", resourceCulture);
            }
        }

        internal static string T10024 {
            get {
                return ResourceManager.GetString("T10024", resourceCulture);
            }
        }

        internal static string T10025 {
            get {
                return ResourceManager.GetString("T10025", resourceCulture);
            }
        }

        internal static string T10026 {
            get {
                return ResourceManager.GetString("T10026", resourceCulture);
            }
        }

        internal static string T10027 {
            get {
                return ResourceManager.GetString("T10027", resourceCulture);
            }
        }

        internal static string T10028 {
            get {
                return ResourceManager.GetString("T10028", resourceCulture);
            }
        }

        internal static string T10029 {
            get {
                return ResourceManager.GetString("T10029", resourceCulture);
            }
        }

        internal static string T10030 {
            get {
                return ResourceManager.GetString("T10030", resourceCulture);
            }
        }

        internal static string T10031 {
            get {
                return ResourceManager.GetString("T10031", resourceCulture);
            }
        }

        internal static string T10032 {
            get {
                return ResourceManager.GetString("T10032", resourceCulture);
            }
        }

        internal static string T10033 {
            get {
                return ResourceManager.GetString("T10033", resourceCulture);
            }
        }

        internal static string T10034 {
            get {
                return ResourceManager.GetString("T10034", resourceCulture);
            }
        }

        internal static string T10035 {
            get {
                return ResourceManager.GetString("T10035", resourceCulture);
            }
        }

        internal static string T10036 {
            get {
                return ResourceManager.GetString("T10036", resourceCulture);
            }
        }

        internal static string T10037 {
            get {
                return ResourceManager.GetString("T10037", resourceCulture);
            }
        }

        internal static string T10038 {
            get {
                return ResourceManager.GetString("T10038", resourceCulture);
            }
        }

        internal static string T10039 {
            get {
                return ResourceManager.GetString("T10039", resourceCulture);
            }
        }

        internal static string T10040 {
            get {
                return ResourceManager.GetString("T10040", resourceCulture);
            }
        }

        internal static string T10041 {
            get {
                return ResourceManager.GetString("T10041", resourceCulture);
            }
        }

        internal static string T10042 {
            get {
                return ResourceManager.GetString("T10042", resourceCulture);
            }
        }

        internal static string T10043 {
            get {
                return ResourceManager.GetString("T10043", resourceCulture);
            }
        }

        internal static string T10044 {
            get {
                return ResourceManager.GetString("T10044", resourceCulture);
            }
        }

        internal static string T10045 {
            get {
                return ResourceManager.GetString("T10045", resourceCulture);
            }
        }

        internal static string T10046 {
            get {
                return ResourceManager.GetString("T10046", resourceCulture);
            }
        }

        internal static string T10047 {
            get {
                return ResourceManager.GetString("T10047", resourceCulture);
            }
        }

        internal static string T90000 {
            get {
                return ResourceManager.GetString("T90000", resourceCulture);
            }
        }

        internal static string T90001 {
            get {
                return ResourceManager.GetString("T90001", resourceCulture);
            }
        }

        internal static string T90002 {
            get {
                return ResourceManager.GetString("T90002", resourceCulture);
            }
        }

        internal static string T90003 {
            get {
                return ResourceManager.GetString("T90003", resourceCulture);
            }
        }

        internal static string T90004 {
            get {
                return ResourceManager.GetString("T90004", resourceCulture);
            }
        }

        internal static string T90005 {
            get {
                return ResourceManager.GetString("T90005", resourceCulture);
            }
        }

        internal static string T90006 {
            get {
                return ResourceManager.GetString("T90006", resourceCulture);
            }
        }

        internal static string T90007 {
            get {
                return ResourceManager.GetString("T90007", resourceCulture);
            }
        }

        internal static string T90008 {
            get {
                return ResourceManager.GetString("T90008", resourceCulture);
            }
        }

        internal static string T90009 {
            get {
                return ResourceManager.GetString("T90009", resourceCulture);
            }
        }

        internal static string T90010 {
            get {
                return ResourceManager.GetString("T90010", resourceCulture);
            }
        }

        internal static string T90011 {
            get {
                return ResourceManager.GetString("T90011", resourceCulture);
            }
        }

        internal static string T90012 {
            get {
                return ResourceManager.GetString("T90012", resourceCulture);
            }
        }

        internal static string T90013 {
            get {
                return ResourceManager.GetString("T90013", resourceCulture);
            }
        }

        internal static string T90014 {
            get {
                return ResourceManager.GetString("T90014", resourceCulture);
            }
        }

        internal static string T90015 {
            get {
                return ResourceManager.GetString("T90015", resourceCulture);
            }
        }

        internal static string T90016 {
            get {
                return ResourceManager.GetString("T90016", resourceCulture);
            }
        }

        internal static string T90017 {
            get {
                return ResourceManager.GetString("T90017", resourceCulture);
            }
        }

        internal static string T90018 {
            get {
                return ResourceManager.GetString("T90018", resourceCulture);
            }
        }

        internal static string T90019 {
            get {
                return ResourceManager.GetString("T90019", resourceCulture);
            }
        }

        internal static string T90020 {
            get {
                return ResourceManager.GetString("T90020", resourceCulture);
            }
        }

        internal static string T90021 {
            get {
                return ResourceManager.GetString("T90021", resourceCulture);
            }
        }
    }
}
