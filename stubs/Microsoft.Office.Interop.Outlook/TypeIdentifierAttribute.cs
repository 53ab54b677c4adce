// Stand-in for the marker of embedded interop types that OutlookClasses.cs carries (its types were
// copied into the program from Outlook's interop assembly). Here they are built as that assembly's
// own types, so inside this namespace the marker names this plain attribute: the compiler then looks
// for no other Outlook assembly behind them.
using System;

namespace Microsoft.Office.Interop.Outlook
{
    [AttributeUsage(AttributeTargets.Interface | AttributeTargets.Enum | AttributeTargets.Struct | AttributeTargets.Delegate)]
    internal sealed class TypeIdentifierAttribute : Attribute
    {
        public TypeIdentifierAttribute()
        {
        }

        public TypeIdentifierAttribute(string scope, string identifier)
        {
        }
    }
}
