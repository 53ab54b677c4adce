/*
 * Loads lowercase exception strings from an XML file in the application folder once per process
 * and returns the same shared collection on every later call. The first GetList call creates the
 * single instance, stores the path and loads the file, so any path passed to later calls is
 * ignored.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Xml;
using Evrefen.Common;

namespace Evrefen.RegistryScan
{
	internal class ScanExceptions
	{
		#region "constants"

		private const string EXCEPTIONFILE = "scanexceptions.xml";

		#endregion

		#region "variables"

		private static ScanExceptions _scanexceptions = null;
		private string _applicationpath;
		private static StringCollection _exceptionlist;

		#endregion

		#region "Properties"

		private string ApplicationPath
		{
			get
			{
				// Adds a trailing backslash so the file name can be appended directly; a null or
				// empty path stays as it is, leaving a bare file name.
				if (!(String.IsNullOrEmpty(_applicationpath)) && !(_applicationpath.EndsWith(@"\")))
				{
					_applicationpath += @"\";
				}
				return _applicationpath;
			}
		}

		private string ExceptionFilePath
		{
			get
			{
				return (ApplicationPath + EXCEPTIONFILE);
			}
		}

		private StringCollection Exceptions
		{
			get
			{
				if (_exceptionlist == null)
				{
					_exceptionlist = new StringCollection();
				}

				return _exceptionlist;
			}
		}

		#endregion

		#region "Constructors"

		private ScanExceptions()
		{
		}
		#endregion

		#region "Methods"

		internal static StringCollection GetList(string applicationPath)
		{
			if (_scanexceptions == null)
			{
				_scanexceptions = new ScanExceptions();
				_scanexceptions._applicationpath = applicationPath;
				_scanexceptions.LoadExceptions();
			}
			return _scanexceptions.Exceptions;
		}

		private void LoadExceptions()
		{
			XmlNodeList _nodes = null;
			XmlDocument _document = new XmlDocument();
			_document.XmlResolver = null;

			// A missing file leaves the returned list empty instead of failing.
			if (!(File.Exists(ExceptionFilePath)))
			{
				return;
			}

			_document.Load(ExceptionFilePath);

			if (_document == null)
			{
				return;
			}

			// Matches exception elements directly under an exceptions element at any depth.
			_nodes = _document.SelectNodes("//exceptions/exception");

			if (_nodes == null)
			{
				return;
			}

			foreach (XmlNode node in _nodes)
			{
				// Stored lowercased, and duplicates are kept.
				Exceptions.Add(node.InnerText.ToLower());
			}
		}		
		#endregion
	}
}
