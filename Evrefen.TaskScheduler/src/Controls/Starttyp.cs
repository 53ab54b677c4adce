namespace Evrefen.TaskScheduler.Controls
{
	/// <summary>
	/// Entry of the start type combo box: its display name and the schedule panel behind it.
	/// </summary>
	internal class Starttyp
	{
		public string Name { get; set; }

		public ITaskControl ITask { get; set; }
	}
}
