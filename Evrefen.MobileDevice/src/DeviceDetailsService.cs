/*
 * Reads a device's model and file system capacity through libimobiledevice: it opens the device by
 * UUID, does a lockdown handshake, starts the AFC service and asks AFC for its device info. The
 * native calls run on a thread-pool task, and a finally block disposes every handle that was
 * opened, whether or not a step fails.
 */
namespace Evrefen.MobileDevice
{
	using System;
	using System.Collections.ObjectModel;
	using System.Threading.Tasks;
	using iMobileDevice;
	using iMobileDevice.Afc;
	using iMobileDevice.iDevice;
	using iMobileDevice.Lockdown;

	/// <summary>
	/// <see cref="IDeviceDetailsService"/> implementation
	/// </summary>
	public sealed class DeviceDetailsService : IDeviceDetailsService
	{
		/// <inheritdoc/>
		async Task<DeviceDetails> IDeviceDetailsService.GetAsync(DeviceInfo device)
		{
			DeviceDetails result = null;
			// The continuation sets result, and it has finished by the time the await returns; if
			// the work threw, reading args.Result rethrows that error wrapped in an
			// AggregateException.
			await Task.Run(function: () =>
			{
				// The handles start as null so that the finally block disposes only the ones that
				// were opened before an error.
				iDeviceHandle handle = null;
				AfcClientHandle afcHandle = null;
				LockdownClientHandle lockdownHandle = null;
				LockdownServiceDescriptorHandle lockDownServiceDescriptorHandle = null;
				DeviceDetails details;
				try
				{
					var deviceErr = LibiMobileDevice.Instance.iDevice.idevice_new(device: out handle, udid: device.UUID);
					if (deviceErr.IsError())
					{
						throw new MobileDeviceException(deviceError: deviceErr);
					}

					if (handle is null || handle.IsClosed)
					{
						throw new MobileDeviceException(deviceError: MobileDeviceError.NoDevice);
					}

					if (handle.IsInvalid)
					{
						throw new MobileDeviceException(deviceError: MobileDeviceError.InvalidArgument);
					}

					// Return codes from these lockdown and AFC calls are checked, and a failure
					// throws right away.
					handle.Api.Lockdown.lockdownd_client_new_with_handshake(device: handle, client: out lockdownHandle, label: device.Name).ThrowOnError();
					handle.Api.Lockdown.lockdownd_client_set_label(client: lockdownHandle, label: device.Name).ThrowOnError();
					handle.Api.Lockdown.lockdownd_start_service(lockdownHandle, "com.apple.afc", out lockDownServiceDescriptorHandle).ThrowOnError();
					handle.Api.Afc.afc_client_new(device: handle, service: lockDownServiceDescriptorHandle, client: out afcHandle).ThrowOnError();
					handle.Api.Afc.afc_get_device_info(afcHandle, out ReadOnlyCollection<string> infos).ThrowOnError();

					details = new DeviceDetails();
					// AFC returns a flat list of alternating keys and values, so the loop moves i
					// forward twice for each pair; for example, FSFreeBytes followed by 1024 sets
					// FreeSpace to 1024.
					for (var i = 0; i < infos.Count; ++i)
					{
						var element = infos[index: i];
						++i;
						var value = infos[index: i];
						// A value that is not a number leaves parsedValue at 0.
						long.TryParse(s: value, out var parsedValue);
						// Keys match case-insensitively, and keys other than these three are
						// ignored.
						switch (element.ToLowerInvariant())
						{
							case "model":
								details.Model = value;
								break;
							case "fstotalbytes":
								details.TotalSpace = parsedValue;
								break;
							case "fsfreebytes":
								details.FreeSpace = parsedValue;
								break;
							default:
								break;
						}
					}
				}
				finally
				{
					lockDownServiceDescriptorHandle?.Dispose();
					lockdownHandle?.Dispose();
					afcHandle?.Dispose();
					handle?.Dispose();
				}

				return details;
			}).ContinueWith(continuationFunction: args => result = args.Result);

			return result;
		}
	}
}
