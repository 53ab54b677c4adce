using System.Collections.Generic;

namespace Evrefen.Common.PList.Container
{
    /// <summary>
    /// A plist &lt;array&gt;.
    /// </summary>
    public class PListArray : List<IPListElement>, IPListElement
    {
    }
}
