/*
 * Lists and deletes the entries an Office component keeps under its Resiliency registry settings:
 * disabled items, document recovery entries and startup items. Each category is read from the
 * current user hive and from the Terminal Server install copy under the local machine hive. The
 * three Get methods turn registry entries into ItemData objects, decoding each stored byte value
 * through a shared regular expression into readable text. Remove walks the categories whose flags
 * are set and asks each ItemData to delete its key using the component's registry functions. A
 * successful deletion raises the item's internal Removed event, which this class relays as its own
 * Removed event, marshalled to a subscriber's thread where needed.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace Evrefen.Office.Data
{
    /// <summary>
    /// Provides data for the disabled items found in the office components settings
    /// </summary>
    [Serializable]
    public sealed class DisabledElements
    {
        /// <summary>
        /// Backing delegate for the public Removed event; OnRemoved reads it once into a local
        /// before invoking.
        /// </summary>
        event EventHandler _removed;

        /// <summary>
        /// Category flags read by Remove. All three default to false, so Remove on a new instance
        /// deletes nothing until a flag is set, while RemoveAll sets all three.
        /// </summary>
        bool _disableditems;
        bool _documentrecovery;
        bool _startupitems;

        /// <summary>
        /// Not serialized, so after deserialization this field is null and any member that reads
        /// RegFunctions or the registry settings path would fail.
        /// </summary>
        [NonSerialized]
        IOfficeComponent _componentbase;

        /// <summary>
        /// Shared by every instance and built on first use by ItemNameParser.
        /// </summary>
        [NonSerialized]
        static Regex _itemNameParser;

        /// <summary>
        /// Occurs when one disabled items is removed
        /// </summary>
        public event EventHandler Removed
        {
            add { _removed += value; }
            remove { _removed -= value; }
        }

        #region Public Properties
        /// <summary>
        /// Forwards to the component's registry helper; every registry read in this class goes
        /// through it.
        /// </summary>
        Evrefen.Common.RegistryLib.RegistryFunctions RegFunctions
        {
            get
            {
                return _componentbase.RegFunctions;
            }
        }

        /// <summary>
        /// Gets or sets if the disabled items are removed when the remove method is called
        /// </summary>
        public bool DisabledItems
        {
            get
            {
                return _disableditems;
            }
            set
            {
                _disableditems = value;
            }
        }

        /// <summary>
        /// Gets or sets if the document recovery items are removed when the remove
        /// method is called.
        /// </summary>
        public bool DocumentRecovery
        {
            get
            {
                return _documentrecovery;
            }
            set
            {
                _documentrecovery = value;
            }
        }

        /// <summary>
        /// Gets or sets if the startup folders are removed when the remove method is called
        /// </summary>
        public bool StartupItems
        {
            get
            {
                return _startupitems;
            }
            set
            {
                _startupitems = value;
            }
        }

        /// <summary>
        /// Gets all document recovery data
        /// </summary>
        public ItemData[] DocumentRecoveryDatas
        {
            get
            {
                // Each read of this property queries the registry again and returns new ItemData
                // objects, each subscribed to this instance; the two properties below behave the
                // same way.
                return GetDocumentRecovery();
            }
        }

        /// <summary>
        /// Gets all disabled items datas
        /// </summary>
        public ItemData[] DisabledItemsDatas
        {
            get
            {
                return GetDisabledItems();
            }
        }

        /// <summary>
        /// Gets all startup items data
        /// </summary>
        public ItemData[] StartupItemsDatas
        {
            get
            {
                return GetStartupItems();
            }
        }
        #endregion

        #region Static Members
        static Regex ItemNameParser
        {
            get
            {
                // IgnoreCase lets the [a-z] classes also match upper case letters, and Compiled
                // trades a slower first construction for faster matching on later calls.
                if (_itemNameParser == null)
                    _itemNameParser = new Regex(@"(?<Name>[a-z0-9\\.\s_\-\{\}\[\]]{5,90})|(?<DLL>[a-z]{1}:\\[\w\\.\s()\{\}\[\]_-~+$§']+.dll)|(?<EXE>[a-z]{1}:\\[\w\\.\s()\{\}\[\]_-~+$§']+.exe)|(?<TmpFile>[a-z]{1}:\\[\w\\.\s()\{\}\[\]_-~+$§']+.tmp)|(?<File>[a-z]{1}:\\[\w\\.\s()\{\}\[\]_-~+$§']+.[a-zA-Z]{3})", RegexOptions.Singleline | RegexOptions.Compiled | RegexOptions.IgnoreCase);
                return _itemNameParser;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Raises the <see cref="Removed"/> event
        /// </summary>
        internal void OnRemoved(EventArgs e)
        {
            // Delegates are immutable, so copying to a local means handlers added or removed
            // during the loop don't change the list being invoked.
            EventHandler ev = _removed;
            if (ev != null)
            {
                //Raise event on the target thread
                foreach (EventHandler cursor in ev.GetInvocationList())
                {
                    // Handlers whose target implements ISynchronizeInvoke, such as Windows Forms
                    // controls, are called through Invoke when the caller is on another thread;
                    // all others run directly on the current thread.
                    System.ComponentModel.ISynchronizeInvoke target = (cursor.Target as System.ComponentModel.ISynchronizeInvoke);
                    // An exception from one handler is caught and discarded so the remaining
                    // handlers still run.
                    try
                    {
                        if (target != null && target.InvokeRequired)
                            target.Invoke(cursor, new object[] { this, e });
                        else
                            cursor(this, e);
                    }
                    catch
                    { }
                }
            }
        }
        #endregion

        /// <summary>
        /// Initializes new instance of the class
        /// </summary>
        internal DisabledElements(IOfficeComponent component)
        {
            // Both checks throw NullReferenceException with resource text; VersionReader is
            // checked although this class only keeps the component and uses its registry members.
            if (component == null)
                throw new NullReferenceException(strings.T90005);

            if (component.VersionReader == null)
                throw new NullReferenceException(strings.T90000);

            this._componentbase = component;
        }

        /// <summary>
        /// Removes the disabled items of the specified types
        /// </summary>
        public bool Remove()
        {
            // Each call overwrites removed, so the result is that of the last item processed
            // across all enabled categories; it stays false when no flag is set or no items are
            // found.
            bool removed = false;

            if (DisabledItems)
            {
                // Items are read fresh here, so deletion applies to what is in the registry at
                // call time.
                foreach (ItemData itm in DisabledItemsDatas)
                {
                    removed = itm.Remove(_componentbase);
                }
            }

            if (DocumentRecovery)
            {
                foreach (ItemData itm in DocumentRecoveryDatas)
                {
                    removed = itm.Remove(_componentbase);
                }
            }

            if (StartupItems)
            {
                foreach (ItemData itm in StartupItemsDatas)
                {
                    removed = itm.Remove(_componentbase);
                }
            }

            return removed;
        }

        /// <summary>
        /// Removes all disabled items from the specified component
        /// </summary>
        public static bool RemoveAll(IOfficeComponent component)
        {
            // The same checks run again in the constructor and in each ItemData.Remove call.
            if (component == null)
                throw new NullReferenceException(strings.T90005);

            if (component.VersionReader == null)
                throw new NullReferenceException(strings.T90000);

            DisabledElements disabled = new DisabledElements(component);
            // Fields are set directly rather than through the properties; the effect is the same
            // since the setters only assign.
            disabled._disableditems = true;
            disabled._documentrecovery = true ;
            disabled._startupitems = true;

            return disabled.Remove();
        }

        #region Data Methods
        private ItemData[] GetDisabledItems()
        {
            //The registry keylist with the disabled items
            Evrefen.Common.RegistryLib.RegKeyList regkeylist = null;
            //The list with all data
            List<ItemData> items = new List<ItemData>();
            //The disabled item encrypted data
            String disableditem = null;
            //The current item data
            ItemData itm = null;

            //Load the disabled items
            regkeylist = RegFunctions.GetRegistryValues(Registry.CurrentUser, _componentbase.RegistrySettingsPath + @"\Resiliency\DisabledItems", false, true);
            // The local machine list is appended to the current user list when that exists;
            // otherwise it becomes the list, so regkeylist is null only if neither read returns a
            // list.
            if (regkeylist != null)
                regkeylist.AddRange(RegFunctions.GetRegistryValues(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Terminal Server\Install\" + _componentbase.RegistrySettingsPath + @"\Resiliency\DisabledItems", false, true));
            else
                regkeylist = RegFunctions.GetRegistryValues(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Terminal Server\Install\" + _componentbase.RegistrySettingsPath + @"\Resiliency\DisabledItems", false, true);

            if (regkeylist != null)
                foreach (Evrefen.Common.RegistryLib.RegKey regKey in regkeylist)
                {
                    // Each value under DisabledItems becomes one item, provided its data decodes
                    // to text.
                    if (regKey.KeyValue != null)
                    {
                        disableditem = DecryptDisabledItem(regKey.KeyValue as byte[]);
                        
                        if (disableditem != null)
                        {
                            itm = new ItemData();
                            itm.Removed += new EventHandler(itm_Removed);
                            itm.FileName = disableditem;
                            // ID is the value name; RegKey keeps the whole entry so
                            // ItemData.Remove can use its MainKey and SubKey later.
                            itm.ID = regKey.KeyName;
                            itm.RegKey = regKey;

                            items.Add(itm);
                        }
                    }
                }

            // The list is cleared once its entries are copied into ItemData objects; the returned
            // array holds only those objects.
            if (regkeylist != null)
                regkeylist.Clear();

            regkeylist = null;

            return items.ToArray();
        }

        /// <summary>
        /// Unlike disabled items, document recovery entries are subkeys, each read for a value
        /// named after the subkey itself.
        /// </summary>
        private ItemData[] GetDocumentRecovery()
        {
            //The regkey list with the document recovery items
            Evrefen.Common.RegistryLib.RegKeyList regkeylist = null;
            //The list with all data
            List<ItemData> items = new List<ItemData>();
            //The document recovery item encrypted data
            String docRecItem = null;
            //The current item data
            ItemData itm = null;
            //The temporary registrykey value
            object valKeyValue = null;

            //Load the document recovery items
            regkeylist = RegFunctions.GetRegistrySubKeyNamesList(Registry.CurrentUser, _componentbase.RegistrySettingsPath + @"\Resiliency\DocumentRecovery", false, true);
            if (regkeylist != null)
                regkeylist.AddRange(RegFunctions.GetRegistrySubKeyNamesList(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Terminal Server\Install\" + _componentbase.RegistrySettingsPath + @"\Resiliency\DocumentRecovery", false, true));
            else
                regkeylist = RegFunctions.GetRegistrySubKeyNamesList(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Terminal Server\Install\" + _componentbase.RegistrySettingsPath + @"\Resiliency\DocumentRecovery", false, true);


            if (regkeylist != null)
                foreach( Evrefen.Common.RegistryLib.RegKey regKey in regkeylist )
            {
                // The value name is the text after the last backslash of the subkey path. For a
                // SubKey ending in "\DocumentRecovery\AB12" the value "AB12" is read; a path with
                // no backslash gives LastIndexOf -1, so Substring(0) uses the whole path.
                valKeyValue = RegFunctions.GetRegistryValue(regKey.MainKey, regKey.SubKey, regKey.SubKey.Substring(regKey.SubKey.LastIndexOf('\\') + 1));

                if (valKeyValue != null)
                {
                    docRecItem = DecryptDisabledItem(valKeyValue as byte[]);

                    if (docRecItem != null)
                    {
                        itm = new ItemData();
                        itm.Removed += new EventHandler(itm_Removed);
                        itm.FileName = docRecItem;
                        // ID is the subkey's last path segment, the same text used as the value
                        // name above.
                        itm.ID = regKey.SubKey.Substring(regKey.SubKey.LastIndexOf('\\') + 1);
                        itm.RegKey = regKey;

                        items.Add(itm);
                    }
                }
                }

            if (regkeylist != null)
                regkeylist.Clear();

            regkeylist = null;

            return items.ToArray();
        }

        /// <summary>
        /// Runs the same steps as GetDocumentRecovery against the StartupItems key.
        /// </summary>
        private ItemData[] GetStartupItems()
        {
            //The regkey list with the startup items
            Evrefen.Common.RegistryLib.RegKeyList regkeylist = null;
            //The list with all data
            List<ItemData> items = new List<ItemData>();
            //The startup item encrypted data
            String startItem = null;
            //The current item data
            ItemData itm = null;
            //The temporary registrykey value
            object valKeyValue = null;

            //Load the startup items
            regkeylist = RegFunctions.GetRegistrySubKeyNamesList(Registry.CurrentUser, _componentbase.RegistrySettingsPath + @"\Resiliency\StartupItems", false, true);
            if (regkeylist != null)
                regkeylist.AddRange(RegFunctions.GetRegistrySubKeyNamesList(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Terminal Server\Install\" + _componentbase.RegistrySettingsPath + @"\Resiliency\StartupItems", false, true));
            else
                regkeylist = RegFunctions.GetRegistrySubKeyNamesList(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Terminal Server\Install\" + _componentbase.RegistrySettingsPath + @"\Resiliency\StartupItems", false, true);


            if (regkeylist != null)
                foreach (Evrefen.Common.RegistryLib.RegKey regKey in regkeylist)
            {
                valKeyValue = RegFunctions.GetRegistryValue(regKey.MainKey, regKey.SubKey, regKey.SubKey.Substring(regKey.SubKey.LastIndexOf('\\') + 1));

                if (valKeyValue != null)
                {
                    startItem = DecryptDisabledItem(valKeyValue as byte[]);

                    if (startItem != null)
                    {
                        itm = new ItemData();
                        itm.Removed += new EventHandler(itm_Removed);
                        itm.FileName = startItem;
                        itm.ID = regKey.SubKey.Substring(regKey.SubKey.LastIndexOf('\\') + 1);
                        itm.RegKey = regKey;

                        items.Add(itm);
                    }
                }
                }

            if (regkeylist != null)
                regkeylist.Clear();

            regkeylist = null;

            return items.ToArray();
        }

        /// <summary>
        /// Turns stored value bytes into display text: decodes them as UTF-16 little-endian via
        /// Encoding.Unicode, then keeps the first match of ItemNameParser.
        /// </summary>
        string DecryptDisabledItem(byte[] disabledItem)
        {
            // GetString runs before the try block, so an exception it raises reaches the caller.
            String str = System.Text.Encoding.Unicode.GetString(disabledItem);

            try
            {
                // Match returns the left-most position where any alternative fits; at that
                // position Name is tried first, so a path group only wins where Name cannot match
                // five or more of its characters.
                Match m = ItemNameParser.Match(str);

                if (m.Success)
                {
                    // Only the group that took part in the match succeeds; the final else and the
                    // no-match branch both yield the T10042 resource text.
                    if (m.Groups["Name"].Success)
                        str = m.Groups["Name"].Value;
                    else if (m.Groups["DLL"].Success)
                        str = m.Groups["DLL"].Value;
                    else if (m.Groups["EXE"].Success)
                        str = m.Groups["EXE"].Value;
                    else if (m.Groups["TmpFile"].Success)
                        str = m.Groups["TmpFile"].Value;
                    else if (m.Groups["File"].Success)
                        str = m.Groups["File"].Value;
                    else
                        str = Evrefen.Office.strings.T10042;
                }
                else
                    str = Evrefen.Office.strings.T10042;
            }
            catch (Exception ex)
            {
                // On a regex error the warning is traced and the decoded text is returned
                // unchanged.
                Common.Trace.WriteLine(null, System.Diagnostics.TraceLevel.Warning, ex);
            }

            return str;
        }
        #endregion

        /// <summary>
        /// Relays an item's successful deletion to this instance's Removed event, passing the same
        /// EventArgs.
        /// </summary>
        private void itm_Removed(object sender, EventArgs e)
        {
            OnRemoved(e);
        }

        /// <summary>
        /// Provides data for one disabled item
        /// </summary>
        [Serializable]
        public sealed class ItemData
        {
            /// <summary>
            /// Only DisabledElements subscribes here, since the Removed event is internal.
            /// </summary>
            event EventHandler _removed;
            string _filename;
            string _id;
            Evrefen.Common.RegistryLib.RegKey _regKey;

            internal event EventHandler Removed
            {
                add { _removed += value; }
                remove { _removed -= value; }
            }

            /// <summary>
            /// Gets or sets the file name of the disabled item
            /// </summary>
            public string FileName
            {
                get
                {
                    return _filename;
                }
                set
                {
                    _filename = value;
                }
            }

            /// <summary>
            /// Gets or sets the ID of the item
            /// </summary>
            public string ID
            {
                get
                {
                    return _id;
                }
                set
                {
                    _id = value;
                }
            }

            /// <summary>
            /// Registry entry the item came from; Remove does nothing when it or its MainKey is
            /// null.
            /// </summary>
            internal Evrefen.Common.RegistryLib.RegKey RegKey
            {
                get
                {
                    return _regKey;
                }
                set
                {
                    _regKey = value;
                }
            }

            /// <summary>
            /// Raises the <see cref="Removed"/> event
            /// </summary>
            public void OnRemoved(EventArgs e)
            {
                // Raises the event on the caller's thread without marshalling; being public, a
                // direct call signals removal even when no key was deleted.
                if (_removed != null)
                    _removed(this, e);
            }

            /// <summary>
            /// Removes this item from the computer
            /// </summary>
            public bool Remove(IOfficeComponent component)
            {
                // Throws the same exceptions as the DisabledElements constructor before touching
                // the registry.
                if (component == null)
                    throw new NullReferenceException(strings.T90005);

                if (component.VersionReader == null)
                    throw new NullReferenceException(strings.T90000);

                bool removed = false;
                try
                {
                    if (RegKey != null && RegKey.MainKey != null)
                    {
                        // Deletes RegKey.SubKey under MainKey through the given component's
                        // helper, passing true as the last argument; the event fires only when
                        // this returns true.
                        removed = component.RegFunctions.DelRegistrySubKeys(RegKey.MainKey, RegKey.SubKey, true);

                        if (removed)
                            OnRemoved(EventArgs.Empty);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception is traced at Error level; removed keeps the value it had, so
                    // an exception raised after a successful delete still returns true.
                    Common.Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
                }

                return removed;
            }
        }
    }
}
