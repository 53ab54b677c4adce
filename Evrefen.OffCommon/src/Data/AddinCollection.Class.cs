using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Evrefen.OffCommon.Data;
using Evrefen.Common.GetLicense;

namespace Evrefen.OffCommon.Data
{
	/// <summary>
	///  This class represents a list of Addin objects
	/// </summary>
	[ LicenseProvider( typeof( EvrefenLicenseProvider ) ) ] 
	public class AddinCollection : CollectionBase
	{
		//---------------------------
		// 1. Constructors
		//---------------------------
		private EvrefenLicense _license;

		/// <summary>
		/// Default Constructor
		/// </summary>
		public AddinCollection() 
		{
			// LicenseManager.Validate throws LicenseException when no valid license is granted, so
			// no unlicensed list is built.
			this._license = ( EvrefenLicense )LicenseManager.Validate( this.GetType() , this );
		}

		/// <summary>
		/// Set license when the collection comes from outside
		/// </summary>
		public AddinCollection( EvrefenLicense license )
		{
			// The given license is stored as is, with no further check.
			this._license = license;
		}


		//---------------------------
		// 2. Properties
		//---------------------------

		/// <summary>
		/// Read-only Property to get a Addin object by its friendly name
		/// </summary>
		/// <returns>Addin</returns>
		public Addin  this [ string  friendlyName ]  
		{  
			get
			{
				foreach ( Addin oAddin in this )
				{
					// A null name also matches a lookup by null or by an empty string. The first
					// match wins.
					if ( 
						( oAddin.FriendlyName == friendlyName ) || 
						( oAddin.FriendlyName == null && ( friendlyName == null || friendlyName == string.Empty ) ) 
						)
					{
						return oAddin;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Object by its Index in the Collection
		/// </summary>
		public Addin  this [ int  id ]
		{
			get
			{
				// An id at or past Count returns null.
				if( id < this.Count)
					return (Addin)this.List[id];
				return null;
			}
		}

		//---------------------------
		// 3. public Methods
		//---------------------------
		/// <summary>
		/// Adds a object to the Collection
		/// </summary>
		/// <param name="oAddin"></param>
		public void Add( Addin  oAddin )
		{
			this.List.Add( oAddin );
		}

		/// <summary>
		/// Inserts a object to the Collection
		/// </summary>
		/// <param name="oAddin"></param>
		public void Insert( Addin  oAddin )
		{
			int  iIndex = 0;
			foreach ( Addin oItem in this )
			{
				if ( oItem.FriendlyName == oAddin.FriendlyName ) break;
				iIndex++;
			}

			// Goes just after the first item with the same name, or at the end when none matches
			// (iIndex then equals Count). Example: inserting B into [A, B, C] lands at index 2.
			this.List.Insert( Math.Min( iIndex + 1, this.Count ), oAddin );
		}

		/// <summary>
		/// Removes a object from the Collection
		/// </summary>
		/// <param name="oAddin"></param>
		public void Remove( Addin  oAddin )
		{ 
			this.List.Remove( oAddin );
		}
	}
}
