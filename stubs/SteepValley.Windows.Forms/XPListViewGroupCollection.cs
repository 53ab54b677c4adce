// Stand-in for the Groups collection of SteepValley's XPListView, over ListView.Groups.
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SteepValley.Windows.Forms
{
    public class XPListViewGroupCollection : IEnumerable<XPListViewGroup>
    {
        private readonly List<XPListViewGroup> _groups = new List<XPListViewGroup>();
        private readonly ListView _owner;

        internal XPListViewGroupCollection(ListView owner)
        {
            _owner = owner;
        }

        public int Count => _groups.Count;

        public XPListViewGroup this[int index] => _groups[index];

        public XPListViewGroup Add(string text, int index)
        {
            var group = new XPListViewGroup(text, index);
            _groups.Add(group);
            _owner.Groups.Add(group.ListViewGroup);
            return group;
        }

        public XPListViewGroup Add(string key, string text)
        {
            XPListViewGroup group = Add(text, _groups.Count + 1);
            group.ListViewGroup.Name = key;
            return group;
        }

        /// <summary>The group with a caller-given index, or null.</summary>
        public XPListViewGroup FindByIndex(int index)
        {
            return _groups.Find(g => g.GroupIndex == index);
        }

        public void Clear()
        {
            _groups.Clear();
            _owner.Groups.Clear();
        }

        public IEnumerator<XPListViewGroup> GetEnumerator() => _groups.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => _groups.GetEnumerator();
    }
}
