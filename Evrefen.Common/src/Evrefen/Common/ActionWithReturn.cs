namespace Evrefen.Common
{
	/// <summary>
	/// Work run on the background worker. It returns an AsyncResult typed by its arguments and
	/// result.
	/// </summary>
	public delegate AsyncResult<T, TResult> ActionWithReturn<T, TResult>(T argument);
	public delegate AsyncResult<T1, T2, TResult> ActionWithReturn<T1, T2, TResult>(T1 argument1, T2 argument2);
}
