/*
 * Assembly-level attribute that carries one string, set once through the constructor and read back
 * through the read-only Value property.
 */
using System;

namespace Evrefen.OfficeCleanUP.Attributs
{
  [AttributeUsage(AttributeTargets.Assembly)]
  public class AssemblyInfoEMailAttribute:Attribute
  {
    private String _value;
    public String Value {	get { return _value; }  }
    public AssemblyInfoEMailAttribute(String value) : base() { _value = value;}
  }
}
