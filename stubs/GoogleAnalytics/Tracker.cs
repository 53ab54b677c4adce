// Stand-in for GoogleAnalytics.Tracker of the GoogleAnalytics library (analytics web host):
// every call is accepted and nothing is sent.
using System;

namespace GoogleAnalytics
{
    public class Tracker
    {
        public void SendEvent(string category, string action, string label = null, long value = 0)
        {
        }

        public void SendView(string screenName)
        {
        }

        public void SendException(Exception exception, bool isFatal)
        {
        }
    }
}
