using System;
using Evrefen.IDeviceLib.Data.iManager;

namespace Evrefen.IDeviceLib
{
    /// <summary>
    /// The database of the iManager phone app: the AppInfo row (its identifier and version).
    /// </summary>
    [Serializable]
    public class DeviceIManager : DeviceDataAccess
    {
        internal const string HOMEDOMAIN = "AppDomain-com.evrefen.iManager";

        protected internal override string BackupDomain
        {
            get { return HOMEDOMAIN; }
        }

        internal DeviceIManager(Device device, string tempPath)
            : base(DatabaseType.IManager, device, tempPath, DeviceDirectories.GetIManagerDatabasePath())
        {
        }

        /// <summary>
        /// The app's information; empty when the app or its row is missing.
        /// </summary>
        public AppInfo AppInfo
        {
            get
            {
                var row = IsAccessible ? Data.iManager.IManager.Deserialize(Database) : null;
                if (row == null)
                    return new AppInfo();
                return new AppInfo { UniqueIdentifier = row.UniqueIdentifier, Version = row.AppVersionInternal };
            }
        }
    }
}
