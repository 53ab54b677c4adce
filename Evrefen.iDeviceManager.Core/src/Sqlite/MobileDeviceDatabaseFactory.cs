/*
 * Maps the app's database names to the mobile device library's transfer objects and downloads a
 * database from a device into a fresh temp subfolder. CreateAsync picks the transfer, downloads
 * into TempFolder/<seven random characters>, and returns a DatabaseFile holding the name, that
 * folder and the path the transfer reports. CreateDatabaseTransferAsync only returns the transfer,
 * without downloading, and completes synchronously.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Evrefen.Configuration;
using Evrefen.Diagnostics;
using Evrefen.iDeviceManager.Data;
using Evrefen.iDeviceManager.Data.Access;
using Evrefen.MobileDevice;

namespace Evrefen.iDeviceManager.Sqlite
{
	public sealed class MobileDeviceDatabaseFactory : IMobileDeviceDatabaseFactory
	{
		private readonly IDatabaseTransferFactory _databaseTransferFactory;
		private readonly SystemConfiguration _systemConfiguration;
		/// <summary>
		/// One static Random serves every instance, so successive folder names come from a single
		/// sequence.
		/// </summary>
		private static readonly Random _random = new Random();

		public MobileDeviceDatabaseFactory(IDatabaseTransferFactory databaseTransferFactory, SystemConfiguration systemConfiguration)
		{
			_databaseTransferFactory = databaseTransferFactory;
			_systemConfiguration = systemConfiguration;
		}

		/// <summary>
		/// An unmapped name yields a null transfer here, whereas CreateAsync throws
		/// NotSupportedException for it.
		/// </summary>
		async Task<IDatabaseTransfer> IMobileDeviceDatabaseFactory.CreateDatabaseTransferAsync(MobileDeviceDatabaseName name, CancellationToken token)
		{
			return await Task.FromResult(CreateDatabaseTransfer(name));
		}

		async Task<DatabaseFile> IMobileDeviceDatabaseFactory.CreateAsync(DeviceInfo deviceIdent, MobileDeviceDatabaseName name, CancellationToken token)
		{
			if (deviceIdent == null)
			{
				throw new ArgumentNullException(nameof(deviceIdent));
			}

			var databaseTransfer = CreateDatabaseTransfer(name);
			if (databaseTransfer == null)
			{
				throw new NotSupportedException("The given argument name is not supported yet.");
			}

			// Seven characters from a 36-symbol alphabet give 36^7 = 78,364,164,096 possible
			// names; no check is made for an existing folder of the same name.
			var destinationPath = Path.Combine(_systemConfiguration.TempFolder.Path, RandomString(7));
			var path = await databaseTransfer.DownloadAsync(deviceIdent, destinationPath, token);

			return new DatabaseFile()
			{
				DbType = name,
				Path = destinationPath,
				FilePath = path
			};
		}

		/// <summary>
		/// Six names map one-to-one onto the library's DatabaseName values; any other value returns
		/// null.
		/// </summary>
		private IDatabaseTransfer CreateDatabaseTransfer(MobileDeviceDatabaseName name)
		{
			IDatabaseTransfer databaseTransfer = null;

			switch (name)
			{
				case MobileDeviceDatabaseName.Photos:
					databaseTransfer = _databaseTransferFactory.Create(MobileDevice.DatabaseName.Photos);
					break;

				case MobileDeviceDatabaseName.Recordings:
					databaseTransfer = _databaseTransferFactory.Create(MobileDevice.DatabaseName.Recordings);
					break;

				case MobileDeviceDatabaseName.CloudRecordings:
					databaseTransfer = _databaseTransferFactory.Create(MobileDevice.DatabaseName.CloudRecordings);
					break;

				case MobileDeviceDatabaseName.ImageMetadata:
					databaseTransfer = _databaseTransferFactory.Create(MobileDevice.DatabaseName.ImageMetadata);
					break;

				case MobileDeviceDatabaseName.Voicemail:
					databaseTransfer = _databaseTransferFactory.Create(MobileDevice.DatabaseName.Voicemail);
					break;

				case MobileDeviceDatabaseName.Hfv:
					databaseTransfer = _databaseTransferFactory.Create(MobileDevice.DatabaseName.Hfv);
					break;
			}

			return databaseTransfer;
		}

		private static string RandomString(int length)
		{
			// Each character is drawn independently from the alphabet, giving strings such as
			// "K3Z09QA".
			return new string(Enumerable.Repeat("ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789", length).Select(s => s[_random.Next(s.Length)]).ToArray());
		}
	}
}
