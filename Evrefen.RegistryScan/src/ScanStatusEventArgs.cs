/*
 * Reports whether a scan is running, as event data that cannot change after construction; the
 * one-argument constructor leaves Tag null.
 */
using System;

namespace Evrefen.RegistryScan
{
	public class ScanStatusEventArgs : EventArgs
	{
		private bool _running;
		private object _tag;

		public bool IsRunning
		{
			get { return _running; }
		}

		public object Tag
		{
			get { return _tag; }
		}

		public ScanStatusEventArgs(bool isRunning)
		{
			_running = isRunning;
		}

		public ScanStatusEventArgs(bool isRunning, object tag)
		{
			_running = isRunning;
			_tag = tag;
		}
	}
}
