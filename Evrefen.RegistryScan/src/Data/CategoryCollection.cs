/*
 * Keeps Category objects in a list, found by Name or Name_ID through linear scans that return the
 * first match or null.
 */
using System;
using System.Collections;

namespace Evrefen.RegistryScan.Data {
	internal class CategoryCollection : System.Collections.CollectionBase {

		#region Constructor

		internal CategoryCollection() {
		}

		#endregion

		#region Properties

		internal Category this[string name] {
			get {
				foreach (Category localCategory in this)
					if (localCategory.Name.Equals(name))
						return localCategory;
				return null;
			}
		}

		internal Category this[int name_ID] {
			get {
				foreach (Category localCategory in this)
					if (localCategory.Name_ID.Equals(name_ID)) 
						return localCategory;
				return null;
			}
		}
		#endregion


		#region Methods

		internal void Add(Category oCategory) {
			this.List.Add(oCategory);
		}

		/// <summary>
		/// Inserts before the first entry whose Name sorts after the new one, keeping a
		/// name-ordered list ordered; e.g. a, c plus b gives index 1.
		/// </summary>
		internal void Insert(Category oCategory) {
			int i = 0;
			foreach (Category s in this) {
				if (s.Name.CompareTo(oCategory.Name) > 0) {
					break;
				
				}
				i++;
			}
			this.List.Insert(i, oCategory);
		}

		internal void Remove(Category oCategory) {
			this.List.Remove(oCategory);
		}
		#endregion
	}

}
