/*
 * Holds the options of a registry search: the search word, whether only key names are matched,
 * case sensitivity, phrase matching, the root hives to search and the subkey to start from. Static
 * helpers return preset hive arrays for MainKeys, whose setter drops null entries and drops hives
 * that overlap another chosen hive.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Diagnostics;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Evrefen.Common.RegistryLib
{
    [Serializable]
    [DebuggerDisplay("SearchWord={SearchWord}; OnlyKeys={OnlyKeys}; CaseSensitiv={CaseSensitiv}; Phrase={Phrase}; StartSubKey={StartSubKey};")]
    public class SearchParams
    {
        private string _searchword;
        private bool _onlykeys;
        private bool _casesensitiv;
        private bool _phrase;
        private RegistryKey[] _mainkeys;
        private string _startsubkey;

        public string SearchWord
        {
            set { _searchword = value; }
            get { return _searchword; }
        }

        public bool OnlyKeys
        {
            set { _onlykeys = value; }
            get { return _onlykeys; }
        }

        public bool CaseSensitiv
        {
            set { _casesensitiv = value; }
            get { return _casesensitiv; }
        }

        public bool Phrase
        {
            set { _phrase = value; }
            get { return _phrase; }
        }

        public RegistryKey[] MainKeys
        {
            set
            {
                // These flags record which of the well-known hives appear in the assigned array.
                bool user = false;
                bool machine = false;
                bool users = false;
                bool classes = false;
                List<RegistryKey> mKeys = null;

                if (value != null)
                {
                    mKeys = new List<RegistryKey>();
                    foreach (RegistryKey r in value)
                    {
                        if (r != null)
                        {
                            mKeys.Add(r);
                            // RegistryKey equality here is by reference to the static Registry
                            // fields, so a separately opened handle to the same hive is kept but
                            // not recognised.
                            if (r == Registry.LocalMachine)
                            {
                                machine = true;
                            }
                            else if (r == Registry.CurrentUser) { user = true; }
                            else if (r == Registry.ClassesRoot) { classes = true; }
                            else if (r == Registry.Users) { users = true; }
                        }
                    }
                    // HKEY_CURRENT_USER is a view of a subkey of HKEY_USERS. Example: {Users,
                    // CurrentUser, null} is stored as {Users}. Duplicates are otherwise kept, and
                    // Remove takes out only one copy.
                    if (users && user)
                    {
                        mKeys.Remove(Registry.CurrentUser);
                    }
                    // ClassesRoot is treated as covered when LocalMachine is also chosen, so
                    // {LocalMachine, ClassesRoot} is stored as {LocalMachine}.
                    if (classes && machine)
                    {
                        mKeys.Remove(Registry.ClassesRoot);
                    }

                    _mainkeys = mKeys.ToArray();
                }
                else
                {
                    // A null array is stored as null, not as an empty array.
                    _mainkeys = value;
                }
            }
            get { return _mainkeys; }
        }

        public string StartSubKey
        {
            set { _startsubkey = value; }
            get { return _startsubkey; }
        }

        /// <summary>
        /// This preset omits CurrentUser and ClassesRoot, whose contents overlap the hives it
        /// includes.
        /// </summary>
        public static RegistryKey[] GetAllMainKeys()
        {
            return new RegistryKey[] { Registry.LocalMachine, Registry.Users, Registry.CurrentConfig };
        }

        public static RegistryKey[] GetUserMainKeys()
        {
            return new RegistryKey[] { Registry.CurrentUser };
        }

        public static RegistryKey[] GetMachineMainKeys()
        {
            return new RegistryKey[] { Registry.LocalMachine };
        }
    }
}
