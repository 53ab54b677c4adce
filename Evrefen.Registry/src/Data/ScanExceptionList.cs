/*
 * Holds two sets of registry scan exceptions: user entries, which are serialized, and application
 * entries, which are read lazily from an embedded XML resource and never serialized.
 * CompleteScanExceptionList merges them into a fresh list with application entries first. The Add
 * overloads only ever touch the user list, each with its own duplicate check.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Reflection;
using System.Xml;
using Evrefen.Common;
using Evrefen.Common.RegistryLib;

namespace Evrefen.Registry.Data
{
    [Serializable]
    [XmlInclude(typeof(ScanExceptionList))]
    [SoapInclude(typeof(ScanExceptionList))]
    public class ScanExceptionList : XMLSerializerAbstract<ScanExceptionList>
    {
        private List<ScanException> _userScanExceptionList;
        private List<ScanException> _appScanExceptionList;

        /// <summary>
        /// The getter creates an empty list on demand, so callers never see null even after the
        /// setter was given null.
        /// </summary>
        [XmlArray]
        public List<ScanException> UserScanExceptionList
        {
            get
            {
                if (this._userScanExceptionList == null)
                {
                    this._userScanExceptionList = new List<ScanException>();
                }

                return this._userScanExceptionList;
            }
            set
            {
                this._userScanExceptionList = value;
            }
        }

        [XmlIgnore]
        internal List<ScanException> AppScanExceptionList
        {
            get
            {
                //App defines scan exceptions
                if (this._appScanExceptionList == null)
                {
                    // Loaded once and cached; if loading throws, the field stays null and the next
                    // access tries again.
                    this._appScanExceptionList = GetAppScanExceptionList();
                }

                //just make sure not to have a NULL
                if (this._appScanExceptionList == null)
                {
                    this._appScanExceptionList = new List<ScanException>();
                }

                return this._appScanExceptionList;
            }
        }

        [XmlIgnore]
        internal List<ScanException> CompleteScanExceptionList
        {
            get
            {
                // A new list is built on every access, so adding to or removing from the result
                // does not change the stored lists, although the ScanException objects themselves
                // are shared.
                List<ScanException> completeScanExceptionList = new List<ScanException>();

                //App defines scan exceptions
                completeScanExceptionList.AddRange(this.AppScanExceptionList);

                //User defines scan exceptions
                foreach (ScanException scanEx in this.UserScanExceptionList)
                {
                    //Compare it with the APP definition
                    // - if equal, then don't add it twice
                    if (!(completeScanExceptionList.Exists(scanExInt => scanExInt.RegMainKey == scanEx.RegMainKey && scanExInt.SubKey.Equals(scanEx.SubKey, StringComparison.InvariantCultureIgnoreCase))))
                    {
                        // The match ignores ValueName and compares root keys by reference, so a
                        // user entry is also dropped when an earlier user entry has the same root
                        // and subkey: (HKCU, "Software\A", "x") and (HKCU, "software\a", "y") keep
                        // only the first.
                        completeScanExceptionList.Add(scanEx);
                    }
                }

                return completeScanExceptionList;
            }
        }

        private List<ScanException> GetAppScanExceptionList()
        {
            List<ScanException> retVal = new List<ScanException>();

            //Get the app defined scanexceptions
            // .. from the embedded resource file
            Assembly myAssembly = Assembly.GetExecutingAssembly();
            // The resource is looked up by this fixed name in the assembly containing this code.
            System.IO.Stream myStream = myAssembly.GetManifestResourceStream("Evrefen.Registry.scanexceptions.xml");

            XmlDocument doc = new XmlDocument();
            doc.Load(myStream);

            // Expects a root ScanExceptionList element with ScanException children; SelectNodes
            // returns an empty list when nothing matches, which leaves retVal empty.
            XmlNodeList nodeScanExList = doc.SelectNodes("ScanExceptionList/ScanException");

            if (nodeScanExList == null)
            {
                return retVal;
            }

            //Convert it
            foreach (XmlNode curScanEx in nodeScanExList)
            {
                ScanException tmpscanEx = new ScanException();
                // Flags the entry so it can be told apart from user-defined ones inside this
                // assembly.
                tmpscanEx.ApplicationDefined = true;

                // Child elements are matched by name ignoring case; unknown elements are skipped
                // and absent ones leave their property null.
                foreach (XmlNode curChildNode in curScanEx.ChildNodes)
                {
                    if (curChildNode.Name.Equals("MainKey", StringComparison.InvariantCultureIgnoreCase))
                    {
                        tmpscanEx.RegMainKey = RegistryFunctions.ConvertString2RegistryKey(curChildNode.InnerText);
                    }
                    else if (curChildNode.Name.Equals("SubKey", StringComparison.InvariantCultureIgnoreCase))
                    {
                        tmpscanEx.SubKey = curChildNode.InnerText;
                    }
                    else if (curChildNode.Name.Equals("ValueName", StringComparison.InvariantCultureIgnoreCase))
                    {
                        tmpscanEx.ValueName = curChildNode.InnerText;
                    }
                }

                retVal.Add(tmpscanEx);
            }

            return retVal;
        }

        /// <summary>
        /// Adds a new item to the list, checks if the item is not in the list already
        /// </summary>
        /// <param name="scanEx"></param>
        public void Add(ScanException scanEx)
        {
            // Stricter than the merge rule: SubKey and ValueName must match exactly, case
            // included, so "Software\A" and "software\a" are both kept, while root keys are still
            // compared by reference.
            if (!(this.UserScanExceptionList.Exists(scanExInt => scanExInt.RegMainKey == scanEx.RegMainKey && string.Equals(scanExInt.SubKey, scanEx.SubKey) && string.Equals(scanExInt.ValueName, scanEx.ValueName))))
            {
                this.UserScanExceptionList.Add(scanEx);
            }
        }

        /// <summary>
        /// Adds a new item to the list, checks if the item is not in the list already
        /// </summary>
        /// <param name="regKey"></param>
        public void Add(RegKeyEx regKey)
        {
            if (regKey == null)
            {
                return;
            }

            // The key's MainKey, SubKey and KeyName become the exception's root, subkey and value
            // name, so the entry names that single value rather than the whole subkey.
            this.Add(new ScanException(regKey.MainKey, regKey.SubKey, regKey.KeyName));
        }
    }
}
