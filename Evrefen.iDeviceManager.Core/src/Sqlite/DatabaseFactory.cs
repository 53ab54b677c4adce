/*
 * Gives the folder and file path of a device's database under the local folder, in Photo/<device
 * UUID>. The folder is resolved from the container's DeviceInfo, created on first use and cached
 * for the factory's lifetime, so a device registered later is not picked up. DatabaseFilePath
 * appends the configured database name.
 */
using System;
using System.IO;
using Evrefen.Configuration;
using Unity;
using Evrefen.iDeviceManager.Data.Access;
using Evrefen.MobileDevice;

namespace Evrefen.iDeviceManager.Sqlite
{
	public sealed class DatabaseFactory : IDatabaseFactory
	{
		public DatabaseFactory(DatabaseConfiguration configuration, SystemConfiguration systemConfiguration, IUnityContainer container)
		{
			_configuration = configuration;
			_systemConfiguration = systemConfiguration;
			_container = container;
		}

		string IDatabaseFactory.DatabasePath()
		{
			return DatabasePath();
		}
		
		string IDatabaseFactory.DatabaseFilePath()
		{
			return Path.Combine(DatabasePath(), _configuration.DatabaseName);
		}

		#region Private functions
		private string DatabasePath()
		{
			// The path is cached only after a successful build, so a failed first call is retried
			// on the next one.
			return _databasePath ?? (_databasePath = CreateDatabasePathIfNeededAsync());
		}
		
		private string CreateDatabasePathIfNeededAsync()
		{
			var deviceIdent = _container.Resolve<DeviceInfo>();
			if (deviceIdent == null)
			{
				// A null DeviceInfo cannot yield a per-device folder, so no path is produced or
				// cached.
				throw new InvalidOperationException("The database path is not initialized, because device is not registered in dependency injection.");
			}

			// This call gets app local folder and creates subfolder photo.
			var folder = _systemConfiguration.LocalFolder.CreateFolder(Path.Combine("Photo", deviceIdent.UUID), true);
			return folder.Path;
		}
		#endregion

		private readonly DatabaseConfiguration _configuration;
		private readonly SystemConfiguration _systemConfiguration;
		private readonly IUnityContainer _container;
		private string _databasePath;
	}
}
