/*
 * Ringtone creation quota of a single use per 1-day window, stored in RingtoneCreatingLimit.dat,
 * with all logic inherited from DefaultLimitProvider.
 */
namespace Evrefen.IDeviceManager.Limitation
{
	using System;

	[Serializable]
	public class RingtoneCreatingLimitProvider : DefaultLimitProvider
	{
		public override uint MaxAvailableCount
		{
			get { return 1; }
		}

		public override byte LimitedDays
		{
			get { return 1; }
		}

		public override string FileName
		{
			get { return "RingtoneCreatingLimit.dat"; }
		}

		public RingtoneCreatingLimitProvider(Evrefen.Lima.LicenseChecker license)
			: base(license)
		{
		}
	}
}
