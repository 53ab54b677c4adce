/*
 * Pairs every AddinLoadType value with a localized display name taken from the string resources,
 * and caches the pairs in one static list that is built on first access. Find converts in both
 * directions between enum values and list entries. CultureChanged drops the cache, so the next
 * read rebuilds the names in the then-current UI culture. ToString returns the name, so controls
 * bound to the list show it.
 */
using System;
using System.Collections.Generic;
using Evrefen.Office.Data;
using Evrefen.OfficeCleanUP.Resources;

namespace Evrefen.OfficeCleanUP
{
    public class LoadBehavior
    {
        private static List<LoadBehavior> _loadTypeList;

        public readonly string Name;
        public readonly AddinLoadType LoadType;

        public static List<LoadBehavior> LoadBehaviorList
        {
            get
            {
                if (_loadTypeList == null)
                {
                    _loadTypeList = new List<LoadBehavior>();

                    foreach (AddinLoadType loadType in Enum.GetValues(typeof(AddinLoadType)))
                    {
                        _loadTypeList.Add(new LoadBehavior(loadType));
                    }
                }
                return _loadTypeList;
            }
        }

        private LoadBehavior(AddinLoadType loadType)
        {
            LoadType = loadType;
            // The resource key is the enum member's name; GetString returns null when no such
            // entry exists, which leaves Name and ToString null.
            Name = strings.ResourceManager.GetString(loadType.ToString());
        }

        public override string ToString()
        {
            return Name;
        }

        public static LoadBehavior Find(AddinLoadType addinLoadType)
        {
            // Yields null when no entry matches, for example for an integer cast to AddinLoadType
            // that is not a declared member.
            return LoadBehaviorList.Find(loadBehavior => loadBehavior.LoadType == addinLoadType);
        }

        public static AddinLoadType Find(LoadBehavior loadBehavior)
        {
            if (loadBehavior == null)
            {
                return AddinLoadType.Disconnected;
            }
            // Entries are matched by LoadType rather than by reference, so an instance from a
            // discarded list still resolves; a null argument or a missing match falls back to
            // Disconnected.
            LoadBehavior find = LoadBehaviorList.Find(loadBehaviorIntern => loadBehaviorIntern.LoadType == loadBehavior.LoadType);
            if (find != null)
            {
                return find.LoadType;
            }
            return AddinLoadType.Disconnected;
        }

        public static void CultureChanged()
        {
            if (_loadTypeList != null)
            {
                // Clearing also empties any list a caller got earlier from LoadBehaviorList,
                // because it is the same instance.
                _loadTypeList.Clear();
            }
            _loadTypeList = null;
        }
    }
}
