using System.Collections;

namespace Evrefen.Controls.ObjectListView
{
    /// <summary>
    /// Supplies the rows of a VirtualObjectListView by index.
    /// </summary>
    public interface IVirtualListDataSource
    {
        int GetObjectCount();

        object GetNthObject(int n);

        int GetObjectIndex(object model);

        IEnumerable GetObjects();
    }
}
