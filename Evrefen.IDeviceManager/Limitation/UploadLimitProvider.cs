/*
 * Upload quota of 50 uses per 7-day window in UploadLimit.dat, overriding every setting it
 * inherits from DownloadLimitProvider.
 */
namespace Evrefen.IDeviceManager.Limitation
{
	using System;

	[Serializable]
	public class UploadLimitProvider : DownloadLimitProvider
	{
		public override uint MaxAvailableCount
		{
			get { return 50; }
		}

		public override byte LimitedDays
		{
			get { return 7; }
		}

		public override string FileName
		{
			get { return "UploadLimit.dat"; }
		}

		public UploadLimitProvider(Evrefen.Lima.LicenseChecker license)
			: base(license)
		{
		}
	}
}
