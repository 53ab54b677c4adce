namespace Evrefen.Backup
{
	/// <summary>
	/// A method without arguments and result, e.g. for Control.Invoke.
	/// </summary>
	internal delegate void BlankHandler();
}
