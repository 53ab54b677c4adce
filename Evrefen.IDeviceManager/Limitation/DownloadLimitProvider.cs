/*
 * Download quota of 100 uses per 7-day window, stored in DownloadLimit.dat, with all logic
 * inherited from DefaultLimitProvider.
 */
namespace Evrefen.IDeviceManager.Limitation
{
	using System;

	[Serializable]
	public class DownloadLimitProvider : DefaultLimitProvider
	{
		public override uint MaxAvailableCount
		{
			get { return 100; }
		}

		public override byte LimitedDays
		{
			get { return 7; }
		}

		public override string FileName
		{
			get { return "DownloadLimit.dat"; }
		}

		public DownloadLimitProvider(Evrefen.Lima.LicenseChecker license)
			: base(license)
		{
		}
	}
}
