using System.Diagnostics;
using System.Windows.Forms;

namespace Evrefen.Common
{
    /// <summary>
    /// The owner window callers pass when they have none at hand: the application's active form
    /// (null when none is active, then the entry is only logged); and a verbose entry by message only.
    /// </summary>
    public static partial class Trace
    {
        public static IWin32Window ActiveForm
        {
            get { return Form.ActiveForm; }
        }

        /// <summary>
        /// A verbose entry without an owner window.
        /// </summary>
        [Conditional("TRACE")]
        public static void WriteLine(string message)
        {
            WriteLine(null, TraceLevel.Verbose, message);
        }
    }
}
