using System;

namespace Evrefen.Registry.Data
{
    /// <summary>Carries a list of faulty entries.</summary>
    public class RegKeyExListEventArgs : EventArgs
    {
        /// <summary>
        /// Scan passes the same list it returns, never null.
        /// </summary>
        public RegKeyExListEventArgs(RegKeyExList regKeyExList)
        {
            RegKeyExList = regKeyExList;
        }

        public RegKeyExList RegKeyExList { get; private set; }
    }
}
