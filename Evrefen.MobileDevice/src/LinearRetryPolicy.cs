namespace Evrefen.MobileDevice;

using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// describes a linear retry policy
/// </summary>
internal sealed class LinearRetryPolicy : IRetryPolicy
{
	/// <summary>
	/// Holds shared state, so one instance must not run two calls at once.
	/// </summary>
	private int _reTriesCounter;
	private readonly int _maxReTries;
	private readonly TimeSpan _waitTime;

	/// <inheritdoc/>
	int IRetryPolicy.MaxReTries => _maxReTries;

	/// <inheritdoc/>
	TimeSpan IRetryPolicy.WaitTime => _waitTime;

	/// <summary>
	/// Initializes a new instance of the <see cref="LinearRetryPolicy"/> class.
	/// </summary>
	internal LinearRetryPolicy()
		: this(maxRetries: 3, waitTime: TimeSpan.FromMilliseconds(value: 100))
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="LinearRetryPolicy"/> class.
	/// </summary>
	/// <param name="maxRetries">
	/// the maximum number of retries until stop
	/// </param>
	/// <param name="waitTime">
	/// the time to wait until next call
	/// </param>
	internal LinearRetryPolicy(int maxRetries, TimeSpan waitTime)
	{
		// Zero or negative retries are rejected. With the default constructor the action runs at
		// most 4 times, once plus 3 retries, with a 100 ms wait after each failure but a last
		// one that throws.
		if (maxRetries <= 0)
		{
			throw new ArgumentOutOfRangeException(paramName: nameof(maxRetries));
		}

		_maxReTries = maxRetries;
		_waitTime = waitTime;
	}

	/// <inheritdoc/>
	void IRetryPolicy.Execute<TOut>(Func<TOut> action)
	{
		// The counter is reset so that every public call gets the full number of retries.
		_reTriesCounter = 0;

		this.Execute(action: action);
	}

	/// <inheritdoc/>
	async Task IRetryPolicy.ExecuteAsync<TOut>(Func<TOut> action, CancellationToken token)
	{
		_reTriesCounter = 0;

		await this.ExecuteAsync(action: action, token: token);
	}

	/// <summary>
	/// invokes the given functor
	/// </summary>
	/// <param name="action">
	/// the functor to invoke
	/// </param>
	/// <typeparam name="TOut">
	/// the functors return type
	/// </typeparam>
	private void Execute<TOut>(Func<TOut> action)
	{
		var result = this.Exec(action: action);

		// A default result (null, 0 or false) counts as a failure, and so does an exception
		// swallowed in Exec before the last attempt; the last attempt's exception reaches the
		// caller. A call that legitimately returns the default is therefore always retried.
		if (EqualityComparer<TOut>.Default.Equals(x: result, y: default(TOut)))
		{
			// The wait also happens after the last attempt that returned the default, before giving
			// up. A default result raises no error when the retries run out.
			Thread.Sleep(timeout: _waitTime);

			if (_reTriesCounter < _maxReTries)
			{
				++_reTriesCounter;
				this.Execute(action: action);
			}
		}
	}

	/// <summary>
	/// invokes the given functor
	/// </summary>
	/// <param name="action">
	/// the functor to invoke
	/// </param>
	/// <param name="token">
	/// the cancellationToken
	/// </param>
	/// <typeparam name="TOut">
	/// the functors return type
	/// </typeparam>
	/// <returns>
	/// the functors return value
	/// </returns>
	private async Task ExecuteAsync<TOut>(Func<TOut> action, CancellationToken token)
	{
		var result = this.Exec(action: action);

		if (EqualityComparer<TOut>.Default.Equals(x: result, y: default(TOut)))
		{
			// Cancelling the token throws TaskCanceledException here and stops any further
			// retries.
			await Task.Delay(delay: _waitTime, cancellationToken: token);

			if (_reTriesCounter < _maxReTries)
			{
				++_reTriesCounter;
				await this.ExecuteAsync(action: action, token: token);
			}
		}
	}

	/// <summary>
	/// invokes the given functor
	/// </summary>
	/// <param name="action">
	/// the functor to invoke
	/// </param>
	/// <typeparam name="TOut">
	/// the functors return type
	/// </typeparam>
	/// <returns>
	/// the functors return value
	/// </returns>
	private TOut Exec<TOut>(Func<TOut> action)
	{
		TOut result;

		try
		{
			if (action != null)
			{
				result = action.Invoke();
			}
			else
			{
				throw new ArgumentNullException(paramName: nameof(action), message: $"The given {nameof(action)} can not be null.");
			}
		}
		catch (ArgumentNullException)
		{
			throw;
		}
		catch when (_reTriesCounter < _maxReTries)
		{
			result = default;
		}

		return result;
	}
}
