/*
 * Wraps one instance of the WMI class Win32_Volume in the ROOT\CIMV2 namespace, giving it typed
 * properties and method calls. Each wrapper works in one of two modes. In late-bound mode it holds
 * a ManagementObject that can be written back with Put and can run WMI methods. In embedded mode
 * it holds a plain ManagementBaseObject that is only read and changed locally. _curObj points at
 * whichever object is in use, and every property reads through it. Constructors check the class
 * first. Static GetInstances and CreateInstance pick a scope in order: the argument, then
 * StaticScope, then a new ROOT\CIMV2 scope.
 */
namespace Evrefen.Common.WMI {
    using System;
    using System.ComponentModel;
    using System.Management;
    using System.Windows.Forms;
    
    
    // Fasst das "Win32 _Volume“ – WMI-Klasse zusammen.
    //
    // Der generierte Code kann aufgrund einer Modifikation des Quellcodes fehlerhaft sein und wird bei erneutem Generieren des Codes überschrieben.
    public partial class Volume {
        
        // Privates Eigenschaftenobjekt, um das eingebettete Eigenschaftsobjekt zu erstellen
        private ManagementSystemProperties _privateSystemProperties;
        
        // Privates LateBound-Objekt, um tatsächlichen Aufruf zu leisten
        private ManagementObject _privateLateBoundObject;
        
        // Das AutoCommit-Flag gibt an, ob der Verwaltungsobjektcode für Accessorcode sofort 'Put' für das Verwaltungsobjekt aussagen soll.
        private bool _autoCommitProp;
        
        // Das eingebettete Objekt, falls diese Instanz aus einem eingebetteten Objekt erstellt wurde
        private ManagementBaseObject _embeddedObj;

        // Das aktuell verwendete Objekt (LateBound oder eingebettet)
        private ManagementBaseObject _curObj;
        
        // Flag zum Angeben, ob es sich um ein eingebettetes Objekt (true) oder ein LateBound-Objekt (false) handelt
        private bool _isEmbedded;

        // Der WMI-Namespace, in dem sich die von dieser Klasse repräsentierte WMI-Klasse befindet.
        private static string _createdWmiNamespace = "ROOT\\CIMV2";
        
        // Der Name der WMI-Klasse, die von diesem .NET-Klassenverwaltungsobjekt repräsentiert wird.
        private static string _createdClassName = "Win32_Volume";
        
        // Der Verwaltungsbereich oder der Namespace dort das WMI-Objekt vorhanden ist.
        private static ManagementScope _statMgmtScope = null;

        // Standardinitialisierung
        public Volume() {
            // No path is given, so no class check runs and the ManagementObject starts out
            // unbound. It can later be pointed at an instance through Path and Scope. AutoCommit
            // starts as true here, as in every constructor.
            InitializeObject(null, null, null);
        }

        // Initialisiert das Objekt anhand des Schlüssels "DeviceID".
        public Volume(string keyDeviceID) {
            // ConstructPath turns the key into a full object path. For example, the key "abc"
            // gives ROOT\CIMV2:Win32_Volume.DeviceID="abc". That class name matches, so the class
            // check passes at once without contacting WMI.
            InitializeObject(null, new ManagementPath(ConstructPath(keyDeviceID)), null);
        }

        public Volume(ManagementScope mgmtScope, string keyDeviceID) {
            // Builds the same key path as the single-argument key constructor, but the instance is
            // resolved inside mgmtScope instead of the default scope.
            InitializeObject(mgmtScope, new ManagementPath(ConstructPath(keyDeviceID)), null);
        }

        public Volume(ManagementPath path, ObjectGetOptions getOptions) {
            // getOptions is given to the wrapped ManagementObject. It is also given to the class
            // check, which uses it if it has to bind a second object to read __CLASS.
            InitializeObject(null, path, getOptions);
        }

        public Volume(ManagementScope mgmtScope, ManagementPath path) {
            // A path whose class name is not Win32_Volume is not rejected at once. The check binds
            // the path and also accepts classes that list Win32_Volume in __DERIVATION. Anything
            // else throws ArgumentException.
            InitializeObject(mgmtScope, path, null);
        }
        

        // Repräsentiert eine gültige ManagementPath, die Verwaltungsdaten und Verwaltungsvorgänge enthält.
        public Volume(ManagementPath path) {
            // Uses the default scope and default options. The path goes through the same class
            // check as the other path constructors.
            InitializeObject(null, path, null);
        }
        

        // Repräsentiert eine gültige ManagementPath, die Verwaltungsdaten und Verwaltungsvorgänge enthält.
        public Volume(ManagementScope mgmtScope, ManagementPath path, ObjectGetOptions getOptions) {
            // This is the most general path constructor, and the other path and key constructors
            // lead to the same InitializeObject call. Any of the three arguments may be null.
            InitializeObject(mgmtScope, path, getOptions);
        }

        /// <summary>
        /// Wraps an existing object in late-bound mode and uses it as given, without fetching it
        /// again, so Put, Delete and method calls act on it directly. An argument of static type
        /// ManagementObject selects this overload, not the ManagementBaseObject one.
        /// </summary>
        public Volume(ManagementObject theObject) {
            // Initialize runs before the class check, so AutoCommit is true and the embedded flag
            // is false whether or not the check passes.
            Initialize();
            // Accepts an object whose __CLASS is Win32_Volume, compared without regard to case, or
            // whose __DERIVATION list contains it.
            if ((CheckIfProperClass(theObject) == true)) {
                _privateLateBoundObject = theObject;
                _privateSystemProperties = new ManagementSystemProperties(_privateLateBoundObject);
                _curObj = _privateLateBoundObject;
            }
            else {
                // Neither the class nor any ancestor matched. The wrapper is never returned to the
                // caller, so no half-built instance can escape.
                throw new ArgumentException("Der Klassenname stimmt nicht überein.");
            }
        }
        
        /// <summary>
        /// Embedded mode is for ManagementBaseObject values that are not ManagementObjects, such as
        /// objects held in another object's property. Setters change only this object, and Put is
        /// never called. Scope and Path return null, and the WMI method wrappers return null.
        /// </summary>
        public Volume(ManagementBaseObject theObject) {
            Initialize();
            if ((CheckIfProperClass(theObject) == true)) {
                _embeddedObj = theObject;
                _privateSystemProperties = new ManagementSystemProperties(theObject);
                _curObj = _embeddedObj;
                // Scope, Path, CommitObject, the property setters, the Reset helpers and the
                // instance method wrappers all test this flag to decide whether to call WMI.
                _isEmbedded = true;
            }
            else {
                throw new ArgumentException("Der Klassenname stimmt nicht überein.");
            }
        }
        
        // Gibt den zu verwendenden ursprünglichen Bereich (Namespace) für den Vorgangsbereich des Verwaltungsobjekts an.
        // Standardmäßig ist der Namespace von dem das Verwaltungsobjekt erstellt wird, wenn er undefiniert ist.
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string OriginatingNamespace {
            get {
                // This value is a fixed constant. It does not follow Scope, StaticScope or the
                // path of the wrapped object.
                return "ROOT\\CIMV2";
            }
        }
        
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ManagementClassName {
            // Starts from the constant Win32_Volume because the class checks read this property
            // inside constructors, while _curObj is still null.
            get {
                string strRet = _createdClassName;
                if ((_curObj != null)) {
                    // Only an object with a class path is asked for __CLASS. For an instance of a
                    // derived class, this property then returns that class name. A missing or
                    // empty __CLASS falls back to Win32_Volume.
                    if ((_curObj.ClassPath != null)) {
                        strRet = ((string)(_curObj["__CLASS"]));
                        if (((strRet == null) 
                                    || (strRet == string.Empty))) {
                            strRet = _createdClassName;
                        }
                    }
                }
                return strRet;
            }
        }
        
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ManagementSystemProperties SystemProperties {
            get {
                // Created over the current object in every constructor that succeeds, so it
                // describes the same object that LateBoundObject returns.
                return _privateSystemProperties;
            }
        }
        
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ManagementBaseObject LateBoundObject {
            get {
                // Returns the embedded object in embedded mode and the ManagementObject otherwise.
                // Both come from _curObj.
                return _curObj;
            }
        }
        
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ManagementScope Scope {
            get {
                // An embedded object has no scope stored in this wrapper, so the getter returns
                // null and the setter below does nothing.
                if ((_isEmbedded == false)) {
                    return _privateLateBoundObject.Scope;
                }
                else {
                    return null;
                }
            }
            set {
                if ((_isEmbedded == false)) {
                    // Changing the scope of a bound object makes later reads and Put calls go
                    // through the new scope.
                    _privateLateBoundObject.Scope = value;
                }
            }
        }
        
        // Gibt an, ob Eigenschaftsänderungen sofort mit 'Put' in das WMI-Objekt übertragen werden.
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AutoCommit {
            get {
                // Defaults to true through Initialize. When it is false, changes made through the
                // DriveLetter, IndexingEnabled and Label setters and through the Reset helpers
                // stay local until CommitObject is called.
                return _autoCommitProp;
            }
            set {
                _autoCommitProp = value;
            }
        }
        
        // Der ManagementPath-Object-Pfad wird verwendet, um das WMI-Objekt zu identifizieren (Der Pfad enthält Namespace, Klasse/Schlüssel)
        [Browsable(true)]
        public ManagementPath Path {
            get {
                if ((_isEmbedded == false)) {
                    // Returns the path of the bound object, which is null-free only in late-bound
                    // mode. Embedded objects report null.
                    return _privateLateBoundObject.Path;
                }
                else {
                    return null;
                }
            }
            set {
                if ((_isEmbedded == false)) {
                    // The path is checked before it is assigned, so a path to another class is
                    // rejected before it replaces the current one. If the class name in the path
                    // differs, the check binds the path with default scope and options to read
                    // __CLASS and __DERIVATION. ManagementClassName here already reflects the
                    // current object's class.
                    if ((CheckIfProperClass(null, value, null) != true)) {
                        throw new ArgumentException("Der Klassenname stimmt nicht überein.");
                    }
                    _privateLateBoundObject.Path = value;
                }
            }
        }
        
        // Der statische Namensbereich, in dem jede Instanz von "Volume" initialisiert wird.
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public static ManagementScope StaticScope {
            get {
                // This value is shared by all instances. GetInstances and CreateInstance use it
                // when no scope is passed. ExcludeFromAutoChk and ScheduleAutoChk pass it on as it
                // is, even when it is null.
                return _statMgmtScope;
            }
            set {
                // Affects only later static calls. Instances already built keep the scope they
                // were created with.
                _statMgmtScope = value;
            }
        }
        
        // Die WMI-Eigenschaft "Access" mit den zugehörigen .NET Eigenschaften.
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("\"Access\" gibt an, ob das Medium lesbar (Wert=1), beschreibbar (Wert=2) oder beides" +
            " (Wert=3) ist. \"Unbekannt\" (0) und \"Write Once\" (4) können ebenfalls definiert werden."), TypeConverter(typeof(WMIValueTypeConverter))]
        public AccessValues? Access {
            get {
                // A missing value gives null rather than an enum member, so callers can tell an
                // absent value from a value such as Unknown.
                if ((_curObj["Access"] == null)) {
                    return ((AccessValues?)(null));
                }
                // Convert.ToByte accepts whichever integer type WMI boxes the value in. A raw
                // value above 255 raises OverflowException.
                return ((AccessValues)(System.Convert.ToByte(_curObj["Access"])));
            }
        }
        
        // Die WMI-Eigenschaft "Automount" mit den zugehörigen .NET Eigenschaften.
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("Die Eigenschaft \"Automount\" (falls TRUE) zeigt an, dass das Volume auf dem Dateisys" +
            "tem automatisch bei der ersten E/A-Ausstellung bereitgestellt wird. Andernfalls" +
            " wird das Volume nicht bereitgestellt, es sein denn die Methode \"Mount\" wird expl" +
            "izit angegeben, oder ein Laufwerkbuchstabe oder ein Bereitstellungspunkt wird hin" +
            "zugefügt."), TypeConverter(typeof(WMIValueTypeConverter))]
        public bool Automount {
            get {
                // Convert.ToBoolean(null) returns false, so a missing flag reads as false. The
                // same holds for every bool property of this class.
                if ((_curObj["Automount"] == null)) {
                    return System.Convert.ToBoolean(null);
                }
                // The direct cast needs the boxed value to be a bool. When a property was left out
                // by a selected-properties query, the null branch above handles it.
                return ((bool)(_curObj["Automount"]));
            }
        }
        
        // Die WMI-Eigenschaft "Availability" mit den zugehörigen .NET Eigenschaften.
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description(@"Die Verfügbarkeit und der Status des Geräts. Die Eigenschaft ""Availability"" gibt z. B. an, dass das Gerät aktiv ist und sich nicht im Energiesparmodus (Wert=3) befindet. Die Energiesparmodi sind wie folgt definiert: Der Wert 13 (""Energiesparmodus - Unbekannt"") gibt an, dass sich das Gerät im Energiesparmodus befindet, aber der genaue Status unbekannt ist; 14 (""Niedriger Energiestatus"") gibt an, dass sich das Gerät im Energiesparmodus befindet, aber noch funktioniert und die Leistung verringert ist; 15 (""Standby"") gibt an, dass das Gerät nicht funktioniert, aber schnell reaktiviert werden kann; 17 (""Warnung"") gibt an, dass sich das Gerät sowohl in einem Warnungs- als auch in einem Energiesparmodus befindet."), TypeConverter(typeof(WMIValueTypeConverter))]
        public AvailabilityValues? Availability {
            get {
                if ((_curObj["Availability"] == null)) {
                    return ((AvailabilityValues?)(null));
                }
                return ((AvailabilityValues)(System.Convert.ToByte(_curObj["Availability"])));
            }
        }
        
        // Die WMI-Eigenschaft "BlockSize" mit den zugehörigen .NET Eigenschaften.
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description(@"Größe der Speichererweiterungsblöcke in Bytes. Falls die Blockgröße eine Variable ist, muss die maximale Blockgröße eingegeben werden. Geben Sie 1 ein, wenn die Größe unbekannt oder ein Blockkonzept ungültig ist (z. B. für zusammengesetzte Erweiterungen, Speicher oder logische Datenträger)."), TypeConverter(typeof(WMIValueTypeConverter))]
        public ulong BlockSize {
            get {
                // A missing number reads as 0. The direct cast below needs the boxed value to be
                // exactly a ulong, which is how unsigned 64-bit WMI values are boxed.
                if ((_curObj["BlockSize"] == null)) {
                    return System.Convert.ToUInt64(0);
                }
                return ((ulong)(_curObj["BlockSize"]));
            }
        }
        
        // Die WMI-Eigenschaft "BootVolume" mit den zugehörigen .NET Eigenschaften.
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("Die BootVolume-Eigenschaft gibt an, ob das Volume die zurzeit ausgeführten Betrieb" +
            "ssystemdateien enthält."), TypeConverter(typeof(WMIValueTypeConverter))]
        public bool BootVolume {
            get {
                if ((_curObj["BootVolume"] == null)) {
                    return System.Convert.ToBoolean(null);
                }
                return ((bool)(_curObj["BootVolume"]));
            }
        }
        
        // Die WMI-Eigenschaft "Capacity" mit den zugehörigen .NET Eigenschaften.
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("Die Eigenschaft \"Capacity\" gibt die Volumegröße in Bytes an."), TypeConverter(typeof(WMIValueTypeConverter))]
        public ulong Capacity {
            get {
                if ((_curObj["Capacity"] == null)) {
                    return System.Convert.ToUInt64(0);
                }
                // Reads 0 when the property is absent, as FreeSpace does. Used space derived as
                // Capacity minus FreeSpace would therefore be 0 when both are missing, for example
                // after a query that did not select them.
                return ((ulong)(_curObj["Capacity"]));
            }
        }
        
        // Die WMI-Eigenschaft "Caption" mit den zugehörigen .NET Eigenschaften.
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("Die Eigenschaft \"Caption\" gibt eine kurze Textbeschreibung (eine Zeile) des Objekt" +
            "s an.")]
        public string Caption {
            get {
                // Strings are returned as stored. A missing value comes back as null, not as an
                // empty string. This applies to every string property of this class.
                return ((string)(_curObj["Caption"]));
            }
        }
        
        // Die WMI-Eigenschaft "Compressed" mit den zugehörigen .NET Eigenschaften.
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("Das Volume existiert als eine einzelne komprimierte Einheit, wie z. B. ein DoubleS" +
            "pace-Volume, falls diese Eigenschaft TRUE ist. Wenn die Datei-basierte Komprimierung" +
            " (z. B. NTFS) unterstützt wird, ist diese Eigenschaft FALSE."), TypeConverter(typeof(WMIValueTypeConverter))]
        public bool Compressed {
            get {
                if ((_curObj["Compressed"] == null)) {
                    return System.Convert.ToBoolean(null);
                }
                return ((bool)(_curObj["Compressed"]));
            }
        }
        
        // Die WMI-Eigenschaft "ConfigManagerErrorCode" mit den zugehörigen .NET Eigenschaften.
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description(@"Gibt den Fehlercode des Win32-Konfigurations-Managers an. Die folgenden Werte können zurückgegeben werden: 
0	Dieses Gerät funktioniert ordnungsgemäß. 
1	Das Gerät funktioniert einwandfrei. 
2	Der Treiber für dieses Gerät konnte nicht geladen werden. 
3	Der Treiber für dieses Gerät ist entweder beschädigt, oder es stehen nicht genügend Arbeitsspeicher oder andere Ressourcen zur Verfügung. 
4	Dieses Gerät funktioniert nicht ordnungsgemäß. Eventuell ist einer der Treiber oder die Registrierung beschädigt. 
5	Der Treiber für dieses Gerät erfordert eine Ressource, die Windows nicht verwalten kann. 
6	Die Startkonfiguration dieses Geräts verursacht Konflikte mit anderen Geräten. 
7	Filterung nicht möglich. 
8	Das Treiberladegerät für dieses Gerät ist nicht vorhanden. 
9	Dieses Gerät funktioniert nicht ordnungsgemäß, da die steuernde Firmware die Ressourcen für das Gerät falsch angibt. 
10	Das Gerät kann nicht gestartet werden. 
11	Das Gerät ist fehlgeschlagen. 
12	Dieses Gerät kann keine ausreichenden freien Ressourcen finden, die verwendet werden können. 
13	Die Ressourcen des Geräts können nicht verifiziert werden. 
14	Sie müssen den Computer neu starten, damit dieses Gerät ordnungsgemäß funktioniert. 
15	Das Gerät funktioniert nicht richtig, da beim erneuten Auflisten möglicherweise ein Fehler aufgetreten ist. 
16	Es konnten nicht alle Ressourcen identifiziert werden, die das Gerät verwendet. 
17	Dieses Gerät fordert einen unbekannten Ressourcentyp an. 
18	Die Treiber für dieses Gerät müssen erneut installiert werden. 
19	Die Registrierung ist eventuell beschädigt. 
20	Fehler beim Verwenden des VxD-Ladeprogramms. 
21	Systemfehler: Versuchen Sie, den Treiber für dieses Gerät zu ändern. Falls dies nicht funktioniert, finden Sie weitere Informationen in der Hardwaredokumentation. Das Gerät wird entfernt. 
22	Das Gerät wurde deaktiviert. 
23	Systemfehler: Versuchen Sie, den Treiber für dieses Gerät zu ändern. Falls dies nicht funktioniert, finden Sie weitere Informationen in der Hardwaredokumentation. 
24	Dieses Gerät ist entweder nicht vorhanden, funktioniert nicht ordnungsgemäß, oder es wurden nicht alle Treiber installiert. 
25	Das Gerät wird eingerichtet. 
26	Das Gerät wird eingerichtet. 
27	Das Gerät hat keine gültige Protokollkonfiguration. 
28	Die Treiber für dieses Gerät wurden nicht installiert. 
29	Dieses Gerät funktioniert nicht ordnungsgemäß, da die Firmware des Geräts die erforderlichen Ressourcen nicht zur Verfügung stellt. 
30	Dieses Gerät greift auf eine Interruptanforderung (IRQ) zu, die bereits von einem anderen Gerät verwendet wird. 
31	Das Gerät funktioniert nicht ordnungsgemäß, da Windows die für das Gerät erforderlichen Treiber nicht laden kann."), TypeConverter(typeof(WMIValueTypeConverter))]
        public ConfigManagerErrorCodeValues? ConfigManagerErrorCode {
            get {
                if ((_curObj["ConfigManagerErrorCode"] == null)) {
                    return ((ConfigManagerErrorCodeValues?)(null));
                }
                // Uses the same conversion as Access: null when absent, and Convert.ToByte
                // followed by a cast to the enum otherwise.
                return ((ConfigManagerErrorCodeValues)(System.Convert.ToByte(_curObj["ConfigManagerErrorCode"])));
            }
        }
        
        // Die WMI-Eigenschaft "ConfigManagerUserConfig" mit den zugehörigen .NET Eigenschaften.
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("Gibt an, ob das Gerät eine benutzerdefinierte Konfiguration verwendet."), TypeConverter(typeof(WMIValueTypeConverter))]
        public bool ConfigManagerUserConfig {
            get {
                if ((_curObj["ConfigManagerUserConfig"] == null)) {
                    return System.Convert.ToBoolean(null);
                }
                return ((bool)(_curObj["ConfigManagerUserConfig"]));
            }
        }
        
        // Die WMI-Eigenschaft "CreationClassName" mit den zugehörigen .NET Eigenschaften.
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("\"CreationClassName\" gibt den Namen der Klasse oder Teilklasse an, die beim Ersteller" +
            "n einer Instanz verwendet wird. Wenn diese Eigenschaft mit anderen Schlüsseleige" +
            "nschaften dieser Klasse verwendet wird, können alle Instanzen der Klasse und der" +
            " Teilklassen eindeutig erkannt werden.")]
        public string CreationClassName {
            get {
                return ((string)(_curObj["CreationClassName"]));
            }
        }
        
        // Die WMI-Eigenschaft "Description" mit den zugehörigen .NET Eigenschaften.
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("Die Eigenschaft \"Description\" gibt eine Textbeschreibung des Objekts an. ")]
        public string Description {
            get {
                return ((string)(_curObj["Description"]));
            }
        }
        
        // Die WMI-Eigenschaft "DeviceID" mit den zugehörigen .NET Eigenschaften.
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("Die Eigenschaft \"DeviceID\" enthält eine Zeichenfolge, die das Volume auf dem System" +
            " eindeutig identifiziert.")]
        public string DeviceID {
            get {
                // DeviceID is the key that ConstructPath puts into object paths, so the value read
                // here can be passed to the string constructor to bind the same instance again.
                return ((string)(_curObj["DeviceID"]));
            }
        }
        
        // Die WMI-Eigenschaft "DirtyBitSet" mit den zugehörigen .NET Eigenschaften.
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("Zeigt an, ob die Methode \"ChkDsk\" beim nächsten Neustart ausgeführt werden soll."), TypeConverter(typeof(WMIValueTypeConverter))]
        public bool DirtyBitSet {
            get {
                if ((_curObj["DirtyBitSet"] == null)) {
                    return System.Convert.ToBoolean(null);
                }
                return ((bool)(_curObj["DirtyBitSet"]));
            }
        }
        
        // Die WMI-Eigenschaft "DriveLetter" mit den zugehörigen .NET Eigenschaften.
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("Die Eigenschaft \"DriveLetter\" zeigt den Laufwerkbuchstaben an, der dem Volume zugew" +
            "iesen wurde. Diese Eigenschaft ist NULL bei Volumes ohne Laufwerkbuchstaben.")]
        public string DriveLetter {
            get {
                // Null means the volume has no drive letter. This is also the value that
                // ResetDriveLetter stores.
                return ((string)(_curObj["DriveLetter"]));
            }
            set {
                // The value is written into _curObj first, so the getter sees it even when Put is
                // skipped. Assigning null stores null, the same as ResetDriveLetter.
                _curObj["DriveLetter"] = value;
                // Put runs only in late-bound mode with AutoCommit on. If Put throws, the local
                // value has already changed, and the object then differs from the instance in WMI.
                if (((_isEmbedded == false) 
                            && (_autoCommitProp == true))) {
                    _privateLateBoundObject.Put();
                }
            }
        }
        
        // Die WMI-Eigenschaft "DriveType" mit den zugehörigen .NET Eigenschaften.
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("Die Eigenschaft \"DriveType\" enthält einen numerischen Wert entsprechend dem Lau" +
            "fwerk, das dieser logische Datenträger darstellt. Zusätzliche Werte finden Sie i" +
            "n der SDK-Dokumentation.\nBeispiel: Ein CD-ROM-Laufwerk würde 5 zurückgeben."), TypeConverter(typeof(WMIValueTypeConverter))]
        public DriveTypeValues? DriveType {
            get {
                if ((_curObj["DriveType"] == null)) {
                    return ((DriveTypeValues?)(null));
                }
                // Handled like Access: absent gives null, and otherwise the value goes through
                // Convert.ToByte before the cast.
                return ((DriveTypeValues)(System.Convert.ToByte(_curObj["DriveType"])));
            }
        }
        
        // Die WMI-Eigenschaft "ErrorCleared" mit den zugehörigen .NET Eigenschaften.
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("Die Eigenschaft \"ErrorCleared\" ist ein boolescher Wert, der angibt, dass der in d" +
            "er Eigenschaft \"LastErrorCode\" angezeigte Fehler behoben ist."), TypeConverter(typeof(WMIValueTypeConverter))]
        public bool ErrorCleared {
            get {
                if ((_curObj["ErrorCleared"] == null)) {
                    return System.Convert.ToBoolean(null);
                }
                return ((bool)(_curObj["ErrorCleared"]));
            }
        }
        
        // Die WMI-Eigenschaft "ErrorDescription" mit den zugehörigen .NET Eigenschaften.
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("Die formfreie Zeichenfolge \"ErrorDescription\" enthält Informationen über den in der " +
            "Eigenschaft \"LastErrorCode\" angezeigten Fehler und eventuelle Korrekturvorgänge.")]
        public string ErrorDescription {
            get {
                return ((string)(_curObj["ErrorDescription"]));
            }
        }
        
        // Die WMI-Eigenschaft "ErrorMethodology" mit den zugehörigen .NET Eigenschaften.
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("Die formfreie Zeichenfolge \"ErrorMethodology\" beschreibt den Typ der Fehlererkennu" +
            "ng und -korrektur, der von dieser Speichererweiterung unterstützt wird.")]
        public string ErrorMethodology {
            get {
                return ((string)(_curObj["ErrorMethodology"]));
            }
        }
        
        // Die WMI-Eigenschaft "FileSystem" mit den zugehörigen .NET Eigenschaften.
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("Die Eigenschaft \"FileSystem\" zeigt das Dateisystem auf dem logischen Datenträger a" +
            "n. Beispiel: NTFS")]
        public string FileSystem {
            get {
                return ((string)(_curObj["FileSystem"]));
            }
        }
        
        // Die WMI-Eigenschaft "FreeSpace" mit den zugehörigen .NET Eigenschaften.
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("Die Eigenschaft \"FreeSpace\" zeigt den verfügbaren Speicherplatz auf dem Volume in" +
            " Bytes an."), TypeConverter(typeof(WMIValueTypeConverter))]
        public ulong FreeSpace {
            get {
                if ((_curObj["FreeSpace"] == null)) {
                    return System.Convert.ToUInt64(0);
                }
                // A missing value reads as 0 through the branch above. The cast needs an exact
                // ulong.
                return ((ulong)(_curObj["FreeSpace"]));
            }
        }
        
        // Die WMI-Eigenschaft "IndexingEnabled" mit den zugehörigen .NET Eigenschaften.
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("Diese Eigenschaft ist TRUE, falls die Kontextindexerstellung aktiviert ist."), TypeConverter(typeof(WMIValueTypeConverter))]
        public bool IndexingEnabled {
            get {
                if ((_curObj["IndexingEnabled"] == null)) {
                    return System.Convert.ToBoolean(null);
                }
                // Like the other bool getters, this reads false when the property is missing.
                return ((bool)(_curObj["IndexingEnabled"]));
            }
            set {
                // Stores the bool in the property under the same commit rule as the DriveLetter
                // setter: Put only when late-bound and AutoCommit is true.
                _curObj["IndexingEnabled"] = value;
                if (((_isEmbedded == false) 
                            && (_autoCommitProp == true))) {
                    _privateLateBoundObject.Put();
                }
            }
        }
        
        // Die WMI-Eigenschaft "InstallDate" mit den zugehörigen .NET Eigenschaften.
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("Die Eigenschaft \"InstallDate\" gibt an, wann das Objekt installiert wurde. Wenn der" +
            " Wert nicht angegeben ist, kann das Objekt trotzdem installiert sein."), TypeConverter(typeof(WMIValueTypeConverter))]
        public System.DateTime InstallDate {
            get {
                // A present value must be a 25-character DMTF string. Anything else makes
                // ToDateTime throw ArgumentOutOfRangeException, and it escapes from this getter.
                if ((_curObj["InstallDate"] != null)) {
                    return ToDateTime(((string)(_curObj["InstallDate"])));
                }
                else {
                    // A missing date reads as DateTime.MinValue, not null, so callers compare
                    // against MinValue to detect absence.
                    return System.DateTime.MinValue;
                }
            }
        }
        
        // Die WMI-Eigenschaft "Label" mit den zugehörigen .NET Eigenschaften.
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("Die Eigenschaft \"Label\" gibt den Datenträgernamen des logischen Datenträgers an. " +
            "Einschränkungen: Maximal 32 Zeichen. Diese Eigenschaft ist NULL bei einem Volume ohn" +
            "e Bezeichnung.")]
        public string Label {
            get {
                return ((string)(_curObj["Label"]));
            }
            set {
                // Uses the same write-then-Put rule as DriveLetter. null clears the stored label
                // locally, as ResetLabel does.
                _curObj["Label"] = value;
                if (((_isEmbedded == false) 
                            && (_autoCommitProp == true))) {
                    _privateLateBoundObject.Put();
                }
            }
        }
        
        // Die WMI-Eigenschaft "LastErrorCode" mit den zugehörigen .NET Eigenschaften.
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("\"LastErrorCode\" gibt den letzten Fehlercode des logischen Geräts an."), TypeConverter(typeof(WMIValueTypeConverter))]
        public uint LastErrorCode {
            get {
                if ((_curObj["LastErrorCode"] == null)) {
                    return System.Convert.ToUInt32(0);
                }
                // A missing value reads as 0. The cast needs the value boxed exactly as a uint, as
                // unsigned 32-bit WMI values are.
                return ((uint)(_curObj["LastErrorCode"]));
            }
        }
        
        // Die WMI-Eigenschaft "MaximumFileNameLength" mit den zugehörigen .NET Eigenschaften.
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description(@"Die maximale Dateinamenkomponenten-Länge, die vom Windows-Laufwerk unterstützt wird. Eine Dateinamenkomponente ist der Teil des Dateinamens zwischen den umgekehrten Schrägstrichen. Der Wert kann zum Andeuten, dass lange Namen vom angegebenen Dateisystem unterstützt werden, verwendet werden. Beispiel: Bei einem FAT-Dateisystem, das lange Namen unterstützt, speichert die Funktion den Wert 255 anstelle der vorherigen 8.3-Anzeige. Lange Namen können auch auf Systemen, die das NTFS-Dateisystem verwenden, unterstützt werden. Beispiel: 255"), TypeConverter(typeof(WMIValueTypeConverter))]
        public uint MaximumFileNameLength {
            get {
                if ((_curObj["MaximumFileNameLength"] == null)) {
                    return System.Convert.ToUInt32(0);
                }
                return ((uint)(_curObj["MaximumFileNameLength"]));
            }
        }
        
        // Die WMI-Eigenschaft "Name" mit den zugehörigen .NET Eigenschaften.
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("Die Eigenschaft \"Name\" definiert die Objektbezeichnung. Wenn sich diese Eigenschaf" +
            "t in einer Teilklasse befindet, kann die Eigenschaft \"Name\" als Eigenschaft \"Key" +
            "\" überschrieben werden.")]
        public string Name {
            get {
                return ((string)(_curObj["Name"]));
            }
        }
        
        // Die WMI-Eigenschaft "NumberOfBlocks" mit den zugehörigen .NET Eigenschaften.
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description(@"Gesamtanzahl der aufeinander folgenden Blöcke. Jeder Block entspricht in der Größe dem in der Eigenschaft ""BlockSize"" angegebenen Wert. Die Gesamtgröße der Speichererweiterung kann berechnet werden, indem der Wert der Eigenschaft ""BlockSize"" mit dem Wert dieser Eigenschaft multipliziert wird. Wenn der Wert in ""BlockSize"" 1 ist, gibt diese Eigenschaft die Gesamtgröße der Speichererweiterung an."), TypeConverter(typeof(WMIValueTypeConverter))]
        public ulong NumberOfBlocks {
            get {
                if ((_curObj["NumberOfBlocks"] == null)) {
                    return System.Convert.ToUInt64(0);
                }
                // A missing value reads as 0. Multiplying it by BlockSize gives the total size,
                // for example 1000 blocks of 512 give 512000. Both read as 0 when absent.
                return ((ulong)(_curObj["NumberOfBlocks"]));
            }
        }
        
        // Die WMI-Eigenschaft "PageFilePresent" mit den zugehörigen .NET Eigenschaften.
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("Die PageFilePresent-Eigenschaft gibt an, ob das Volume eine Systemspeicher-Auslag" +
            "erungsdatei enthält."), TypeConverter(typeof(WMIValueTypeConverter))]
        public bool PageFilePresent {
            get {
                if ((_curObj["PageFilePresent"] == null)) {
                    return System.Convert.ToBoolean(null);
                }
                return ((bool)(_curObj["PageFilePresent"]));
            }
        }
        
        // Die WMI-Eigenschaft "PNPDeviceID" mit den zugehörigen .NET Eigenschaften.
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("Gibt die Win32 Plug & Play-Gerätekennung des logischen Geräts an. Beispiel: *PNP030b")]
        public string PNPDeviceID {
            get {
                return ((string)(_curObj["PNPDeviceID"]));
            }
        }
        
        // Die WMI-Eigenschaft "PowerManagementCapabilities" mit den zugehörigen .NET Eigenschaften.
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description(@"Gibt die Energie-spezifischen Funktionen des logischen Geräts an. Die Werte 0=""Unbekannt"", 1=""Nicht unterstützt"" und 2=""Deaktiviert"" können angegeben werden. Der Wert 3=""Aktiviert"" gibt an, dass die Energieverwaltungsfunktionen aktiviert sind, aber die exakte Funktion unbekannt ist oder die Informationen nicht verfügbar sind. ""Automatische Energiesparmodi"" (4) gibt an, dass ein Gerät seinen Energiestatus basierend auf dem Energieverbrauch oder anderen Kriterien ändern kann. ""Energiestatus einstellbar"" (5) gibt an, dass die Methode ""SetPowerState"" unterstützt wird. ""Energiezyklus unterstützt"" (6) gibt an, dass die Methode ""SetPowerState"" mit dem Parameter ""PowerState"" 5 (""Energiezyklus"") ausgeführt werden kann. ""Geplante Reaktivierung unterstützt"" (7) gibt an, dass die Methode ""SetPowerState"" mit dem Parameter ""PowerState"" 5 (""Energiezyklus"") und dem Parameter ""Time"" ausgeführt werden kann.")]
        public PowerManagementCapabilitiesValues[] PowerManagementCapabilities {
            get {
                // WMI gives this property as an array of raw numbers. If it is missing, the getter
                // returns null, not an empty array.
                System.Array arrEnumVals = ((System.Array)(_curObj["PowerManagementCapabilities"]));
                if ((arrEnumVals == null)) {
                    return null;
                }
                // A new enum array of the same length is filled in order. Each element goes
                // through Convert.ToByte like the single enum properties, so a value above 255
                // throws OverflowException.
                PowerManagementCapabilitiesValues[] arrEnumPwd = new PowerManagementCapabilitiesValues[arrEnumVals.Length];
                for (int i = 0; (i < arrEnumVals.Length); i = (i + 1)) {
                    arrEnumPwd[i] = ((PowerManagementCapabilitiesValues)(System.Convert.ToByte(arrEnumVals.GetValue(i))));
                }
                return arrEnumPwd;
            }
        }
        
        // Die WMI-Eigenschaft "PowerManagementSupported" mit den zugehörigen .NET Eigenschaften.
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("Boolescher Wert, der angibt, dass das Gerät im Stromsparmodus verwaltet werden kan" +
            "n, z. B. dass es in den Stromsparmodus versetzt werden kann. Dieser Boolescher We" +
            "rt zeigt nicht an, ob die Energiesparverwaltungs-Funktionen zurzeit aktiviert sin" +
            "d oder welche der Funktionen unterstützt werden. Verwenden Sie das Array \"PowerMa" +
            "nagementCapabilities\", um diese Informationen anzuzeigen. Falls dieser Wert auf F" +
            "ALSE festgelegt ist, sollte der ganzzahlige Wert 1 für die Zeichenfolge \"Not Supp" +
            "orted\" der einzige Eintrag im Array \"PowerManagementCapabilities\" sein."), TypeConverter(typeof(WMIValueTypeConverter))]
        public bool PowerManagementSupported {
            get {
                if ((_curObj["PowerManagementSupported"] == null)) {
                    return System.Convert.ToBoolean(null);
                }
                return ((bool)(_curObj["PowerManagementSupported"]));
            }
        }
        
        // Die WMI-Eigenschaft "Purpose" mit den zugehörigen .NET Eigenschaften.
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("Formfreie Zeichenfolge, die das Medium und/oder seine Verwendung beschreibt.")]
        public string Purpose {
            get {
                return ((string)(_curObj["Purpose"]));
            }
        }
        
        // Die WMI-Eigenschaft "QuotasEnabled" mit den zugehörigen .NET Eigenschaften.
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("Die Eigenschaft \"QuotasEnabled\" zeigt an, dass die Kontingentverwaltung für diese" +
            "s Volume aktiviert ist."), TypeConverter(typeof(WMIValueTypeConverter))]
        public bool QuotasEnabled {
            get {
                if ((_curObj["QuotasEnabled"] == null)) {
                    return System.Convert.ToBoolean(null);
                }
                return ((bool)(_curObj["QuotasEnabled"]));
            }
        }
        
        // Die WMI-Eigenschaft "QuotasIncomplete" mit den zugehörigen .NET Eigenschaften.
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("Die Eigenschaft \"QuotasIncomplete\" zeigt an, dass die Kontingentverwaltung verwe" +
            "ndet aber deaktiviert wurde. Unvollständig verweist auf die Informationen, die im" +
            " Dateisystem zurückgeblieben sind, nachdem die Kontingentverwaltung deaktiviert " +
            "wurde."), TypeConverter(typeof(WMIValueTypeConverter))]
        public bool QuotasIncomplete {
            get {
                if ((_curObj["QuotasIncomplete"] == null)) {
                    return System.Convert.ToBoolean(null);
                }
                return ((bool)(_curObj["QuotasIncomplete"]));
            }
        }
        
        // Die WMI-Eigenschaft "QuotasRebuilding" mit den zugehörigen .NET Eigenschaften.
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("Die Eigenschaft \"QuotasRebuilding\" zeigt an, das Dateisystem im Begriff ist, Inform" +
            "ationen zu kompilieren und den Datenträger für die Kontingentverwaltung einzuricht" +
            "en."), TypeConverter(typeof(WMIValueTypeConverter))]
        public bool QuotasRebuilding {
            get {
                if ((_curObj["QuotasRebuilding"] == null)) {
                    return System.Convert.ToBoolean(null);
                }
                return ((bool)(_curObj["QuotasRebuilding"]));
            }
        }
        
        // Die WMI-Eigenschaft "SerialNumber" mit den zugehörigen .NET Eigenschaften.
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("Die Eigenschaft \"SerialNumber\" gibt die serielle Nummer des Volumes an. Beispiel: A8C3D032"), TypeConverter(typeof(WMIValueTypeConverter))]
        public uint SerialNumber {
            get {
                if ((_curObj["SerialNumber"] == null)) {
                    return System.Convert.ToUInt32(0);
                }
                // A missing value reads as 0, which cannot be told apart from a real serial number
                // of 0.
                return ((uint)(_curObj["SerialNumber"]));
            }
        }
        
        // Die WMI-Eigenschaft "Status" mit den zugehörigen .NET Eigenschaften.
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description(@"Die Eigenschaft ""Status"" gibt den aktuellen Status des Objekts an. Es können betriebsbereite oder nicht betriebsbereite Zustände definiert werden. Betriebsbereite Zustände sind ""OK"", ""Heruntergestuft"" und ""Künftiger Fehler"". ""Künftiger Fehler"" gibt an, dass ein Element ordnungsgemäß funktioniert, aber in naher Zukunft ein Fehler auftreten wird. Ein Beispiel ist eine SMART-aktivierte Festplatte. Nicht betriebsbereite Zustände sind ""Fehler"", ""Starten"", ""Beenden"" und ""Dienst"". ""Dienst"" kann während des erneuten Spiegelns eines Datenträgers, beim erneuten Laden einer Benutzerberechtigungsliste oder einem anderen administrativen Vorgang zutreffen. Nicht alle Vorgänge sind online.")]
        public string Status {
            get {
                return ((string)(_curObj["Status"]));
            }
        }
        
        // Die WMI-Eigenschaft "StatusInfo" mit den zugehörigen .NET Eigenschaften.
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description(@"Die Zeichenfolge ""StatusInfo"" gibt den Gerätestatus an: ""Aktiviert"" (Wert = 3), ""Deaktiviert"" (4), ""Andere"" (1) oder ""Unbekannt"" (2). Der Wert 5 (""Nicht anwendbar"") wird verwendet, wenn diese Eigenschaft nicht auf das logische Gerät zutrifft."), TypeConverter(typeof(WMIValueTypeConverter))]
        public StatusInfoValues? StatusInfo {
            get {
                if ((_curObj["StatusInfo"] == null)) {
                    return ((StatusInfoValues?)(null));
                }
                // Uses the same null-or-enum conversion as the other enum properties.
                return ((StatusInfoValues)(System.Convert.ToByte(_curObj["StatusInfo"])));
            }
        }
        
        // Die WMI-Eigenschaft "SupportsDiskQuotas" mit den zugehörigen .NET Eigenschaften.
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("Die Eigenschaft \"SupportsDiskQuotas\" gibt an, ob dieses Volume Datenträgerkontingen" +
            "te unterstützt."), TypeConverter(typeof(WMIValueTypeConverter))]
        public bool SupportsDiskQuotas {
            get {
                if ((_curObj["SupportsDiskQuotas"] == null)) {
                    return System.Convert.ToBoolean(null);
                }
                return ((bool)(_curObj["SupportsDiskQuotas"]));
            }
        }
        
        // Die WMI-Eigenschaft "SupportsFileBasedCompression" mit den zugehörigen .NET Eigenschaften.
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("Die Eigenschaft \"SupportsFileBasedCompression\" gibt an, ob das Volume Datei-basier" +
            "te Komprimierung, wie z. B. NTFS, unterstützt."), TypeConverter(typeof(WMIValueTypeConverter))]
        public bool SupportsFileBasedCompression {
            get {
                if ((_curObj["SupportsFileBasedCompression"] == null)) {
                    return System.Convert.ToBoolean(null);
                }
                return ((bool)(_curObj["SupportsFileBasedCompression"]));
            }
        }
        
        // Die WMI-Eigenschaft "SystemCreationClassName" mit den zugehörigen .NET Eigenschaften.
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("\"CSCreationClassName\" des bereichsdefinierenden Systems.")]
        public string SystemCreationClassName {
            get {
                return ((string)(_curObj["SystemCreationClassName"]));
            }
        }
        
        // Die WMI-Eigenschaft "SystemName" mit den zugehörigen .NET Eigenschaften.
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("Der Name des bereichsdefinierenden Systems.")]
        public string SystemName {
            get {
                return ((string)(_curObj["SystemName"]));
            }
        }
        
        // Die WMI-Eigenschaft "SystemVolume" mit den zugehörigen .NET Eigenschaften.
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("Die SystemVolume-Eigenschaft gibt an, ob das Volume die hardwarespezifischen Datei" +
            "en enthält, die zum Starten des Betriebssystems erforderlich sind."), TypeConverter(typeof(WMIValueTypeConverter))]
        public bool SystemVolume {
            get {
                if ((_curObj["SystemVolume"] == null)) {
                    return System.Convert.ToBoolean(null);
                }
                return ((bool)(_curObj["SystemVolume"]));
            }
        }
        
        // Prüft, ob das erwartete Verwaltungsobjekt mit dem erstellten Objekt übereinstimmt.
        private bool CheckIfProperClass(ManagementScope mgmtScope, ManagementPath path, ObjectGetOptions OptionsParam) {
            // Wenn der Pfad vorhanden ist und der Klassenname wie erwartet ist
            // gibt sofort "true" zurück.
            if (((path != null) 
                        && string.Equals(path.ClassName, ManagementClassName, System.StringComparison.InvariantCultureIgnoreCase))) {
                // This is the fast path. The class name from the path matches without regard to
                // case, for example "win32_volume", so no WMI access is needed.
                return true;
            }
            else {
                // Otherwise a ManagementObject is bound for the path and the object check decides.
                // Reading its __CLASS makes the library fetch the instance, so this branch
                // contacts WMI.
                return CheckIfProperClass(new ManagementObject(mgmtScope, path, OptionsParam));
            }
        }
        
        // Prüft, ob das erwartete Verwaltungsobjekt mit dem erstellten Objekt übereinstimmt.
        private bool CheckIfProperClass(ManagementBaseObject theObj) {
            // ManagementClassName is Win32_Volume while a constructor runs, because _curObj is
            // still null then. Later, as in the Path setter, it is the class of the current
            // object.
            if (((theObj != null) 
                        && string.Equals(((string)(theObj["__CLASS"])), ManagementClassName, System.StringComparison.InvariantCultureIgnoreCase))) {
                return true;
            }
            else {
                // __DERIVATION lists the ancestor classes of the object, so an instance of a class
                // derived from the expected one is also accepted.
                System.Array parentClasses = ((System.Array)(theObj["__DERIVATION"]));
                if ((parentClasses != null)) {
                    for (int i = 0; (i < parentClasses.Length); i = (i + 1)) {
                        // Compares each ancestor name without regard to case, and returns on the
                        // first match.
                        if (string.Equals(((string)(parentClasses.GetValue(i))), ManagementClassName, System.StringComparison.InvariantCultureIgnoreCase)) {
                            return true;
                        }
                    }
                }
            }
            // Reached when neither the class itself nor any listed ancestor matched.
            return false;
        }
        
        // Entfernen Sie die Zuweisung von Eigenschaftswert für 'DriveLetter'-Eigenschaft"
        private void ResetDriveLetter() {
            // Stores null and then commits under the same rule as the setters: Put only when
            // late-bound and AutoCommit is on.
            _curObj["DriveLetter"] = null;
            if (((_isEmbedded == false) 
                        && (_autoCommitProp == true))) {
                _privateLateBoundObject.Put();
            }
        }
        
        // Löschen Sie den 'IndexingEnabled'-Eigenschaftswert.
        private void ResetIndexingEnabled() {
            // Clears the flag locally and commits it under the same rule as the ResetDriveLetter
            // helper above. Afterwards the getter reads false.
            _curObj["IndexingEnabled"] = null;
            if (((_isEmbedded == false) 
                        && (_autoCommitProp == true))) {
                _privateLateBoundObject.Put();
            }
        }
        
        // Konvertiert einen Zeitstempel im Format DmtfTime in ein DateTime-Objekt.
        private static System.DateTime ToDateTime(string dmtfDate) {
            // Every part starts from DateTime.MinValue, which is year 1, month 1, day 1, 00:00:00.
            // A part written as asterisks in the string keeps that starting value.
            System.DateTime initializer = System.DateTime.MinValue;
            int year = initializer.Year;
            int month = initializer.Month;
            int day = initializer.Day;
            int hour = initializer.Hour;
            int minute = initializer.Minute;
            int second = initializer.Second;
            long ticks = 0;
            string dmtf = dmtfDate;
            System.DateTime datetime = System.DateTime.MinValue;
            string tempString = string.Empty;
            // Null, empty and wrong-length strings each throw ArgumentOutOfRangeException without
            // a message. Only exactly 25 characters pass: 14 digits of date and time, a dot, 6
            // digits of microseconds, a sign and 3 digits of offset minutes.
            if ((dmtf == null)) {
                throw new System.ArgumentOutOfRangeException();
            }
            if ((dmtf.Length == 0)) {
                throw new System.ArgumentOutOfRangeException();
            }
            if ((dmtf.Length != 25)) {
                throw new System.ArgumentOutOfRangeException();
            }
            try {
                // Parts are read at fixed positions: 0–3 year, 4–5 month, 6–7 day, 8–9 hour, 10–11
                // minute and 12–13 second. Position 14, the dot, is never read.
                tempString = dmtf.Substring(0, 4);
                if (("****" != tempString)) {
                    year = int.Parse(tempString);
                }
                tempString = dmtf.Substring(4, 2);
                if (("**" != tempString)) {
                    month = int.Parse(tempString);
                }
                tempString = dmtf.Substring(6, 2);
                if (("**" != tempString)) {
                    day = int.Parse(tempString);
                }
                tempString = dmtf.Substring(8, 2);
                if (("**" != tempString)) {
                    hour = int.Parse(tempString);
                }
                tempString = dmtf.Substring(10, 2);
                if (("**" != tempString)) {
                    minute = int.Parse(tempString);
                }
                tempString = dmtf.Substring(12, 2);
                if (("**" != tempString)) {
                    second = int.Parse(tempString);
                }
                // Positions 15–20 hold microseconds. One microsecond is 10 ticks, so "000250"
                // becomes 2500 ticks.
                tempString = dmtf.Substring(15, 6);
                if (("******" != tempString)) {
                    ticks = (long.Parse(tempString) * ((long)(10)));
                }
                // int.Parse accepts a sign, so a field such as "-1" parses. Negative parts are
                // rejected here.
                if (((((((((year < 0) 
                            || (month < 0)) 
                            || (day < 0)) 
                            || (hour < 0)) 
                            || (minute < 0)) 
                            || (minute < 0)) 
                            || (second < 0)) 
                            || (ticks < 0))) {
                    throw new System.ArgumentOutOfRangeException();
                }
            }
            catch (System.Exception e) {
                // Any failure inside the try, including a FormatException from a non-digit and the
                // throw just above, is rethrown as ArgumentOutOfRangeException carrying the
                // original message.
                throw new System.ArgumentOutOfRangeException(null, e.Message);
            }
            // Milliseconds are passed as 0 because the sub-second part is added as ticks on the
            // next line. A part out of range, such as month 13, makes this constructor throw
            // outside the try.
            datetime = new System.DateTime(year, month, day, hour, minute, second, 0);
            datetime = datetime.AddTicks(ticks);
            // Takes the local offset at the parsed moment itself, so daylight saving in force at
            // that moment is taken into account.
            System.TimeSpan tickOffset = System.TimeZone.CurrentTimeZone.GetUtcOffset(datetime);
            int UTCOffset = 0;
            int OffsetToBeAdjusted = 0;
            // 600000000 ticks is one minute (10,000,000 ticks per second times 60), so OffsetMins
            // is the local UTC offset in minutes.
            long OffsetMins = ((long)(tickOffset.Ticks / ((long)(600000000))));
            // Positions 22–24 are the offset digits. "***" means no offset is given, and the value
            // is kept as parsed.
            tempString = dmtf.Substring(22, 3);
            if ((tempString != "***")) {
                // Reads again from position 21 so the sign is included. For example, "-300" parses
                // to -300 and "+060" to 60.
                tempString = dmtf.Substring(21, 4);
                try {
                    UTCOffset = int.Parse(tempString);
                }
                catch (System.Exception e) {
                    throw new System.ArgumentOutOfRangeException(null, e.Message);
                }
                // Shifts the time from the string's offset to the local offset. With a local
                // offset of +120 and a string offset of +060, 60 minutes are added. With a local
                // offset of +060 and a string offset of -300, 360 minutes are added.
                OffsetToBeAdjusted = ((int)(OffsetMins - UTCOffset));
                datetime = datetime.AddMinutes(((double)(OffsetToBeAdjusted)));
            }
            // The result is a local clock time whose DateTimeKind is Unspecified, because the
            // constructor above was given no kind.
            return datetime;
        }
        
        // Konvertiert ein DateTime-Objekt in das Format DmtfDateTime.
        private static string ToDmtfDateTime(System.DateTime date) {
            string dmtfDateTime = string.Empty;
            // Offset of the given moment in the local zone, converted to minutes on the next line
            // with the same divisor as in ToDateTime.
            System.TimeSpan tickOffset = System.TimeZone.CurrentTimeZone.GetUtcOffset(date);
            long OffsetMins = ((long)(tickOffset.Ticks / ((long)(600000000))));
            string UTCString = null;
            // Offsets whose absolute value is above 999 minutes do not fit in three digits, so the
            // date is converted to UTC and written with "+000".
            if ((System.Math.Abs(OffsetMins) > 999)) {
                date = date.ToUniversalTime();
                UTCString = "+000";
            }
            else {
                if ((tickOffset.Ticks >= 0)) {
                    // A non-negative offset is written with a plus sign and padded to three
                    // digits. For example, 60 minutes gives "+060" and 0 gives "+000".
                    UTCString = ("+" + ((long)((tickOffset.Ticks / ((long)(600000000))))).ToString().PadLeft(3, '0'));
                }
                else {
                    // For a negative offset, the minus sign from ToString is dropped so that
                    // padding applies to the digits only. For example, -30 gives "-030" and -300
                    // gives "-300".
                    string strTemp = ((long)(OffsetMins)).ToString();
                    UTCString = ("-" + strTemp.Substring(1, (strTemp.Length - 1)).PadLeft(3, '0'));
                }
            }
            // Each part is padded to a fixed width, so the result has the 25-character layout that
            // ToDateTime reads. For example, month 3 becomes "03".
            string dmtfTime = date.Year.ToString().PadLeft(4, '0');
            dmtfTime = (dmtfTime + date.Month.ToString().PadLeft(2, '0'));
            dmtfTime = (dmtfTime + date.Day.ToString().PadLeft(2, '0'));
            dmtfTime = (dmtfTime + date.Hour.ToString().PadLeft(2, '0'));
            dmtfTime = (dmtfTime + date.Minute.ToString().PadLeft(2, '0'));
            dmtfTime = (dmtfTime + date.Second.ToString().PadLeft(2, '0'));
            dmtfTime = (dmtfTime + ".");
            // The same moment cut to whole seconds. The tick difference between the two is the
            // fractional second.
            System.DateTime dtTemp = new System.DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second, 0);
            // Ticks times 1000 divided by 10000 equals ticks divided by 10, which is microseconds.
            // For example, 2500 ticks give 250, written as "000250" after padding.
            long microsec = ((long)((((date.Ticks - dtTemp.Ticks) 
                        * ((double)(1000))) 
                        / ((long)(10000)))));
            string strMicrosec = ((long)(microsec)).ToString();
            if ((strMicrosec.Length > 6)) {
                strMicrosec = strMicrosec.Substring(0, 6);
            }
            dmtfTime = (dmtfTime + strMicrosec.PadLeft(6, '0'));
            // The offset goes last, so the total is 14 + 1 + 6 + 4 = 25 characters.
            dmtfTime = (dmtfTime + UTCString);
            return dmtfTime;
        }
        
        // Entfernen Sie die Zuweisung von Eigenschaftswert für 'Label'-Eigenschaft"
        private void ResetLabel() {
            _curObj["Label"] = null;
            if (((_isEmbedded == false) 
                        && (_autoCommitProp == true))) {
                _privateLateBoundObject.Put();
            }
        }
        
        // Variablenzuweisungen und Konfiguration vor allen anderen Vorgängen
        private void Initialize() {
            // Every constructor runs this, either directly or through InitializeObject, before any
            // class check. A new wrapper therefore starts in late-bound mode with AutoCommit on.
            _autoCommitProp = true;
            _isEmbedded = false;
        }
        
        // Konstruieren Sie den Pfad von Schlüsseleigenschaften, falls vorhanden
        private static string ConstructPath(string keyDeviceID) {
            // Namespace and class are fixed. Only the key changes, and it is placed between double
            // quotes exactly as given.
            string strPath = "ROOT\\CIMV2:Win32_Volume";
            strPath = (strPath + string.Concat(".DeviceID=", (string.Concat("\"", (keyDeviceID + "\"")))));
            return strPath;
        }
        
        // Übernehmen Sie die Variablenneuinitialisierung
        private void InitializeObject(ManagementScope mgmtScope, ManagementPath path, ObjectGetOptions getOptions) {
            // Resets the mode and the AutoCommit flag before anything can throw.
            Initialize();
            // The class is checked only when a path is given. A null path yields an unbound object
            // that is not checked.
            if (((path != null) 
                        && (CheckIfProperClass(mgmtScope, path, getOptions) != true))) {
                throw new ArgumentException("Der Klassenname stimmt nicht überein.");
            }
            // The wrapper's object is created here, separate from any object the class check may
            // have bound for the same path. The library fetches it lazily, on the first property
            // read or method call.
            _privateLateBoundObject = new ManagementObject(mgmtScope, path, getOptions);
            _privateSystemProperties = new ManagementSystemProperties(_privateLateBoundObject);
            // From here on, all property reads and writes go through _curObj.
            _curObj = _privateLateBoundObject;
        }
        
        // Durchsucht die Verwaltung nach einer Sammlung von Volume-Instanzen
        public static VolumeCollection GetInstances() {
            // Enumerates every instance in the resolved scope, with all properties.
            return GetInstances(null, null, null);
        }
        
        // Durchsucht die Verwaltung nach einer Sammlung von Volume-Instanzen
        public static VolumeCollection GetInstances(string condition) {
            // condition is the text of a WQL WHERE clause and is passed unchanged into a
            // SelectQuery.
            return GetInstances(null, condition, null);
        }
        
        // Durchsucht die Verwaltung nach einer Sammlung von Volume-Instanzen
        public static VolumeCollection GetInstances(string[] selectedProperties) {
            // When selectedProperties is null, all properties are read. When properties are
            // listed, any left out read as null, false or 0 in the getters.
            return GetInstances(null, null, selectedProperties);
        }
        
        // Durchsucht die Verwaltung nach einer Sammlung von Volume-Instanzen
        public static VolumeCollection GetInstances(string condition, string[] selectedProperties) {
            return GetInstances(null, condition, selectedProperties);
        }
        
        // Durchsucht die Verwaltung nach einer Sammlung von Volume-Instanzen
        public static VolumeCollection GetInstances(ManagementScope mgmtScope, EnumerationOptions enumOptions) {
            // Scope resolution: the argument first, then StaticScope, and otherwise a new scope on
            // ROOT\CIMV2. A new ManagementScope points at the local machine by default.
            if ((mgmtScope == null)) {
                if ((_statMgmtScope == null)) {
                    mgmtScope = new ManagementScope();
                    mgmtScope.Path.NamespacePath = "root\\CIMV2";
                }
                else {
                    mgmtScope = _statMgmtScope;
                }
            }
            ManagementPath pathObj = new ManagementPath();
            pathObj.ClassName = "Win32_Volume";
            pathObj.NamespacePath = "root\\CIMV2";
            // Enumerates through the class object instead of a query, so no condition or property
            // filter applies here.
            ManagementClass clsObject = new ManagementClass(mgmtScope, pathObj, null);
            if ((enumOptions == null)) {
                enumOptions = new EnumerationOptions();
                // Only default options get EnsureLocatable. Options passed by the caller are used
                // as they are, even if they leave it off.
                enumOptions.EnsureLocatable = true;
            }
            // Each enumerated instance carries a path when EnsureLocatable is on, so Put and
            // method calls on it can locate the instance later.
            return new VolumeCollection(clsObject.GetInstances(enumOptions));
        }
        
        // Durchsucht die Verwaltung nach einer Sammlung von Volume-Instanzen
        public static VolumeCollection GetInstances(ManagementScope mgmtScope, string condition) {
            return GetInstances(mgmtScope, condition, null);
        }
        
        // Durchsucht die Verwaltung nach einer Sammlung von Volume-Instanzen
        public static VolumeCollection GetInstances(ManagementScope mgmtScope, string[] selectedProperties) {
            return GetInstances(mgmtScope, null, selectedProperties);
        }
        
        // Durchsucht die Verwaltung nach einer Sammlung von Volume-Instanzen
        public static VolumeCollection GetInstances(ManagementScope mgmtScope, string condition, string[] selectedProperties) {
            if ((mgmtScope == null)) {
                if ((_statMgmtScope == null)) {
                    mgmtScope = new ManagementScope();
                    mgmtScope.Path.NamespacePath = "root\\CIMV2";
                }
                else {
                    mgmtScope = _statMgmtScope;
                }
            }
            // The condition and the selected properties go into a SelectQuery on Win32_Volume.
            // Null for either one means no WHERE clause or all properties.
            ManagementObjectSearcher ObjectSearcher = new ManagementObjectSearcher(mgmtScope, new SelectQuery("Win32_Volume", condition, selectedProperties));
            EnumerationOptions enumOptions = new EnumerationOptions();
            enumOptions.EnsureLocatable = true;
            // Callers cannot pass options to this overload. EnsureLocatable is always set, so the
            // results can be written back and used for method calls.
            ObjectSearcher.Options = enumOptions;
            return new VolumeCollection(ObjectSearcher.Get());
        }
        
        // Erstellt eine neue Volume-Instanz
        [Browsable(true)]
        public static Volume CreateInstance() {
            ManagementScope mgmtScope = null;
            // Falls back to StaticScope and then to a new scope on the class namespace, like
            // GetInstances.
            if ((_statMgmtScope == null)) {
                mgmtScope = new ManagementScope();
                mgmtScope.Path.NamespacePath = _createdWmiNamespace;
            }
            else {
                mgmtScope = _statMgmtScope;
            }
            ManagementPath mgmtPath = new ManagementPath(_createdClassName);
            ManagementClass tmpMgmtClass = new ManagementClass(mgmtScope, mgmtPath, null);
            // ManagementClass.CreateInstance returns an unsaved ManagementObject, so the
            // late-bound constructor wraps it. Nothing exists in WMI until Put is called through
            // CommitObject or an auto-committing setter.
            return new Volume(tmpMgmtClass.CreateInstance());
        }
        
        // Überträgt die Änderungen des Verwaltungsobjekts in den tatsächlichen verwalteten Bereich.
        [Browsable(true)]
        public void CommitObject() {
            // Does nothing in embedded mode. With AutoCommit on, the setters have usually sent
            // each change already, so this matters mostly when AutoCommit is false.
            if ((_isEmbedded == false)) {
                _privateLateBoundObject.Put();
            }
        }
        
        // Überträgt die Änderungen des Verwaltungsobjekts in den tatsächlichen verwalteten Bereich.
        [Browsable(true)]
        public void CommitObject(PutOptions putOptions) {
            if ((_isEmbedded == false)) {
                // putOptions is passed straight to Put, for example to control how the write is
                // carried out.
                _privateLateBoundObject.Put(putOptions);
            }
        }
        
        [Browsable(true)]
        public void Delete() {
            // Removes the instance through the bound ManagementObject.
            _privateLateBoundObject.Delete();
        }

        // Die '_AddMountPoint' - Methode.
        public System.Nullable<uint> AddMountPoint(string Directory) {
            // Each instance method wrapper follows the same pattern. In embedded mode it returns
            // null without contacting WMI. Otherwise it fills the input parameters by name,
            // invokes the method and converts ReturnValue.
            if ((_isEmbedded == false)) {
                ManagementBaseObject inParams = null;
                // GetMethodParameters returns an object that holds the method's input parameters.
                // Each one is set by its WMI name before InvokeMethod.
                inParams = _privateLateBoundObject.GetMethodParameters("AddMountPoint");
                inParams["Directory"] = Directory;
                ManagementBaseObject outParams = _privateLateBoundObject.InvokeMethod("AddMountPoint", inParams, null);
                // ReturnValue is converted to uint. What each code means is defined by the WMI
                // method, and 0 is not checked here.
                return System.Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
            }
            else {
                return ((System.Nullable<uint>)(null));
            }
        }
        
        // Die '_Chkdsk' - Methode.
        public System.Nullable<uint> Chkdsk(bool fixErrors, bool forceDismount, bool okToRunAtBootUp, bool recoverBadSectors, bool skipFolderCycle, bool vigorousIndexCheck) {
            if ((_isEmbedded == false)) {
                ManagementBaseObject inParams = null;
                // The six flags are copied into parameters with the same names, in the order the
                // method signature lists them.
                inParams = _privateLateBoundObject.GetMethodParameters("Chkdsk");
                inParams["FixErrors"] = fixErrors;
                inParams["ForceDismount"] = forceDismount;
                inParams["OkToRunAtBootUp"] = okToRunAtBootUp;
                inParams["RecoverBadSectors"] = recoverBadSectors;
                inParams["SkipFolderCycle"] = skipFolderCycle;
                inParams["VigorousIndexCheck"] = vigorousIndexCheck;
                ManagementBaseObject outParams = _privateLateBoundObject.InvokeMethod("Chkdsk", inParams, null);
                return System.Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
            }
            else {
                return ((System.Nullable<uint>)(null));
            }
        }
        
        // Die '_Defrag' - Methode.
        public System.Nullable<uint> Defrag(bool force, out DefragAnalysis defragAnalysis) {
            if ((_isEmbedded == false)) {
                // Here the parameter object is fetched in one step. It is filled the same way as
                // in AddMountPoint.
                ManagementBaseObject inParams = _privateLateBoundObject.GetMethodParameters("Defrag");
                inParams["Force"] = force;
                ManagementBaseObject outParams = _privateLateBoundObject.InvokeMethod("Defrag", inParams, null);
                // The DefragAnalysis output is an embedded object and is wrapped in the
                // DefragAnalysis type. C# requires the out parameter to be set on both branches.
                defragAnalysis = new DefragAnalysis(((ManagementBaseObject)(outParams.Properties["DefragAnalysis"].Value)));
                return System.Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
            }
            else {
                defragAnalysis = null;
                return ((System.Nullable<uint>)(null));
            }
        }
        
        // Die '_DefragAnalysis' - Methode.
        public System.Nullable<uint> DefragAnalysis(out DefragAnalysis defragAnalysis, out bool defragRecommended) {
            if ((_isEmbedded == false)) {
                ManagementBaseObject inParams = null;
                // The WMI method takes no input, so inParams stays null and only outputs are read.
                ManagementBaseObject outParams = _privateLateBoundObject.InvokeMethod("DefragAnalysis", inParams, null);
                defragAnalysis = new DefragAnalysis(((ManagementBaseObject)(outParams.Properties["DefragAnalysis"].Value)));
                // DefragRecommended goes through Convert.ToBoolean, so a null output becomes
                // false.
                defragRecommended = System.Convert.ToBoolean(outParams.Properties["DefragRecommended"].Value);
                return System.Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
            }
            else {
                // The embedded branch still has to assign both out parameters. It uses null and
                // false, which match the missing-value defaults elsewhere.
                defragAnalysis = null;
                defragRecommended = false;
                return ((System.Nullable<uint>)(null));
            }
        }
        
        // Die '_Dismount' - Methode.
        public System.Nullable<uint> Dismount(bool force, bool permanent) {
            if ((_isEmbedded == false)) {
                ManagementBaseObject inParams = null;
                // force and permanent are passed through as the Force and Permanent parameters.
                inParams = _privateLateBoundObject.GetMethodParameters("Dismount");
                inParams["Force"] = force;
                inParams["Permanent"] = permanent;
                ManagementBaseObject outParams = _privateLateBoundObject.InvokeMethod("Dismount", inParams, null);
                return System.Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
            }
            else {
                return ((System.Nullable<uint>)(null));
            }
        }
        
        // Die '_ExcludeFromAutoChk' - Methode.
        public static uint ExcludeFromAutoChk(string[] volume) {
            // A static call runs the method on the class, not on an instance. The scope is
            // StaticScope as it is, without the fallback that CreateInstance uses.
            ManagementPath mgmtPath = new ManagementPath(_createdClassName);
            ManagementClass tmpMgmtClass = new ManagementClass(_statMgmtScope, mgmtPath, null);
            ManagementBaseObject inParams = null;
            inParams = tmpMgmtClass.GetMethodParameters("ExcludeFromAutoChk");
            // The array of volume names is passed unchanged as the Volume parameter.
            inParams["Volume"] = volume;
            ManagementBaseObject outParams = tmpMgmtClass.InvokeMethod("ExcludeFromAutoChk", inParams, null);
            return System.Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
        }
        
        // Die '_Format' - Methode.
        public System.Nullable<uint> Format(uint clusterSize, bool enableCompression, string fileSystem, string label, bool quickFormat, uint version) {
            if ((_isEmbedded == false)) {
                // The six arguments are mapped one to one onto parameters with the same names.
                // clusterSize and version keep their uint type.
                ManagementBaseObject inParams = _privateLateBoundObject.GetMethodParameters("Format");
                inParams["ClusterSize"] = clusterSize;
                inParams["EnableCompression"] = enableCompression;
                inParams["FileSystem"] = fileSystem;
                inParams["Label"] = label;
                inParams["QuickFormat"] = quickFormat;
                inParams["Version"] = version;
                ManagementBaseObject outParams = _privateLateBoundObject.InvokeMethod("Format", inParams, null);
                return System.Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
            }
            else {
                return ((System.Nullable<uint>)(null));
            }
        }
        
        // Die '_Mount' - Methode.
        public System.Nullable<uint> Mount() {
            if ((_isEmbedded == false)) {
                ManagementBaseObject inParams = null;
                // The WMI method takes no input, so inParams stays null.
                ManagementBaseObject outParams = _privateLateBoundObject.InvokeMethod("Mount", inParams, null);
                return System.Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
            }
            else {
                return ((System.Nullable<uint>)(null));
            }
        }
        
        // Die '_Reset' - Methode.
        public System.Nullable<uint> Reset() {
            if ((_isEmbedded == false)) {
                ManagementBaseObject inParams = null;
                // Like Mount, this takes no input, and only ReturnValue is read.
                ManagementBaseObject outParams = _privateLateBoundObject.InvokeMethod("Reset", inParams, null);
                return System.Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
            }
            else {
                return ((System.Nullable<uint>)(null));
            }
        }
        
        // Die '_ScheduleAutoChk' - Methode.
        public static uint ScheduleAutoChk(string[] volume) {
            // Runs against the class with StaticScope as it is, like ExcludeFromAutoChk.
            ManagementPath mgmtPath = new ManagementPath(_createdClassName);
            ManagementClass tmpMgmtClass = new ManagementClass(_statMgmtScope, mgmtPath, null);
            ManagementBaseObject inParams = null;
            inParams = tmpMgmtClass.GetMethodParameters("ScheduleAutoChk");
            inParams["Volume"] = volume;
            ManagementBaseObject outParams = tmpMgmtClass.InvokeMethod("ScheduleAutoChk", inParams, null);
            return System.Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
        }
        
        // Die '_SetPowerState' - Methode.
        public System.Nullable<uint> SetPowerState(ushort powerState, System.DateTime time) {
            if ((_isEmbedded == false)) {
                ManagementBaseObject inParams = _privateLateBoundObject.GetMethodParameters("SetPowerState");
                // powerState keeps its ushort type when stored as the PowerState parameter.
                inParams["PowerState"] = powerState;
                // The time is converted with ToDmtfDateTime into a 25-character DMTF string that
                // carries the local offset, or UTC with +000 when the offset is too large for
                // three digits.
                inParams["Time"] = ToDmtfDateTime(time);
                ManagementBaseObject outParams = _privateLateBoundObject.InvokeMethod("SetPowerState", inParams, null);
                return System.Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
            }
            else {
                return ((System.Nullable<uint>)(null));
            }
        }
    }
}
