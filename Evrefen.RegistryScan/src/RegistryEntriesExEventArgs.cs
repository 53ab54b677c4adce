/*
 * Packages a registry-key error collection as event data, optionally with a category ID, a
 * category name and a caller-supplied tag. Every property has only a getter, so the values cannot
 * change after construction. The four constructors fill progressively more fields, and any field
 * that is not passed keeps its default.
 */
using System;

namespace Evrefen.RegistryScan
{
	public class RegistryEntriesExEventArgs : EventArgs
	{
		private Evrefen.RegistryScan.Data.RegKeyErrorCollection _regkeycol;
		private int _catid;
		private string _catname;
		private object _tag;

		public Evrefen.RegistryScan.Data.RegKeyErrorCollection RegistryEntries
		{
			get { return _regkeycol; }
		}

		public int CategoryID
		{
			get { return _catid; }
		}

		public string CategoryName
		{
			get { return _catname; }
		}

		public object Tag
		{
			get { return _tag; }
		}

		public RegistryEntriesExEventArgs(Evrefen.RegistryScan.Data.RegKeyErrorCollection regKeyErrCol, int categoryID, string categoryName)
		{
			_regkeycol = regKeyErrCol;
			_catid = categoryID;
			_catname = categoryName;
		}

		public RegistryEntriesExEventArgs(Evrefen.RegistryScan.Data.RegKeyErrorCollection regKeyErrCol, int categoryID, string categoryName, object tag)
		{
			_regkeycol = regKeyErrCol;
			_catid = categoryID;
			_catname = categoryName;
			_tag = tag;
		}

		public RegistryEntriesExEventArgs(Evrefen.RegistryScan.Data.RegKeyErrorCollection regKeyErrCol, int categoryID)
		{
			_regkeycol = regKeyErrCol;
			_catid = categoryID;
		}

		/// <summary>
		/// Only the collection is set here, so CategoryID reads 0 and CategoryName and Tag read
		/// null.
		/// </summary>
		public RegistryEntriesExEventArgs(Evrefen.RegistryScan.Data.RegKeyErrorCollection regKeyErrCol)
		{
			_regkeycol = regKeyErrCol;
		}
	}
}
