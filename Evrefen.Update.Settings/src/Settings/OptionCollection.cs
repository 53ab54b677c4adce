/*
 * Keeps internal options keyed by section and name. The two-key indexer returns the matching
 * Option or null. Add replaces an entry whose section and name both match. Errors in Add, Insert,
 * Remove and Contains are rethrown as a plain Exception carrying the original message and the
 * original's inner exception.
 */
using System;
using System.Collections;

namespace Evrefen.Update.Settings
{
	internal class OptionCollection : System.Collections.CollectionBase
	{

		internal OptionCollection()
		{
		}
        
		internal Option this[int index] 
		{
			get { return ((Option)List[index]); }
			set { List[index] = value; }
		}

		internal Option this[string xmlSection, string name] 
		{
			get 
			{ 
				foreach (Option o in this)
				{
					if (o.Section.Equals(xmlSection)
						&& o.Name.ToLower().Equals(name.ToLower()))
					{
						return o;
					}
				}
				return null;
			}
		}

		internal int Add(Option value)
		{
			int retVal = 0;

			try
			{
				foreach (Option o in this)
				{
					// Section is compared ignoring case here but exactly in the indexer, so Add
					// treats "Main" and "main" as one entry, while this["main", n] does not find
					// an entry stored under "Main".
					if (o.Section.ToLower().Equals(value.Section.ToLower())
						&& o.Name.ToLower().Equals(value.Name.ToLower()))
					{
						this.Remove(o);
						break;
					}
				}
				
				retVal = List.Add(value);
			}
			catch(Exception ex)
			{				
				throw new Exception(ex.Message, ex.InnerException);
			}
			
			return retVal;
		}

		internal void Insert(int index, Option value)
		{
			try
			{
				List.Insert(index,value);
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message, ex.InnerException);
			}
		}


		internal void Remove(Option value)
		{
			try
			{
				List.Remove(value);
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message, ex.InnerException);
			}
		}

		internal void Contains(Option value)
		{
			try
			{
				List.Contains(value);
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message, ex.InnerException);
			}
		}

	}
}
