using System;
using System.Xml.Serialization;

namespace Evrefen.SysBackup.Data
{
	/// <summary>
	/// A struct for saving parsing and setting identifie environment
	/// paths. For Example: "C:\Documents and Settings\All Users".
	/// Returns "{AllUsers}\" for "_tmppath" instead of "C:\Documents and Settings\All Users\".
	/// </summary>
	[Serializable()]
	public struct PathAdmin : IComparable<PathAdmin>
	{
		/// <summary>
		/// The temperary path variable.
		/// </summary>
		private string _tmppath;

		/// <summary>
		/// The original path variable.
		/// </summary>
		private string _originalpath;

		/// <summary>
		/// Gets or sets the path to replace by identified path.
		/// For Example: "{AllUsers}\" gets returned.
		/// </summary>
		/// <value>The temp path.</value>
		[XmlAttribute("key")]
		public string TmpPath
		{
			get { return this._tmppath; }
			set { this._tmppath = value; }
		}

		/// <summary>
		/// Gets or sets the path to backup/restore. 
		/// For Example: "C:\Documents and Settings\All Users" gets returned.
		/// </summary>
		/// <value>The original path.</value>
		[XmlAttribute("value")]
		public string OriginalPath
		{
			get { return this._originalpath; }
			set { this._originalpath = value; }
		}

		/// <summary>
		/// Initializes a new instance of the PathAdmin structure.
		/// </summary>
		/// <param name="tmpPath">The new temperary path.</param>
		/// <param name="originalPath">The new original path.</param>
		public PathAdmin(string tmpPath, string originalPath)
		{
			this._tmppath = tmpPath;
			this._originalpath = originalPath;
		}

		/// <summary>
		/// Both fields must match exactly; string == compares ordinally and is case sensitive.
		/// </summary>
		public static bool operator ==(PathAdmin p1, PathAdmin p2)
		{
			if (p1.TmpPath == p2.TmpPath &&
				p1.OriginalPath == p2.OriginalPath)
				return true;
			return false;
		}

		public static bool operator !=(PathAdmin p1, PathAdmin p2)
		{
			if (p1.TmpPath != p2.TmpPath ||
				p1.OriginalPath != p2.OriginalPath)
				return true;
			return false;
		}

		public override bool Equals(object obj)
		{
			// A struct cannot be derived from, so the exact type check accepts every boxed
			// PathAdmin.
			if (obj == null || obj.GetType() != typeof(PathAdmin))
				return false;
			PathAdmin p = (PathAdmin)obj;
			if (p._tmppath == this._tmppath &&
				p._originalpath == this._originalpath)
				return true;
			return false;
		}

		/// <summary>
		/// Only TmpPath is hashed, which stays consistent with Equals because equal values share
		/// TmpPath; entries with the same key and different paths share a hash.
		/// </summary>
		public override int GetHashCode()
		{
			return this.TmpPath.GetHashCode();
		}

		public override string ToString()
		{
			return String.Format("TmpPath:{0} OriginalPath:{1}", this.TmpPath, this.OriginalPath);
		}

		/// <summary>
		/// The key is compared first, then the original path, and the order is
		/// reversed. With equal keys, "C:\x" sorts before "C:\a".
		/// </summary>
		public int CompareTo(PathAdmin other)
		{
			int result = other.TmpPath.CompareTo(this.TmpPath);
			if (result != 0)
				return result;
			return other.OriginalPath.CompareTo(this.OriginalPath);
		}
	}
}
