/*
 * Export quota of 50 uses per 7-day window, stored in ExportLimit.dat, with all logic inherited
 * from DefaultLimitProvider.
 */
namespace Evrefen.IDeviceManager.Limitation
{
	using System;

	[Serializable]
	public class ExportLimitProvider : DefaultLimitProvider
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
			get { return "ExportLimit.dat"; }
		}

		public ExportLimitProvider(Evrefen.Lima.LicenseChecker license)
			: base(license)
		{
		}
	}
}
