using System.ComponentModel;

namespace Evrefen.Controls.ObjectListView
{
    /// <summary>
    /// The designer code brackets its settings with BeginInit/EndInit; the list needs nothing
    /// deferred.
    /// </summary>
    public partial class ObjectListView : ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
