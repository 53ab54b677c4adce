/*
 * Holds one internal setting as four strings (a name, its value, the section it belongs to and a
 * type name), with nothing beyond getting and setting them.
 */
using System;

namespace Evrefen.Update.Settings
{
	internal class Option
	{
		private string _name;
		private string _value;
		private string _section;
		private string _type;


		internal string Name
		{
			set{_name = value;}
			get{return _name;}
		}

		internal string Value
		{
			set{_value = value;}
			get{return _value;}
		}

		internal string Section
		{
			set{_section = value;}
			get{return _section;}
		}

		internal string Type
		{
			set{_type = value;}
			get{return _type;}
		}

		internal Option()
		{

		}
	}
}
