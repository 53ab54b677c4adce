using System;
using System.Windows.Forms;
using Evrefen.TaskScheduler.Interop;

namespace Evrefen.TaskScheduler.Controls
{
	/// <summary>
	/// A schedule panel (daily, weekly, monthly, once, system start, logon, idle) that TaskControl
	/// shows for the selected start type and whose trigger it saves into the task.
	/// </summary>
	internal interface ITaskControl
	{
		Control TaskControl { get; }

		Trigger TaskTrigger { get; set; }

		TaskTriggerType TaskType { get; }

		DateTime StartTime { set; }

		void SetCultureText(object sender, EventArgs e);
	}
}
