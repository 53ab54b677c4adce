/*
 * Asks a web service whether a newer version of the app exists by sending the running version and
 * a fixed app name. HasUpdatesAsync and GetUpdateFileInfoAsync send the same request: the first
 * reduces the response to a bool, the second returns it unchanged. Every call goes to the service.
 */
using System;
using System.Threading.Tasks;
using Evrefen.Diagnostics;
using Evrefen.Net;

namespace Evrefen.iDeviceManager
{
	public sealed class UpdateWatcher : IUpdateWatcher
	{
		#region Constructor
		public UpdateWatcher(IWebservice service, Version appVersion, ILogging logging)
		{
			_service = service;
			_appVersion = appVersion;
			_logging = logging;
		}
		#endregion

		#region IUpdateWatcher methods
		async Task<bool> IUpdateWatcher.HasUpdatesAsync()
		{
			var version = CreateProductUpdateRequest();
			var applicationInfo = await _service.CheckForUpdatesAsync(version);
			return HasUpdate(applicationInfo);
		}

		async Task<ApplicationInfoResponse> IUpdateWatcher.GetUpdateFileInfoAsync()
		{
			var version = CreateProductUpdateRequest();
			return await _service.CheckForUpdatesAsync(version);
		}
		#endregion

		#region Private funtions
		/// <summary>
		/// All six parts of the Version are copied; Build and Revision are -1 when the Version was
		/// created without them.
		/// </summary>
		private ProductUpdateRequest CreateProductUpdateRequest()
		{
			return new ProductUpdateRequest()
			{
				Build = _appVersion.Build,
				Major = _appVersion.Major,
				MajorRevision = _appVersion.MajorRevision,
				Minor = _appVersion.Minor,
				MinorRevision = _appVersion.MinorRevision,
				Revision = _appVersion.Revision,
				ApplicationName = "iDevice Manager"
			};
		}

		private bool HasUpdate(ApplicationInfoResponse applicationInfo)
		{
			// Validations
			if (applicationInfo == null)
			{
				return false;
			}
			if (!string.IsNullOrEmpty(applicationInfo.ErrorReason))
			{
				_logging.Error(applicationInfo.ErrorReason, null);
				return false;
			}

			// Evaluation
			if (applicationInfo.OnlineVersion.Major > applicationInfo.UsersVersion.Major)
			{
				return true;
			}
			else if (applicationInfo.OnlineVersion.Major == applicationInfo.UsersVersion.Major)
			{
				if (applicationInfo.OnlineVersion.Minor > applicationInfo.UsersVersion.Minor)
				{
					return true;
				}
				else if (applicationInfo.OnlineVersion.Minor == applicationInfo.UsersVersion.Minor)
				{
					if (applicationInfo.OnlineVersion.Build > applicationInfo.UsersVersion.Build)
					{
						return true;
					}
					else if (applicationInfo.OnlineVersion.Build == applicationInfo.UsersVersion.Build)
					{
						if (applicationInfo.OnlineVersion.Revision > applicationInfo.UsersVersion.Revision)
						{
							return true;
						}
					}
				}
			}
			return false;
		}
		#endregion

		private readonly IWebservice _service;
		private readonly Version _appVersion;
		private readonly ILogging _logging;
	}
}
