using Evrefen.Lima;

namespace Evrefen.RegistryCleanUP
{
    /// <summary>
    /// The licence state of the program as the frame's parts ask for it, read from the frame's
    /// licence checker.
    /// </summary>
    public class LicensingFacade
    {
        private readonly IFrame _frame;

        public LicensingFacade(IFrame frame)
        {
            _frame = frame;
        }

        public LicenseStatus LicenseStatus
        {
            get { return _frame.LicenseChecker.LicenseStatus; }
        }

        public bool IsLicensed
        {
            get { return LicenseStatus == LicenseStatus.Licensed; }
        }

        /// <summary>
        /// Days left of the demo period.
        /// </summary>
        public int RemainingDays
        {
            get { return _frame.LicenseChecker.RemainingPeriod; }
        }
    }
}
