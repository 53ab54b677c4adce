/*
 * Holds one setting as a name string and a value string; the class is serializable and fetches its
 * logger when constructed.
 */
using System;
using Evrefen.Common.Logging;

namespace Evrefen.Update.Data
{
	[Serializable()]
	public class Option
	{
		private Log _logger = null;
		private string _name;
		private string _value;


		public string  Name
		{
			set{_name = value;}
			get{return _name;}
		}

		public string  Value
		{
			set{_value = value;}
			get{return _value;}
		}

		public Option()
		{
			_logger = LogManager.GetLogger(typeof(Option));
		}
	}
}
