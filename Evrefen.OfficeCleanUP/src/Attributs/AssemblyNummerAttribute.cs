/*
 * Assembly-level attribute that keeps the string given to its constructor and exposes it read-only
 * through Value.
 */
using System;

namespace Evrefen.OfficeCleanUP.Attributs
{
	[AttributeUsage(AttributeTargets.Assembly)] 
	public class AssemblyNummerAttribute : System.Attribute
	{
		private string _value;
		public string Value
		{
			get{return _value;}
		}
		public AssemblyNummerAttribute(string value)
		{			
			_value = value;
		}
	}
}
