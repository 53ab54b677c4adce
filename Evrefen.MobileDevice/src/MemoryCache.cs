namespace Evrefen.MobileDevice;

using System;
using System.Runtime.Caching;

internal sealed class MemoryCache
{
	/// <summary>
	/// The cache is static, so all instances share one store and keys must be unique across
	/// callers. The expiration set on an instance only applies to items that instance stores.
	/// </summary>
	private static readonly ObjectCache Cache = new System.Runtime.Caching.MemoryCache(name: nameof(Evrefen) + "." + nameof(Evrefen.MobileDevice));
	private readonly TimeSpan _defaultExpiration;

	/// <summary>
	/// Initializes a new instance of the <see cref="MemoryCache"/> class.
	/// </summary>
	/// <param name="defaultExpiration">
	/// the default expiration of a cache item
	/// </param>
	public MemoryCache(TimeSpan defaultExpiration) => _defaultExpiration = defaultExpiration;

	/// <summary>
	/// Expiry is absolute and measured from local time now. Storing an existing key again replaces
	/// the value and its expiry.
	/// </summary>
	internal void Set<T>(string key, T value, TimeSpan? individualExpiration = null) where T : class =>
		Cache.Set(key: key, value: value, absoluteExpiration: DateTime.Now.Add(individualExpiration ?? _defaultExpiration));

	internal T Get<T>(string key) where T : class => Cache.Get(key: key) as T;
}
