/*
 * Assembly-level attribute that stores the string passed to its constructor and returns it through
 * Value; nothing can change it afterwards.
 */
using System;

namespace Evrefen.OfficeCleanUP.Attributs
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public class AssemblyStrasseAttribute : System.Attribute
    {
        private string _value;
        public string Value
        {
            get { return _value; }
        }
        public AssemblyStrasseAttribute(string value)
        {
            _value = value;
        }
    }
}
