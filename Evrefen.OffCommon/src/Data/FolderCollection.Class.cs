using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;

using Evrefen.OffCommon.Data;
using Evrefen.Common.GetLicense;



namespace Evrefen.OffCommon.Data
{
	/// <summary>
	///  This class represents a list of Folder objects
	/// </summary>
	[ LicenseProvider( typeof( EvrefenLicenseProvider ) ) ] 
	public class FolderCollection : CollectionBase
	{
		//---------------------------
		// 1. Constructors
		//---------------------------
		private EvrefenLicense _license;

		/// <summary>
		/// Default Constructor
		/// </summary>
		public FolderCollection() 
		{
			// Throws LicenseException when no valid license is granted, so no unlicensed list is
			// built.
			this._license = ( EvrefenLicense )LicenseManager.Validate( this.GetType() , this );
		}

		/// <summary>
		/// Set license when the collection comes from outside
		/// </summary>
		public FolderCollection( EvrefenLicense license )
		{
			// The given license is stored as is, with no further check.
			this._license = license;
		}


		//---------------------------
		// 2. Properties
		//---------------------------

		/// <summary>
		/// Read-only Property to get a Folder object by its title
		/// </summary>
		/// <returns>Folder</returns>
		public Folder  this [ string  title ]  
		{  
			get
			{
				foreach ( Folder oFolder in this )
				{
					// Exact match only, so a null title is not found by an empty string. The first
					// match wins.
					if ( oFolder.Title == title )
					{
						return oFolder;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Object by its Index in the Collection
		/// </summary>
		public Folder  this [ int  id ]
		{
			get
			{
				// An id at or past Count returns null.
				if( id < this.Count)
					return (Folder)this.List[id];
				return null;
			}
		}

		//---------------------------
		// 3. public Methods
		//---------------------------
		/// <summary>
		/// Adds a object to the Collection
		/// </summary>
		/// <param name="oFolder"></param>
		public void Add( Folder  oFolder )
		{
			this.List.Add( oFolder );
		}

		/// <summary>
		/// Inserts a object to the Collection
		/// </summary>
		/// <param name="oFolder"></param>
		public void Insert( Folder  oFolder )
		{
			int  iIndex = 0;
			foreach ( Folder oItem in this )
			{
				if ( oItem.Title == oFolder.Title ) break;
				iIndex++;
			}

			// Goes after the first item with the same title, or at the end. Example: inserting X
			// into [A, B] finds no match, so iIndex is 2 and X lands at index 2.
			this.List.Insert( Math.Min( iIndex + 1, this.Count ), oFolder );
		}

		/// <summary>
		/// Removes a object from the Collection
		/// </summary>
		/// <param name="oFolder"></param>
		public void Remove( Folder  oFolder )
		{ 
			this.List.Remove( oFolder );
		}
	}
}
