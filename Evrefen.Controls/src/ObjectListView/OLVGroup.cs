using System.Collections.Generic;

namespace Evrefen.Controls.ObjectListView
{
    /// <summary>
    /// A group of rows sharing one group key; Name is the header shown.
    /// </summary>
    public class OLVGroup
    {
        public OLVGroup(object key, string name)
        {
            Key = key;
            Name = name;
            Contents = new List<object>();
        }

        public object Key { get; }
        public string Name { get; set; }
        public string Header { get { return Name; } set { Name = value; } }
        public List<object> Contents { get; }
    }
}
