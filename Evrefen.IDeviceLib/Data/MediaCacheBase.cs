/*
 * Keeps one process-wide set of media library arrays, which InitOrUpdateMediaCache fills from the
 * calling entity's Manager using the deserializers that match the device's major version.
 * Refreshes and clears share one static lock. The timestamp decides whether a call that is not
 * forced reloads, and ClearCache resets that timestamp so the next call loads again. Arrays begin
 * as empty ones from the static constructor and are reset to empty ones on every clear.
 */
using System;
using System.Threading;
using Evrefen.Serialization;

namespace Evrefen.IDeviceLib.Data
{
    /// <summary>
    /// Static cache of the media library rows shared by the media entities. It is refilled from the
    /// asking entity's database at most once every two minutes unless an update is forced.
    /// </summary>
    internal abstract class MediaCacheBase : DataBase, IDisposable
    {
        internal const byte MAX_CACHE_LIFE_MINUTES = 2;
        /// <summary>
        /// Null means the cache was never loaded, was cleared, or its last load failed.
        /// </summary>
        private static DateTime? _lastwriteCache;
        /// <summary>
        /// True only while the lock holder is inside a refresh, so a nested call on that thread can
        /// detect it.
        /// </summary>
        private static bool _initCache;
        private static readonly object _cacheLock = new object();

        internal static IMediaItem[] MediaItemsCache { get; private set; }
        internal static IMediaFile[] MediaFilesCache { get; private set; }
        internal static IAlbum[] AlbumsCache { get; private set; }
        internal static IArtist[] ArtistsCache { get; private set; }
        internal static IAlbumArtist[] AlbumArtistsCache { get; private set; }
        internal static IComposer[] ComposersCache { get; private set; }
        internal static IGenre[] GenresCache { get; private set; }
        internal static IMediaData[] MediaDataCache { get; private set; }
        internal static IStatistic[] StatisticCache { get; private set; }
        internal static IBaseLocation[] BaseLocationCache { get; private set; }

        static MediaCacheBase()
        {
            InitCacheObjects();
        }

        protected internal MediaCacheBase(IDataAccess dataAccess)
            : base(dataAccess)
        {
        }

        protected internal void InitOrUpdateMediaCache(bool update = false)
        {
            // A refresh already running makes later callers wait for it on the lock; only a
            // nested call on the refreshing thread goes on with the current cache.
            bool lockTaken = false;
            bool refreshing = false;
            try
            {
                Monitor.Enter(_cacheLock, ref lockTaken);
                if (_initCache)
                    return;
                // The flag is set before the freshness check, so the finally block also resets it
                // when the cache is still fresh.
                _initCache = refreshing = true;
                // For example, a load 1.5 minutes ago gives 1.5 < 2 and returns, while one 2.5
                // minutes ago reloads.
                if (!update && _lastwriteCache.HasValue && DateTime.Now.Subtract(_lastwriteCache.Value).TotalMinutes < MAX_CACHE_LIFE_MINUTES)
                    return;
                // For major versions below 5, only BaseLocationCache is filled, so the other
                // arrays stay empty from this clear. Versions above 5 match no branch and leave
                // every array empty.
                ClearCache();
                try
                {
                    if (Device.ProductVersion.Major < 5)
                    {
                        BaseLocationCache = iOS4.BaseLocation.Deserialize(Manager);
                    }
                    else if (Device.ProductVersion.Major == 5)
                    {
                        AlbumArtistsCache = iOS5.AlbumArtist.Deserialize(Manager);
                        AlbumsCache = iOS5.Album.Deserialize(Manager);
                        ArtistsCache = iOS5.Artist.Deserialize(Manager);
                        ComposersCache = iOS5.Composer.Deserialize(Manager);
                        GenresCache = iOS5.Genre.Deserialize(Manager);
                        StatisticCache = iOS5.Statistic.Deserialize(Manager);
                        BaseLocationCache = iOS5.BaseLocation.Deserialize(Manager);
                        MediaFilesCache = iOS5.MediaFile.Deserialize(Manager);
                        MediaItemsCache = iOS5.MediaItem.Deserialize(Manager);
                    }
                }
                catch (Exception ex)
                {
                    // Discards arrays already filled earlier in the same branch, so a half-loaded
                    // cache is never left behind.
                    ClearCache();
                    Evrefen.Common.Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
                    return;
                }
                // Stamped only after a successful load, so a failed load is retried on the next
                // call.
                _lastwriteCache = DateTime.Now;
            }
            finally
            {
                // Only the call that set the flag clears it; a nested call that returned early
                // must not end the outer refresh.
                if (refreshing)
                    _initCache = false;
                if (lockTaken)
                    Monitor.Exit(_cacheLock);
            }
        }

        internal static void ClearCache()
        {
            // The lock is re-entrant, so this also works when called from inside
            // InitOrUpdateMediaCache.
            lock (_cacheLock)
            {
                _lastwriteCache = null;
                InitCacheObjects();
            }
        }

        public virtual void Dispose()
        {
            // The cache is static, so disposing any one entity empties it for all entities and
            // forces the next call to reload.
            ClearCache();
        }

        /// <summary>
        /// Runs without the lock from the static constructor and under the lock from ClearCache.
        /// </summary>
        private static void InitCacheObjects()
        {
            AlbumArtistsCache = new IAlbumArtist[0];
            AlbumsCache = new IAlbum[0];
            ArtistsCache = new IArtist[0];
            ComposersCache = new IComposer[0];
            GenresCache = new IGenre[0];
            MediaFilesCache = new IMediaFile[0];
            MediaItemsCache = new IMediaItem[0];
            MediaDataCache = new IMediaData[0];
            StatisticCache = new IStatistic[0];
            BaseLocationCache = new IBaseLocation[0];
        }
    }
}
