/*
 * A DataObject that, on its first file-drop read outside a shell drag loop, writes each listed
 * path as one line into that file, overwriting it. The downloaded flag limits this to once per
 * instance, and errors are swallowed.
 */
using System;
using System.IO;
using System.Windows.Forms;
namespace Evrefen.Backup
{
	internal class ShellDataObject : DataObject
	{
		bool downloaded;

		[STAThread]


		public override object  GetData(string format)
		{
			object ret=null;
			try
			{

				ret =base.GetData(format);

				if(DataFormats.FileDrop == format && !InDragLoop() && !downloaded)
				{
					string[]	filelist = (string[])ret;
					int			idx;
					for(idx = 0; idx < filelist.Length; idx++)
						DownloadFile(filelist[idx]);

					downloaded = true;
				}
			}
			catch
			{
			}
			return ret;
		}

		void DownloadFile(String fileName)
		{
			System.IO.StreamWriter sw = new StreamWriter(fileName);
			sw.WriteLine(fileName);
			sw.Close();
		}

		bool InDragLoop()
		{
			try
			{
				// Reads the InShellDragLoop format through the GetData override above. A missing
				// or non-integer value throws and counts as not being in a loop.
				return (0 != (int)GetData("InShellDragLoop"));
			}
			catch
			{
				return false;
			}
		}
	}
}
