namespace Evrefen.Common.WMI {
    using System;
    using System.ComponentModel;
    using System.Management;
    using System.Collections;
    
    /// <summary>
    /// Wraps one Win32_DefragAnalysis object from root\CIMV2. It holds either a late-bound
    /// ManagementObject, which can be saved, deleted and re-pathed, or an embedded
    /// ManagementBaseObject, which is only read and written in memory. Every property goes through
    /// _managementbaseObject, which always points at whichever of the two is held.
    /// </summary>
    public class DefragAnalysis {
        private ManagementSystemProperties _privateSystemProperties;
        
        /// <summary>
        /// Null for embedded objects. Put, Delete, Scope and Path all go through this field.
        /// </summary>
        private ManagementObject _privateLateBoundObject;
        
        /// <summary>
        /// Initialize sets this to true, so a freshly constructed wrapper commits on every property
        /// set unless it is embedded.
        /// </summary>
        private bool _autoCommitProp;
        
        private ManagementBaseObject _embeddedObj;
        
        /// <summary>
        /// Points to either _privateLateBoundObject or _embeddedObj, and all property reads and
        /// writes use it. It is null only until a constructor finishes.
        /// </summary>
        private ManagementBaseObject _managementbaseObject;
        
        /// <summary>
        /// When true, Scope and Path return null, their setters do nothing, and neither Put nor
        /// CommitObject reaches WMI.
        /// </summary>
        private bool _isEmbedded;
        
        private static string _createdWmiNamespace = "ROOT\\CIMV2";
        
        private static string _createdClassName = "Win32_DefragAnalysis";
        
        /// <summary>
        /// This is shared by every instance and thread in the process. While it is null, each
        /// static call builds its own default scope on root\CIMV2.
        /// </summary>
        private static ManagementScope _statMgmtScope = null;
        
        // Dieser Konstruktor repräsentiert ein Standardinstanzobjekt.
        public DefragAnalysis() {
            this.InitializeObject(null, null, null);
        }
        
        // Dieser Konstruktor steht stellvertretend für den angegebenen Verwaltungspfad, um Abfrageoptionen zu erhalten.
        // HINWEIS: Dieser Konstruktor ruft jede Eigenschaft nur auf, wenn die Eigenschaft aufgerufen wird.
        public DefragAnalysis(ManagementPath path, ObjectGetOptions getOptions) {
            this.InitializeObject(null, path, getOptions);
        }
        
        // Dieser Konstruktor steht stellvertretend für den angegebenen Bereich und den Verwaltungspfad.
        public DefragAnalysis(ManagementScope mgmtScope, ManagementPath path) {
            this.InitializeObject(mgmtScope, path, null);
        }
        
        // Dieser Konstruktor steht stellvertretend für den angegebenen Verwaltungspfad.
        public DefragAnalysis(ManagementPath path) {
            this.InitializeObject(null, path, null);
        }
        
        // Konstruktor, der den angegebenen Bereich, den Pfad und die Optionen akzeptiert.
        public DefragAnalysis(ManagementScope mgmtScope, ManagementPath path, ObjectGetOptions getOptions) {
            this.InitializeObject(mgmtScope, path, getOptions);
        }
        
        // Konstruktor zum Umsetzen eines <see cref="ManagementObject"/>in das angegebene Objekt.
        public DefragAnalysis(ManagementObject theObject) {
            // Defaults are set before the class check so that AutoCommit is on and the embedded
            // flag is off even when the check fails and throws.
            Initialize();
            // Accepts the object when its __CLASS matches or when the expected class appears in
            // its __DERIVATION list, so subclass instances also pass.
            if ((CheckIfProperClass(theObject) == true)) {
                _privateLateBoundObject = theObject;
                _privateSystemProperties = new ManagementSystemProperties(_privateLateBoundObject);
                // The same object serves as both the late-bound and the base object, so property
                // writes and Put act on one instance.
                _managementbaseObject = _privateLateBoundObject;
            } else {
                throw new System.ArgumentException("Der Klassenname stimmt nicht überein.");
            }
        }
        
        // Konstruktor zum Umsetzen von <see cref="ManagementBaseObject"/> in das angegebene WMI-Objekt.
        public DefragAnalysis(ManagementBaseObject theObject) {
            Initialize();
            if ((CheckIfProperClass(theObject) == true)) {
                // No ManagementObject is kept, so nothing written through this wrapper is ever
                // sent to WMI by Put.
                _embeddedObj = theObject;
                _privateSystemProperties = new ManagementSystemProperties(theObject);
                _managementbaseObject = _embeddedObj;
                _isEmbedded = true;
            } else {
                throw new System.ArgumentException("Der Klassenname stimmt nicht überein.");
            }
        }
        
        /// <summary>
        /// Ruft den Namespace ab, in dem sich diese Klasse befindet.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string OriginatingNamespace {
            get {
                return "ROOT\\CIMV2";
            }
        }
        
        /// <summary>
        /// Ruft den Namen der Verwaltungsklasse ab, das dieses aus WMI-Verwaltungsobjekt darstellt.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ManagementClassName {
            get {
                // Starts from the fixed class name and is replaced by the object's own __CLASS
                // when one is present. During the constructors _managementbaseObject is still
                // null, so their class checks compare against "Win32_DefragAnalysis". The Path
                // setter runs later, so it compares against the current object's actual class,
                // which may be a subclass.
                string strRet = _createdClassName;
                if ((_managementbaseObject != null)) {
                    if ((_managementbaseObject.ClassPath != null)) {
                        strRet = ((string)(_managementbaseObject["__CLASS"]));
                        // An empty or missing __CLASS, as on an object without a class path, keeps
                        // the fixed name instead of yielding an empty string.
                        if (((strRet == null) 
                                    || (strRet == string.Empty))) {
                            strRet = _createdClassName;
                        }
                    }
                }
                return strRet;
            }
        }
        
        /// <summary>
        /// Ruft Systemeigenschaften des WMI-Objekts ab.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ManagementSystemProperties SystemProperties {
            get {
                return _privateSystemProperties;
            }
        }
        
        /// <summary>
        /// Ruft die einfach gebundenen Eigenschaften ab, die über ein <see cref="ManagementBaseObject"/> verfügbar gemacht werden.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ManagementBaseObject LateBoundObject {
            get {
                return _managementbaseObject;
            }
        }
        
        /// <summary>
        /// Ruft den Namespace ab, in dem das WMI-Objekt ausgeliehen wird, oder legt ihn fest.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ManagementScope Scope {
            get {
                if ((_isEmbedded == false)) {
                    // Embedded objects have no scope of their own, so null is returned for them.
                    // Setting Scope on an embedded object is silently ignored.
                    return _privateLateBoundObject.Scope;
                } else {
                    return null;
                }
            }
            set {
                if ((_isEmbedded == false)) {
                    _privateLateBoundObject.Scope = value;
                }
            }
        }
        
        /// <summary>
        /// Ruft den Wert ab, der bestimmt, ob das WMI-Objekt automatisch nach jeder Eigenschaftsänderung
        /// festgeschrieben wird, oder legt ihn fest.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AutoCommit {
            get {
                return _autoCommitProp;
            }
            set {
                _autoCommitProp = value;
            }
        }
        
        /// <summary>
        /// Ruft den Gültigkeitspfad ab, unter dem das WMI-Objekt ausgeliehen wird, oder legt ihn fest.
        /// </summary>
        [Browsable(true)]
        public ManagementPath Path {
            get {
                if ((_isEmbedded == false)) {
                    return _privateLateBoundObject.Path;
                } else {
                    return null;
                }
            }
            set {
                if ((_isEmbedded == false)) {
                    // A mismatched class throws before the path is assigned, so the wrapper keeps
                    // its previous path. Setting Path on an embedded object is silently ignored.
                    if ((CheckIfProperClass(null, value, null) != true)) {
                        throw new System.ArgumentException("Der Klassenname stimmt nicht überein.");
                    }
                    _privateLateBoundObject.Path = value;
                }
            }
        }
        
        /// <summary>
        /// Ruft den Bereich des Verwaltungsobjektes (WMI) ab, der durch statische Eigenschaften für die
        /// objektausleihende Instanz von <see cref="DefragAnalysis"/> verwendet wird, oder legt ihn
        /// fest.  Verwenden Sie <see cref="ManagementPath.DefaultPath"/>  um festzulegen, dass Bereich
        /// oder um diese Eigenschaft in einen null-Wert zu setzen, um die Objektstandardwerte im aktuellen
        /// Prozess zu verwenden.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public static ManagementScope StaticScope {
            get {
                // Set this to null to fall back to a default root\CIMV2 scope on every static
                // call. It is not consulted by instances created through the path constructors.
                return _statMgmtScope;
            }
            set {
                _statMgmtScope = value;
            }
        }
        
        /// <summary>
        /// Die durchschnittliche Größe der Dateien auf dem Volume.
        /// </summary>
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Die durchschnittliche Größe der Dateien auf dem Volume.")]
        [TypeConverter(typeof(WMIValueTypeConverter))]
        public System.Nullable<ulong> AverageFileSize {
            get {
                // The same pattern holds for every WMI property below: the getter returns null
                // when WMI holds no value, and the setter writes the value and commits at once
                // when AutoCommit is on.
                return GetManagementObject<System.Nullable<ulong>>("AverageFileSize");
            }
            set {
                SetManagementObject<System.Nullable<ulong>>("AverageFileSize", value);
            }
        }
        
        /// <summary>
        /// Die durchschnittliche Fragmentanzahl pro Datei auf dem Volume.
        /// </summary>
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Die durchschnittliche Fragmentanzahl pro Datei auf dem Volume.")]
        [TypeConverter(typeof(WMIValueTypeConverter))]
        public System.Nullable<double> AverageFragmentsPerFile {
            get {
                return GetManagementObject<System.Nullable<double>>("AverageFragmentsPerFile");
            }
            set {
                SetManagementObject<System.Nullable<double>>("AverageFragmentsPerFile", value);
            }
        }
        
        /// <summary>
        /// Die durchschnittliche Anzahl an Speichererweiterungen auf dem Volumen.
        /// </summary>
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Die durchschnittliche Anzahl an Speichererweiterungen auf dem Volumen.")]
        [TypeConverter(typeof(WMIValueTypeConverter))]
        public System.Nullable<ulong> AverageFreeSpacePerExtent {
            get {
                return GetManagementObject<System.Nullable<ulong>>("AverageFreeSpacePerExtent");
            }
            set {
                SetManagementObject<System.Nullable<ulong>>("AverageFreeSpacePerExtent", value);
            }
        }
        
        /// <summary>
        /// Die Größe der Dateisystemreservierung.
        /// </summary>
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Die Größe der Dateisystemreservierung.")]
        [TypeConverter(typeof(WMIValueTypeConverter))]
        public System.Nullable<ulong> ClusterSize {
            get {
                return GetManagementObject<System.Nullable<ulong>>("ClusterSize");
            }
            set {
                SetManagementObject<System.Nullable<ulong>>("ClusterSize", value);
            }
        }
        
        /// <summary>
        /// Die Gesamtanzahl der zusätzlichen Ordnerfragmente auf dem Volume.
        /// </summary>
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Die Gesamtanzahl der zusätzlichen Ordnerfragmente auf dem Volume.")]
        [TypeConverter(typeof(WMIValueTypeConverter))]
        public System.Nullable<ulong> ExcessFolderFragments {
            get {
                return GetManagementObject<System.Nullable<ulong>>("ExcessFolderFragments");
            }
            set {
                SetManagementObject<System.Nullable<ulong>>("ExcessFolderFragments", value);
            }
        }
        
        /// <summary>
        /// Fragementierte Dateien auf dem Volume in Prozent
        /// </summary>
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Fragementierte Dateien auf dem Volume in Prozent")]
        [TypeConverter(typeof(WMIValueTypeConverter))]
        public System.Nullable<uint> FilePercentFragmentation {
            get {
                return GetManagementObject<System.Nullable<uint>>("FilePercentFragmentation");
            }
            set {
                SetManagementObject<System.Nullable<uint>>("FilePercentFragmentation", value);
            }
        }
        
        /// <summary>
        /// Die Gesamtanzahl der fragmentierten Ordner auf dem Volume.
        /// </summary>
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Die Gesamtanzahl der fragmentierten Ordner auf dem Volume.")]
        [TypeConverter(typeof(WMIValueTypeConverter))]
        public System.Nullable<ulong> FragmentedFolders {
            get {
                return GetManagementObject<System.Nullable<ulong>>("FragmentedFolders");
            }
            set {
                SetManagementObject<System.Nullable<ulong>>("FragmentedFolders", value);
            }
        }
        
        /// <summary>
        /// Der zurzeit auf dem Volume verfügbare Speicherplatz.
        /// </summary>
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Der zurzeit auf dem Volume verfügbare Speicherplatz.")]
        [TypeConverter(typeof(WMIValueTypeConverter))]
        public System.Nullable<ulong> FreeSpace {
            get {
                return GetManagementObject<System.Nullable<ulong>>("FreeSpace");
            }
            set {
                SetManagementObject<System.Nullable<ulong>>("FreeSpace", value);
            }
        }
        
        /// <summary>
        /// Der auf dem Volume verfügbare Speicherplatz in Prozent.
        /// </summary>
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Der auf dem Volume verfügbare Speicherplatz in Prozent.")]
        [TypeConverter(typeof(WMIValueTypeConverter))]
        public System.Nullable<uint> FreeSpacePercent {
            get {
                return GetManagementObject<System.Nullable<uint>>("FreeSpacePercent");
            }
            set {
                SetManagementObject<System.Nullable<uint>>("FreeSpacePercent", value);
            }
        }
        
        /// <summary>
        /// Fragementierter freier Speicherplatz auf dem Volume in Prozent. Diese Eigenschaft wurde verworfen,
        /// da der errechnete Wert nicht zuverlässig ist. Benutzen Sie <see cref="AverageFreeSpacePerExtent"/>,
        /// <see cref="LargestFreeSpaceExtent"/> und <see cref="TotalFreeSpaceExtents"/> um die Fragmentierung
        /// des freien Speicherplatz auf dem Volume einzuschätzen.
        /// </summary>
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Fragementierter freier Speicherplatz auf dem Volume in Prozent. Diese Eigenschaft wurde " +
            "verworfen, da der errechnete Wert nicht zuverlässig ist. Benutzen Sie " +
            "string.EmptyAverageFreeSpacePerExtentstring.Empty, string.EmptyLargestFreeSpaceExtentstring.Empty" +
            " und string.EmptyTotalFreeSpaceExtentsstring.Empty um die Fragmentierung des freien Speicher" +
            "platz auf dem Volume einzuschätzen.")]
        [TypeConverter(typeof(WMIValueTypeConverter))]
        public System.Nullable<uint> FreeSpacePercentFragmentation {
            get {
                return GetManagementObject<System.Nullable<uint>>("FreeSpacePercentFragmentation");
            }
            set {
                SetManagementObject<System.Nullable<uint>>("FreeSpacePercentFragmentation", value);
            }
        }
        
        /// <summary>
        /// Die Anzahl der größten Speichererweiterung auf dem Volumen.
        /// </summary>
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Die Anzahl der größten Speichererweiterung auf dem Volumen.")]
        [TypeConverter(typeof(WMIValueTypeConverter))]
        public System.Nullable<ulong> LargestFreeSpaceExtent {
            get {
                return GetManagementObject<System.Nullable<ulong>>("LargestFreeSpaceExtent");
            }
            set {
                SetManagementObject<System.Nullable<ulong>>("LargestFreeSpaceExtent", value);
            }
        }
        
        /// <summary>
        /// Der Prozentanteil der Masterdateitabelle, die verwendet wird.
        /// </summary>
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Der Prozentanteil der Masterdateitabelle, die verwendet wird.")]
        [TypeConverter(typeof(WMIValueTypeConverter))]
        public System.Nullable<uint> MFTPercentInUse {
            get {
                return GetManagementObject<System.Nullable<uint>>("MFTPercentInUse");
            }
            set {
                SetManagementObject<System.Nullable<uint>>("MFTPercentInUse", value);
            }
        }
        
        /// <summary>
        /// Die Eintragsanzahl in der Masterdateitabelle.
        /// </summary>
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Die Eintragsanzahl in der Masterdateitabelle.")]
        [TypeConverter(typeof(WMIValueTypeConverter))]
        public System.Nullable<ulong> MFTRecordCount {
            get {
                return GetManagementObject<System.Nullable<ulong>>("MFTRecordCount");
            }
            set {
                SetManagementObject<System.Nullable<ulong>>("MFTRecordCount", value);
            }
        }
        
        /// <summary>
        /// Die Größe der Auslagerungsdatei auf dem Volume. Diese Eigenschaft ist NULL, falls keine
        /// Auslagerungsdatei auf dem Volume vorhanden ist. Diese Eigenschaft wurde verworfen, da Fragmentierung
        /// der Auslagerungsdatei nicht mehr verfügbar ist. Der Wert, der für diese Eigenschaft zurückgegeben
        /// wird ist immer Null.
        /// </summary>
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Die Größe der Auslagerungsdatei auf dem Volume. Diese Eigenschaft ist NULL, falls kein" +
            "e Auslagerungsdatei auf dem Volume vorhanden ist. Diese Eigenschaft wurde verworfen, da Fragmen" +
            "tierung der Auslagerungsdatei nicht mehr verfügbar ist. Der Wert, der für diese Eigenschaft zur" +
            "ückgegeben wird ist immer Null.")]
        [TypeConverter(typeof(WMIValueTypeConverter))]
        public System.Nullable<ulong> PageFileSize {
            get {
                return GetManagementObject<System.Nullable<ulong>>("PageFileSize");
            }
            set {
                SetManagementObject<System.Nullable<ulong>>("PageFileSize", value);
            }
        }
        
        /// <summary>
        /// Die Gesamtanzahl der zusätzlichen Dateifragmente auf dem Volume.
        /// </summary>
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Die Gesamtanzahl der zusätzlichen Dateifragmente auf dem Volume.")]
        [TypeConverter(typeof(WMIValueTypeConverter))]
        public System.Nullable<ulong> TotalExcessFragments {
            get {
                return GetManagementObject<System.Nullable<ulong>>("TotalExcessFragments");
            }
            set {
                SetManagementObject<System.Nullable<ulong>>("TotalExcessFragments", value);
            }
        }
        
        /// <summary>
        /// Dateien insgesamt auf dem Volume.
        /// </summary>
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Dateien insgesamt auf dem Volume.")]
        [TypeConverter(typeof(WMIValueTypeConverter))]
        public System.Nullable<ulong> TotalFiles {
            get {
                return GetManagementObject<System.Nullable<ulong>>("TotalFiles");
            }
            set {
                SetManagementObject<System.Nullable<ulong>>("TotalFiles", value);
            }
        }
        
        /// <summary>
        /// Die Gesamtzahl der Ordner auf dem Volume.
        /// </summary>
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Die Gesamtzahl der Ordner auf dem Volume.")]
        [TypeConverter(typeof(WMIValueTypeConverter))]
        public System.Nullable<ulong> TotalFolders {
            get {
                return GetManagementObject<System.Nullable<ulong>>("TotalFolders");
            }
            set {
                SetManagementObject<System.Nullable<ulong>>("TotalFolders", value);
            }
        }
        
        /// <summary>
        /// Die Gesamtanzahl der fragmentierten Dateien auf dem Volume.
        /// </summary>
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Die Gesamtanzahl der fragmentierten Dateien auf dem Volume.")]
        [TypeConverter(typeof(WMIValueTypeConverter))]
        public System.Nullable<ulong> TotalFragmentedFiles {
            get {
                return GetManagementObject<System.Nullable<ulong>>("TotalFragmentedFiles");
            }
            set {
                SetManagementObject<System.Nullable<ulong>>("TotalFragmentedFiles", value);
            }
        }
        
        /// <summary>
        /// Die Anzahl an freien Speichererweiterungen auf dem Volumen.
        /// </summary>
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Die Anzahl an freien Speichererweiterungen auf dem Volumen.")]
        [TypeConverter(typeof(WMIValueTypeConverter))]
        public System.Nullable<ulong> TotalFreeSpaceExtents {
            get {
                return GetManagementObject<System.Nullable<ulong>>("TotalFreeSpaceExtents");
            }
            set {
                SetManagementObject<System.Nullable<ulong>>("TotalFreeSpaceExtents", value);
            }
        }
        
        /// <summary>
        /// Die Anzahl der Masterdateitabellenfragmente auf dem Volume.
        /// </summary>
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Die Anzahl der Masterdateitabellenfragmente auf dem Volume.")]
        [TypeConverter(typeof(WMIValueTypeConverter))]
        public System.Nullable<ulong> TotalMFTFragments {
            get {
                return GetManagementObject<System.Nullable<ulong>>("TotalMFTFragments");
            }
            set {
                SetManagementObject<System.Nullable<ulong>>("TotalMFTFragments", value);
            }
        }
        
        /// <summary>
        /// Die Größe der Masterdateitabelle auf dem Volume.
        /// </summary>
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Die Größe der Masterdateitabelle auf dem Volume.")]
        [TypeConverter(typeof(WMIValueTypeConverter))]
        public System.Nullable<ulong> TotalMFTSize {
            get {
                return GetManagementObject<System.Nullable<ulong>>("TotalMFTSize");
            }
            set {
                SetManagementObject<System.Nullable<ulong>>("TotalMFTSize", value);
            }
        }
        
        /// <summary>
        /// Die Fragementgesamtanzahl der Auslagerungsdatei. Diese Eigenschaft ist NULL, falls keine Auslagerungsdatei
        /// auf dem Volume vorhanden ist. Diese Eigenschaft wurde verworfen, da Fragmentierung der Auslagerungsd
        /// atei nicht mehr verfügbar ist. Der Wert, der für diese Eigenschaft zurückgegeben wird ist immer Null.
        /// </summary>
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Die Fragementgesamtanzahl der Auslagerungsdatei. Diese Eigenschaft ist NULL, falls keine " +
            "Auslagerungsdatei auf dem Volume vorhanden ist. Diese Eigenschaft wurde verworfen, da Fragmentie" +
            "rung der Auslagerungsdatei nicht mehr verfügbar ist. Der Wert, der für diese Eigenschaft zurückgeg" +
            "eben wird ist immer Null.")]
        [TypeConverter(typeof(WMIValueTypeConverter))]
        public System.Nullable<ulong> TotalPageFileFragments {
            get {
                return GetManagementObject<System.Nullable<ulong>>("TotalPageFileFragments");
            }
            set {
                SetManagementObject<System.Nullable<ulong>>("TotalPageFileFragments", value);
            }
        }
        
        /// <summary>
        /// Gesamte Fragmentierung auf dem Volume in Prozent. Diese Eigenschaft wurde verworfen, da der errechnete
        /// Wert nicht zuverlässig ist. Benutzen Sie "FilePercentFragmentation" um die Fragmentierung des Volumens
        /// einzuschätzen.
        /// </summary>
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Gesamte Fragmentierung auf dem Volume in Prozent. Diese Eigenschaft wurde verworfen, da " +
            "der errechnete Wert nicht zuverlässig ist. Benutzen Sie \"FilePercentFragmentation\" um die Fragme" +
            "ntierung des Volumens einzuschätzen.")]
        [TypeConverter(typeof(WMIValueTypeConverter))]
        public System.Nullable<uint> TotalPercentFragmentation {
            get {
                return GetManagementObject<System.Nullable<uint>>("TotalPercentFragmentation");
            }
            set {
                SetManagementObject<System.Nullable<uint>>("TotalPercentFragmentation", value);
            }
        }
        
        /// <summary>
        /// Die Anzahl an nicht-verschiebbaren Dateien auf dem Volumen.
        /// </summary>
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Die Anzahl an nicht-verschiebbaren Dateien auf dem Volumen.")]
        [TypeConverter(typeof(WMIValueTypeConverter))]
        public System.Nullable<ulong> TotalUnmovableFiles {
            get {
                return GetManagementObject<System.Nullable<ulong>>("TotalUnmovableFiles");
            }
            set {
                SetManagementObject<System.Nullable<ulong>>("TotalUnmovableFiles", value);
            }
        }
        
        /// <summary>
        /// Der zurzeit auf dem Volume verwendete Speicherplatz.
        /// </summary>
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Der zurzeit auf dem Volume verwendete Speicherplatz.")]
        [TypeConverter(typeof(WMIValueTypeConverter))]
        public System.Nullable<ulong> UsedSpace {
            get {
                return GetManagementObject<System.Nullable<ulong>>("UsedSpace");
            }
            set {
                SetManagementObject<System.Nullable<ulong>>("UsedSpace", value);
            }
        }
        
        /// <summary>
        /// Der Name des Volumes, für den dieser Bericht erstellt wird. Diese Eigenschaft kann der Volumelaufwerkbuchstabe,
        /// ein Bereitstellungspunkt oder der Volume-GUID-Name sein.
        /// </summary>
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Der Name des Volumes, für den dieser Bericht erstellt wird. Diese Eigenschaft kann der " +
            "Volumelaufwerkbuchstabe, ein Bereitstellungspunkt oder der Volume-GUID-Name sein.")]
        public string VolumeName {
            get {
                return GetManagementObject<string>("VolumeName");
            }
            set {
                SetManagementObject<string>("VolumeName", value);
            }
        }
        
        /// <summary>
        /// Gesamtgröße des Volumes.
        /// </summary>
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Gesamtgröße des Volumes.")]
        [TypeConverter(typeof(WMIValueTypeConverter))]
        public System.Nullable<ulong> VolumeSize {
            get {
                return GetManagementObject<System.Nullable<ulong>>("VolumeSize");
            }
            set {
                SetManagementObject<System.Nullable<ulong>>("VolumeSize", value);
            }
        }
        
        // Ruft das Verwaltungsobjekt (WMI) anhand seines Schlüssels ab.
        private T GetManagementObject<T>(string key) {
            // A WMI null, including a property left out of a GetInstances selectedProperties list,
            // comes back as default(T). That is null for every nullable and string property here.
            if ((_managementbaseObject[key] == null)) {
                return default(T);
            }
            // This is an unboxing cast, so the boxed WMI value must be exactly T's underlying
            // type. For example, a boxed ulong converts to ulong?, but a boxed uint would throw
            // InvalidCastException.
            return ((T)(_managementbaseObject[key]));
        }
        
        // Schreibt ein Verwaltungsobjekt (WMI) für den angegebenen Schlüssel.
        private void SetManagementObject<T>(string key, T value) {
            // The value is written to the in-memory object first. Put is sent only for a
            // late-bound object with AutoCommit on, so by default every property set is its own
            // round trip to WMI. To batch changes, turn AutoCommit off, set the properties, then
            // call CommitObject. An embedded object is never written back by this class.
            _managementbaseObject[key] = value;
            if (((_isEmbedded == false) 
                        && (_autoCommitProp == true))) {
                _privateLateBoundObject.Put();
            }
        }
        
        // Weist nach, ob der angegebene Pfad gültig ist. Gültige Pfade dürfen nicht null und der Klassenname des Pfades muss mit dem Klassennamen überein stimmen, der angezeigt wird.
        private bool CheckIfProperClass(ManagementScope mgmtScope, ManagementPath path, ObjectGetOptions OptionsParam) {
            // This is the fast path that needs no WMI access: the path already names the expected
            // class, compared ignoring case. Any other path, such as one naming a subclass, falls
            // through to fetching the object so its __CLASS and __DERIVATION can be read.
            if (((path != null) 
                        && string.Equals(path.ClassName, this.ManagementClassName, StringComparison.InvariantCultureIgnoreCase))) {
                return true;
            } else {
                // The new ManagementObject is bound to WMI when its properties are read in the
                // overload below, so this branch can fail or block on connection errors rather
                // than just returning false.
                return CheckIfProperClass(new ManagementObject(mgmtScope, path, OptionsParam));
            }
        }
        
        // Weist nach, ob das angegebene Verwaltungsobjekt (WMI) gültig ist.
        private bool CheckIfProperClass(ManagementBaseObject theObj) {
            if (((theObj != null) 
                        && string.Equals(((string)(theObj["__CLASS"])), this.ManagementClassName, StringComparison.InvariantCultureIgnoreCase))) {
                return true;
            } else {
                // __DERIVATION lists the object's ancestor classes. A match anywhere in it means
                // theObj is a subclass of the expected class, and subclasses are accepted as well.
                System.Array parentClasses = ((System.Array)(theObj["__DERIVATION"]));
                if ((parentClasses != null)) {
                    int count = 0;
                    for (; (count < parentClasses.Length); count = (count + 1)) {
                        if (string.Equals(((string)(parentClasses.GetValue(count))), this.ManagementClassName, StringComparison.InvariantCultureIgnoreCase)) {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        
        // Weist im Falle einer Übergabe durch den Client Standardwerte zu.
        private void Initialize() {
            // These defaults are also the state assumed by the embedded constructor, which then
            // sets the embedded flag itself.
            _autoCommitProp = true;
            _isEmbedded = false;
        }
        
        
        private static string ConstructPath() {
            return "ROOT\\CIMV2:Win32_DefragAnalysis";
        }
        
        // Initialisiert das spezifische WMI-Objekt.
        private void InitializeObject(ManagementScope mgmtScope, ManagementPath path, ObjectGetOptions getOptions) {
            Initialize();
            // A null path skips the class check and yields an unbound default instance. A path
            // naming another class throws here, before any ManagementObject is kept.
            if (((path != null) 
                        && (CheckIfProperClass(mgmtScope, path, getOptions) != true))) {
                throw new System.ArgumentException("Der Klassenname stimmt nicht überein.");
            }
            // The path constructors keep their scope here, so StaticScope does not affect them.
            _privateLateBoundObject = new ManagementObject(mgmtScope, path, getOptions);
            _privateSystemProperties = new ManagementSystemProperties(_privateLateBoundObject);
            _managementbaseObject = _privateLateBoundObject;
        }
        
        /// <summary>
        /// Ruft eine Auflistung von Instanzen aller verfügbaren Instanzen ab.
        /// </summary>
        public static DefragAnalysisCollection GetInstances() {
            return GetInstances(((ManagementScope)(null)), null, null);
        }
        
        /// <summary>
        /// Ruft eine Auflistung von Instanzen aller verfügbaren Instanzen ab. Der Befehl weist eine Bedingung ab,
        /// die bei der Auswahl von Verwaltungsobjekten (WMI), durch die Abfrage, verwendet wird.
        /// </summary>
        public static DefragAnalysisCollection GetInstances(string condition) {
            return GetInstances(((ManagementScope)(null)), condition, null);
        }
        
        /// <summary>
        /// Ruft eine Auflistung von Instanzen aller verfügbaren Instanzen ab. Die Befehlswerte für den Wert
        /// Abfrage-Anzeige für die WMI-Objekte. Sie können nur angezeigte Eigenschaften angepasst werden.
        /// Das Anpassen von Eigenschaftenanzeigen kann zu einem Geschwindigkeitsanstieg führen.
        /// </summary>
        public static DefragAnalysisCollection GetInstances(string[] selectedProperties) {
            return GetInstances(((ManagementScope)(null)), null, selectedProperties);
        }
        
        /// <summary>
        /// Ruft eine Auflistung von Instanzen aller verfügbaren Instanzen ab. Die Befehlswerte für den Wert
        /// Abfrage-Anzeige für die WMI-Objekte. Sie können nur angezeigte Eigenschaften angepasst werden.
        /// Das Anpassen von Eigenschaftenanzeigen kann zu einem Geschwindigkeitsanstieg führen.
        /// </summary>
        public static DefragAnalysisCollection GetInstances(string condition, string[] selectedProperties) {
            return GetInstances(((ManagementScope)(null)), condition, selectedProperties);
        }
        
        /// <summary>
        /// Ruft eine Auflistung von Instanzen aller verfügbaren Instanzen ab.
        /// </summary>
        public static DefragAnalysisCollection GetInstances(ManagementScope mgmtScope, EnumerationOptions enumOptions) {
            // Every GetInstances overload ends in this method or the three-argument one below, and
            // both refuse unsupported systems before any scope or WMI object is created.
            if (!Windows.OSSupportsWMIDefrag)
                throw new NotSupportedException("This function is supported up to Windows 2003 or Vista.");

            // The scope is chosen in this order: the argument, then StaticScope, then a fresh
            // default scope on root\CIMV2 built per call.
            if ((mgmtScope == null)) {
                if ((_statMgmtScope == null)) {
                    mgmtScope = new ManagementScope();
                    mgmtScope.Path.NamespacePath = "root\\CIMV2";
                } else {
                    mgmtScope = _statMgmtScope;
                }
            }
            ManagementPath pathObj = new ManagementPath();
            pathObj.ClassName = "Win32_DefragAnalysis";
            pathObj.NamespacePath = "root\\CIMV2";
            ManagementClass clsObject = new ManagementClass(mgmtScope, pathObj, null);
            if ((enumOptions == null)) {
                enumOptions = new EnumerationOptions();
                // EnsureLocatable makes each returned object carry its full path, which Put and
                // Delete on the wrapped results depend on. It is only applied when the caller
                // passes no options; caller-supplied options are used exactly as given.
                enumOptions.EnsureLocatable = true;
            }
            return new DefragAnalysisCollection(clsObject.GetInstances(enumOptions));
        }
        
        /// <summary>
        /// Ruft eine Auflistung von Instanzen aller verfügbaren Instanzen ab. Der Befehl weist eine Bedingung ab,
        /// die bei der Auswahl von Verwaltungsobjekten (WMI), durch die Abfrage, verwendet wird.
        /// </summary>
        public static DefragAnalysisCollection GetInstances(ManagementScope mgmtScope, string condition) {
            return GetInstances(mgmtScope, condition, null);
        }
        
        /// <summary>
        /// Ruft eine Auflistung von Instanzen aller verfügbaren Instanzen ab. Die Befehlswerte für den Wert
        /// Abfrage-Anzeige für die WMI-Objekte. Sie können nur angezeigte Eigenschaften angepasst werden.
        /// Das Anpassen von Eigenschaftenanzeigen kann zu einem Geschwindigkeitsanstieg führen.
        /// </summary>
        public static DefragAnalysisCollection GetInstances(ManagementScope mgmtScope, string[] selectedProperties) {
            return GetInstances(mgmtScope, null, selectedProperties);
        }
        
        /// <summary>
        /// Ruft eine Auflistung von Instanzen aller verfügbaren Instanzen ab. Die Befehlswerte für den Wert
        /// Abfrage-Anzeige für die WMI-Objekte. Sie können nur angezeigte Eigenschaften angepasst werden.
        /// Das Anpassen von Eigenschaftenanzeigen kann zu einem Geschwindigkeitsanstieg führen.
        /// </summary>
        public static DefragAnalysisCollection GetInstances(ManagementScope mgmtScope, string condition, string[] selectedProperties) {
            // Same refusal as the enumeration overload; the string and string-array overloads all
            // arrive here.
            if (!Windows.OSSupportsWMIDefrag)
                throw new NotSupportedException("This function is supported up to Windows 2003 or Vista.");

            if ((mgmtScope == null)) {
                if ((_statMgmtScope == null)) {
                    mgmtScope = new ManagementScope();
                    mgmtScope.Path.NamespacePath = "root\\CIMV2";
                } else {
                    mgmtScope = _statMgmtScope;
                }
            }
            // A null condition selects every instance and a null selectedProperties selects every
            // property. Properties that are not selected read back as null through the getters.
            ManagementObjectSearcher ObjectSearcher = new ManagementObjectSearcher(mgmtScope, new SelectQuery("Win32_DefragAnalysis", condition, selectedProperties));
            EnumerationOptions enumOptions = new EnumerationOptions();
            // Here the options are always replaced, so every query result is locatable and any
            // options already on the searcher are discarded.
            enumOptions.EnsureLocatable = true;
            ObjectSearcher.Options = enumOptions;
            return new DefragAnalysisCollection(ObjectSearcher.Get());
        }
        
        // Speichert Änderungen, indem die Werte im WMI-Objekt gespeichert werden.
        [Browsable(true)]
        public void CommitObject() {
            if ((_isEmbedded == false)) {
                // Sends the in-memory values with default put options. On an embedded object this
                // call does nothing.
                _privateLateBoundObject.Put();
            }
        }
        
        // Speichert Änderungen, indem die Werte im WMI-Objekt nach Übergabe der Parameter für PutOptions gespeichert
        // werden.
        [Browsable(true)]
        public void CommitObject(PutOptions putOptions) {
            if ((_isEmbedded == false)) {
                // Same as the parameterless overload but passes the caller's options to Put. On an
                // embedded object it also does nothing.
                _privateLateBoundObject.Put(putOptions);
            }
        }
        
        /// <summary>
        /// Erzeugt eine neue Instanz von <see cref="DefragAnalysis"/> zum Öffnen oder Bearbeiten eines vorhandenen
        /// Verwaltungsobjektes (WMI).
        /// </summary>
        [Browsable(true)]
        public static DefragAnalysis CreateInstance() {
            ManagementScope mgmtScope = null;
            if ((_statMgmtScope == null)) {
                mgmtScope = new ManagementScope();
                mgmtScope.Path.NamespacePath = _createdWmiNamespace;
            } else {
                mgmtScope = _statMgmtScope;
            }
            // Only the class name is given, so the namespace comes from mgmtScope. This method
            // applies no operating-system check, unlike GetInstances.
            ManagementPath mgmtPath = new ManagementPath(_createdClassName);
            ManagementClass tmpMgmtClass = new ManagementClass(mgmtScope, mgmtPath, null);
            // CreateInstance on a ManagementClass returns a ManagementObject, so this picks the
            // late-bound constructor, not the embedded one. The new instance exists only in memory
            // until the first property set, which commits because AutoCommit starts on, or until
            // CommitObject.
            return new DefragAnalysis(tmpMgmtClass.CreateInstance());
        }
        
        [Browsable(true)]
        public void Delete() {
            // Removes the WMI instance itself. This wrapper keeps its in-memory values afterwards.
            _privateLateBoundObject.Delete();
        }
    }
    
    /// <summary>
    /// Stellt eine dynamisch erzeugte Auflistung von DefragAnalysis-Instanzen dar, von denen die überwiegende
    /// Mehrheit per WMI-Abfragen zugeordnet werden können.
    /// </summary>
    public class DefragAnalysisCollection : ICollection {
        
        private ManagementObjectCollection _managementObjectCollection;
        
        // Konstruktor, der eine ManagementObjectCollection übernimmt.
        public DefragAnalysisCollection(ManagementObjectCollection objCollection) {
            // The collection is kept, not copied, so Count, CopyTo and enumeration all read the
            // live query result.
            _managementObjectCollection = objCollection;
        }
        
        /// <summary>
        /// Ruft die Anzahl an Instanzen ab, die in der Auflistung enthalten sind.
        /// </summary>
        public virtual int Count {
            get {
                return _managementObjectCollection.Count;
            }
        }
        
        /// <summary>
        /// Gibt an, ob der Enumerator für die Auflistung synchronisiert ist.
        /// </summary>
        public virtual bool IsSynchronized {
            get {
                return _managementObjectCollection.IsSynchronized;
            }
        }
        
        /// <summary>
        /// Ruft ein Objekt ab, welches synchrone Methoden für die Auflistung bereitstellt.
        /// </summary>
        public virtual object SyncRoot {
            get {
                // Returns the wrapper itself, not the inner collection, so locking on SyncRoot
                // does not coordinate with code that locks the ManagementObjectCollection.
                return this;
            }
        }
        
        /// <summary>
        /// Kopiert die enthaltenen Objekte in der Auflistung an der angegebenen Stelle am Ende des angegebenen
        /// Arrays.
        /// </summary>
        public virtual void CopyTo(System.Array array, int index) {
            // The inner collection first fills the array with raw ManagementObjects, then the loop
            // replaces each copied slot with a wrapper. The array therefore has to accept both types, for
            // example an object[].
            _managementObjectCollection.CopyTo(array, index);
            int nCtr;
            int nEnd = (index + _managementObjectCollection.Count);
            for (nCtr = index; (nCtr < nEnd); nCtr = (nCtr + 1)) {
                array.SetValue(new DefragAnalysis(((ManagementObject)(array.GetValue(nCtr)))), nCtr);
            }
        }
        
        /// <summary>
        /// Gibt einen Enumerator zurück, der die Auflistung durchläuft.
        /// </summary>
        public virtual System.Collections.IEnumerator GetEnumerator() {
            // Wraps the inner enumerator, so items are produced as the enumeration proceeds.
            return new DefragAnalysisEnumerator(_managementObjectCollection.GetEnumerator());
        }
    }
}
