using System.Collections.Generic;

namespace Evrefen.Common.PList.Container
{
    /// <summary>
    /// A plist &lt;dict&gt;: keys in file order with their elements.
    /// </summary>
    public class PListDict : Dictionary<string, IPListElement>, IPListElement
    {
    }
}
