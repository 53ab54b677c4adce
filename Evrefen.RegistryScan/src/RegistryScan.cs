/*
 * Event argument types that report scan progress and found registry entries, all values fixed at
 * construction; Tag is set only by the constructor taking it and otherwise stays null.
 */
using System;
using System.Windows.Forms;
using Evrefen.RegistryScan.Data;
using Microsoft.Win32;
using System.Security;

namespace Evrefen.RegistryScan
{
	public class ProgressEventArgs : EventArgs {
		private int _min;
		private int _max;
		private int _value;
		private object _tag;

		public int Minimum {
			get { return _min; }
		}

		public int Maximum {
			get { return _max; }
		}

		public int Value {
			get { return _value; }
		}

		public object Tag {
			get { return _tag; }
		}

		/// <summary>
		/// Values are stored as given, with no check that value lies within min and max.
		/// </summary>
		public ProgressEventArgs(int min, int max, int value) {
			_min = min;
			_max = max;
			_value = value;
		}

		public ProgressEventArgs(int min, int max, int value, object tag) {
			_min = min;
			_max = max;
			_value = value;
			_tag = tag;
		}

	}

	public class RegistryEntriesEventArgs : EventArgs {
		private RegKeyErrorCollection _regkeycol;
		private object _tag;

		public RegKeyErrorCollection RegistryEntries {
			get { return _regkeycol; }
		}

		public object Tag {
			get { return _tag; }
		}

		public RegistryEntriesEventArgs(RegKeyErrorCollection regKeyErrCol) {
			_regkeycol = regKeyErrCol;
		}

		public RegistryEntriesEventArgs(RegKeyErrorCollection regKeyErrCol, object tag) {
			_regkeycol = regKeyErrCol;
			_tag = tag;
		}
	}

}
