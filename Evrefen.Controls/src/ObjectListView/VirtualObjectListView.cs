using System.Collections;
using System.ComponentModel;

namespace Evrefen.Controls.ObjectListView
{
    /// <summary>
    /// ObjectListView whose rows come from a VirtualListDataSource; setting the data source
    /// shows its objects.
    /// </summary>
    [ToolboxItem(true)]
    public class VirtualObjectListView : ObjectListView
    {
        private IVirtualListDataSource _dataSource;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IVirtualListDataSource VirtualListDataSource
        {
            get { return _dataSource; }
            set
            {
                _dataSource = value;
                BuildList();
            }
        }

        public override IEnumerable Objects
        {
            get { return _dataSource != null ? _dataSource.GetObjects() : base.Objects; }
            set
            {
                _dataSource = null;
                base.Objects = value;
            }
        }

        public override int GetItemCount()
        {
            return _dataSource != null ? _dataSource.GetObjectCount() : base.GetItemCount();
        }

        public override object GetModelObject(int index)
        {
            return _dataSource != null ? _dataSource.GetNthObject(index) : base.GetModelObject(index);
        }

        protected override int IndexOfObject(object model)
        {
            return _dataSource != null ? _dataSource.GetObjectIndex(model) : base.IndexOfObject(model);
        }
    }
}
