// Stand-in for GoogleAnalytics.EasyTracker of the GoogleAnalytics library (analytics web host):
// hands out a tracker whose calls send nothing.
namespace GoogleAnalytics
{
    public static class EasyTracker
    {
        private static readonly Tracker _tracker = new Tracker();

        public static Tracker GetTracker()
        {
            return _tracker;
        }
    }
}
