using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using System.Text;
using System.Xml;
using System.Globalization;
using Evrefen.Common;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.Office.Data {
    /// <summary>
    /// Nimmt alle Angaben für die Anhänge im Office-Programm auf.
    /// </summary>
    [Serializable]
    public sealed class Attachment {
        /// <summary>
        /// Tritt ein, wenn sich Attribute der Instanz ändern.
        /// </summary>
        public static event EventHandler Changed;

        #region Felder

        private string _extension;
        private string _description;
        private bool _isblocked;
        #endregion

        #region Eigenschaften

        /// <summary>
        /// Gibt die Erweiterung dieser Instanz zurück.
        /// </summary>
        public string Extension { get { return _extension; } }

        /// <summary>
        /// Gibt die Beschreibung dieser Instanz zurück oder legt sie fest.
        /// </summary>
        public string Description { get { return _description; } set { _description = value; } }

        /// <summary>
        /// Gibt den Blockade-Status dieser Instanz zurück oder legt ihn fest.
        /// </summary>
        public bool IsBlocked { get { return _isblocked; } set { _isblocked = value; } }
        #endregion

        /// <summary>
        /// Setzt das Ereignis Changed ab
        /// </summary>
        internal static void OnChanged(EventArgs e) {
            if(!ReferenceEquals(Changed, null)) {
                System.Delegate[] invocationList = Changed.GetInvocationList();
                for(int index = 0; index < invocationList.Length; index++) {
                    System.ComponentModel.ISynchronizeInvoke syncer = invocationList[index].Target as System.ComponentModel.ISynchronizeInvoke;
                    try {
                        if(!ReferenceEquals(syncer, null) && syncer.InvokeRequired) {
                            // The event is static, so the sender is always null.
                            syncer.Invoke(invocationList[index], new object[] { null, e });
                        }
                        else {
                            invocationList[index].DynamicInvoke(null, e);
                        }
                    }
                    catch {
                        // Ignore catch!
                    }
                }
            }
        }

        /// <summary>
        /// Private leerer Konstruktor, öffentliche Instanzierung duch die statische Read()-Methode.
        /// </summary>
        private Attachment() {
        }

        /// <summary>
        /// Liest alle Anhänge die zum Office-Programm gehören.
        /// </summary>
        /// <returns>Array mit allen Anhängen.</returns>
        ///<remarks>
        ///     mögliche extensions ::== bat|btm|cmd|cpl|exe|hta|inf|reg|vbe|vbs|wms|wsb|wsc|wsf|wsh
        ///     siehe "commdlg.h" (http://msdn2.microsoft.com/en-us/library/ms938093.aspx). Hier können Erweiterungen
        ///     hinzugefügt bzw. entfernt werden.
        ///</remarks>
        public static Attachment[] Read(IOfficeComponent component) {
            object obj = null;
            Attachment att = null;
            Stream stream = null;
            bool isBlocked = false;
            if(component == null) {
                throw new System.NullReferenceException(strings.T90005);
            }
            // Only Outlook with major version 10 or higher is supported; anything else throws
            // before any registry access.
            if(component.Version.Major < 10 || component.VersionReader.Product != OfficeProducts.Outlook) {
                throw new System.NotSupportedException(string.Format(CultureInfo.CurrentCulture, strings.T90002, component.VersionReader.FullAppName));
            }
            List<Attachment> attList = new List<Attachment>();
            try {
                // Level1Remove holds the unblocked extensions separated by semicolons; a missing
                // value means every listed type counts as blocked.
                obj = component.RegFunctions.GetRegistryValue(Registry.CurrentUser, component.RegistrySettingsPath + @"\Security", "Level1Remove");
                stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Evrefen.Office.attachments.xml");
                if(!ReferenceEquals(stream, null)) {
                    XmlDocument doc = new XmlDocument();
                    // External entity and DTD resolution is disabled for the embedded XML.
                    doc.XmlResolver = null;
                    doc.Load(stream);
                    // The extension list is chosen by the two-letter UI language; when that
                    // language has no node, indexing [0] throws and the catch below returns an
                    // empty array.
                    foreach(XmlNode node in doc.SelectNodes(string.Format(CultureInfo.CurrentCulture, "//root/{0}/extensions", CultureInfo.CurrentCulture.TwoLetterISOLanguageName))[0].ChildNodes) {
                        if(!ReferenceEquals(obj, null)) {
                            // This is a substring match, not a token match: with "exe;bat"
                            // present, an extension "ex" would also count as unblocked.
                            if(obj.ToString().IndexOf(node.Attributes["extension"].Value, StringComparison.InvariantCultureIgnoreCase) != -1) {
                                isBlocked = false;
                            }
                            else {
                                isBlocked = true;
                            }
                        }
                        else {
                            isBlocked = true;
                        }
                        att = new Attachment();
                        att._extension = node.Attributes["extension"].Value;
                        att._description = node.Attributes["description"].Value;
                        att._isblocked = isBlocked;
                        attList.Add(att);
                    }
                    stream.Close();
                    stream = null;
                }
            }
            catch {
                // Ignore catch!
            }
            return attList.ToArray();
        }

        /// <summary>
        /// Speichert die Anhang-Einstellungen.
        /// </summary>
        /// <param name="attArray">Anzusetzende Attrubute.</param>
        ///<remarks>
        ///     siehe "commdlg.h" (http://msdn2.microsoft.com/en-us/library/ms938093.aspx)
        ///     Es können Attribute zwar über die statische Instanz abgefragt werden
        ///     konnten aber nicht mehr gesetzt werden.
        ///</remarks>
        public static void Save(IOfficeComponent component, Attachment[] attArray) {
            StringBuilder strbld = null;
            try {
                // These throws land in the catch below and are only logged; the caller gets no
                // exception.
                if(component == null) {
                    throw new System.NullReferenceException(strings.T90005);
                }
                if(attArray == null) {
                    throw new System.NullReferenceException(Evrefen.Office.strings.T90008);
                }
                strbld = new StringBuilder();
                foreach(Attachment att in attArray) {
                    // Only unblocked extensions are stored, mirroring Read: blocked = absent from
                    // Level1Remove.
                    if(!att.IsBlocked) {
                        strbld.Append(att.Extension);
                        strbld.Append(";");
                    }
                }
                if(strbld.Length > 0) {
                    // Drops the trailing separator: "exe;bat;" becomes "exe;bat".
                    strbld.Remove(strbld.Length - 1, 1);
                    component.RegFunctions.SetRegistryValue(Registry.CurrentUser, component.RegistrySettingsPath + @"\Security", "Level1Remove", strbld.ToString());
                }
                else {
                    // Nothing unblocked means the value is deleted instead of being written empty,
                    // so Read then treats every type as blocked.
                    component.RegFunctions.DelRegistryValue(Registry.CurrentUser, component.RegistrySettingsPath + @"\Security", "Level1Remove");
                }
                // Changed fires even when the registry call returned false, because its result is
                // not checked.
                OnChanged(EventArgs.Empty);
            }
            catch(Exception exc) {
                Trace.WriteLine(null, TraceLevel.Error, exc);
            }
        }

        /// <summary>
        /// Gibt den Inhalt der Instanz als Zeichenkette zurück.
        /// </summary>
        public override string ToString() {
            return string.Format("{0}; {1}; {2}", _extension, _isblocked, _description);
        }
    }
}
