/*
 * Builds one LoadBehavior per AddinLoadType value on first use and caches them in a static list.
 * Each entry pairs the enum value with a display name from the string resources, looked up under
 * the value's name. Both Find overloads search that list. CultureChanged drops the list so the
 * next access rebuilds names for the current culture.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Evrefen.Office.Data;

namespace Evrefen.SystemControl
{
    [Serializable]
    public class LoadBehavior
    {
        #region Felder

        public readonly string Name;
        public readonly AddinLoadType LoadType;
        private static List<LoadBehavior> _loadTypeList;

        #endregion

        #region Konstruktoren

        private LoadBehavior(AddinLoadType loadType)
        {
            LoadType = loadType;
            // Name is null when the resources hold no entry for this value.
            Name = Resources.strings.ResourceManager.GetString(loadType.ToString());
        }

        #endregion

        #region Properties

        public static List<LoadBehavior> LoadBehaviorList
        {
            get
            {
                if (_loadTypeList == null)
                {
                    _loadTypeList = new List<LoadBehavior>();
                    foreach (AddinLoadType lt in Enum.GetValues(typeof(AddinLoadType)))
                    {
                        _loadTypeList.Add(new LoadBehavior(lt));
                    }
                }
                return _loadTypeList;
            }
        }

        #endregion

        #region Methoden

        public override string ToString()
        {
            return Name;
        }

        public static LoadBehavior Find(AddinLoadType addinLoadType)
        {
            // Yields null only for a value outside the defined enum members.
            return LoadBehaviorList.Find(loadBehavior => loadBehavior.LoadType == addinLoadType);
        }

        public static AddinLoadType Find(LoadBehavior loadBehavior)
        {
            if (loadBehavior == null)
                return AddinLoadType.Unknown;

            // Matching by LoadType rather than by reference lets instances created before
            // CultureChanged still resolve.
            LoadBehavior tmp = LoadBehaviorList.Find(loadBehaviorIntern => loadBehaviorIntern.LoadType == loadBehavior.LoadType);
            return tmp != null ? tmp.LoadType : AddinLoadType.Unknown;
        }

        public static void CultureChanged()
        {
            if (_loadTypeList != null)
                _loadTypeList.Clear();
            // Nulling the field, not just clearing it, makes the getter rebuild instead of
            // returning an empty list.
            _loadTypeList = null;
        }

        #endregion
    }
}
