/*
 * Caches the connected device's genre list in one static array shared by every instance, with a
 * placeholder entry put at index 0 ahead of the device's genres. The Genres getter uses
 * double-checked locking. While the device is disconnected and nothing is cached, it returns null.
 * When multimedia is not accessible, it returns an empty array that is not cached, so the next
 * read tries again.
 */
using System;
using Evrefen.IDeviceLib.Data;
using Evrefen.Lima;
using Evrefen.Common;
using Evrefen.Shared;

namespace Evrefen.IDeviceManager.Controls
{
	public class MultiMediaBaseControl : BaseUserControl
	{
		private static IGenre[] _genres;
		private static readonly object _genreLockObject;

		protected IGenre[] Genres
		{
			get
			{
				// Lock-free fast path: once the cache is filled, or while the device is
				// disconnected, the current cache is returned, and it may still be null.
				if ((_genres != null) || (Frame.Device.IsConnected == false))
				{
					return _genres;
				}

				lock (_genreLockObject)
				{
					// Checked again under the lock because another thread may have filled the
					// cache while this one waited.
					if ((_genres != null) || (Frame.Device.IsConnected == false))
					{
						return _genres;
					}

					if (Frame.Device.MultiMedia.IsAccessible == false)
					{
						return new IGenre[0];
					}

					var genres = Frame.Device.MultiMedia.GetGenres();
					if (genres != null)
					{
						// Example: if the device returns 3 genres, the array has 4 slots, with the
						// placeholder at 0 and the genres at 1 to 3; if GetGenres returns null,
						// nothing is cached and null is returned.
						var array = new IGenre[genres.Length + 1];
						array[0] = new GenreDummy();
						Array.Copy(genres, 0, array, 1, genres.Length);
						_genres = array;
					}
				}

				return _genres;
			}
		}

		static MultiMediaBaseControl()
		{
			_genreLockObject=new object();
		}

		#region Constructors

		public MultiMediaBaseControl()
		{
		}

		public MultiMediaBaseControl(Frame frame, ListType listType)
			: base(frame, listType)
		{
		}

		#endregion

		#region Nested types

		/// <summary>
		/// Placeholder genre whose ID and Name are both null.
		/// </summary>
		private class GenreDummy: IGenre
		{
			#region Implementation of IEntity

			public long? ID
			{
				get { return null; }
			}

			#endregion

			#region Implementation of INamed

			public string Name
			{
				get { return null; }
			}

			#endregion

			#region Implementation of ISerializable

			public void Serialize()
			{
				//empty method body
			}

			#endregion
		}

		#endregion
	}
}
