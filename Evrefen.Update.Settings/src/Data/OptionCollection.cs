/*
 * Keeps a list of Option objects and looks values up by name. Add keeps names unique, ignoring
 * case. The constructor validates a license, and Dispose releases it and empties the list; the
 * finalizer also calls Dispose. Add, Insert, Remove and Contains log their failures and do not
 * throw them.
 */
using System;
using System.Collections;
using System.ComponentModel;
using Evrefen.Common.GetLicense;
using Evrefen.Common.Logging;


namespace Evrefen.Update.Data
{
	[Serializable()]
	[LicenseProvider(typeof(EvrefenLicenseProvider))]
	public class OptionCollection : System.Collections.CollectionBase, IDisposable
	{
		private Log _logger = null;
		private EvrefenLicense _license ;

		public OptionCollection()
		{
			_license  = (EvrefenLicense)LicenseManager.Validate(GetType(), this);
			_logger = LogManager.GetLogger(typeof(OptionCollection));
		}

		~OptionCollection()
		{
			this.Dispose();
		}
   
		public  void Dispose()
		{
			if (_license != null)
			{
				_license.Dispose();
				_license = null;
			}
			
			base.Clear();
		}

		public Option this[int index] 
		{
			get { return ((Option)List[index]); }
			set { List[index] = value; }
		}

		/// <summary>
		/// Returns the lowercased value of the first option whose name matches ignoring case, or
		/// null if none does; with Name=Mode and Value=Auto, this["MODE"] gives "auto".
		/// </summary>
		public string this[string Name] 
		{
			get 
			{ 
				foreach (Option o in this)
				{
					if (o.Name.ToLower().CompareTo(Name.ToLower()) == 0)
					{
						return o.Value.ToLower();
					}
				}
				return null;
			}
		}

		/// <summary>
		/// An existing option with the same name, ignoring case, is removed before the append, so
		/// the new value replaces the old one at the end of the list. Returns the new index, or 0
		/// if anything threw, which cannot be told apart from a real index 0.
		/// </summary>
		public int Add(Option value)
		{
			int retVal = 0;

			try
			{
				foreach (Option o in this)
				{
					if (o.Name.ToLower().CompareTo(value.Name.ToLower()) == 0)
					{
						this.Remove(o);
						break;
					}
				}
				
				retVal = List.Add(value);
			}
			catch(Exception ex)
			{
				_logger.Error("Add",ex);
			}
			
			return retVal;
		}

		public void Insert(int index, Option value)
		{
			try
			{
				List.Insert(index,value);
			}
			catch(Exception ex)
			{
				_logger.Error("Insert",ex);
			}
		}


		public void Remove(Option value)
		{
			try
			{
				List.Remove(value);
			}
			catch(Exception ex)
			{
				_logger.Error("Remove",ex);
			}
		}

		public void Contains(Option value)
		{
			try
			{
				List.Contains(value);
			}
			catch(Exception ex)
			{
				_logger.Error("Contains",ex);
			}
		}

		protected override void OnInsert(int index, object value)
		{
		}


		protected override void OnRemove(int index, object value)
		{
		}


		protected override void OnSet(int index, Object oldValue, Object newValue)
		{
		}
		
		
		/// <summary>
		/// CollectionBase calls this before items are added or replaced; only the exact type Option
		/// passes, so a subclass is rejected too.
		/// </summary>
		protected override void OnValidate(Object value)
		{
			if (value.GetType() != typeof(Evrefen.Update.Data.Option))
				throw new ArgumentException("Der Wert entspricht nicht dem erwarteten Typ " + "Option.","value");
		}

	}
}
