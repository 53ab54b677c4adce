/*
 * Holds static media library arrays (album artists, albums, artists, composers, genres, files,
 * items, data) that every subclass instance shares, and reloads them from the device database.
 * InitOrUpdateMediaCache takes a lock and skips reloads younger than two minutes unless forced.
 * Otherwise it empties the caches and fills them with either the iOS4 or the iOS5 record types,
 * chosen by the device's major version. ClearCache takes the same lock and resets each cache to an
 * empty array. After a failed load the caches stay empty and no load time is recorded.
 */
using System;
using Evrefen.Serialization;
using System.Threading;

namespace Evrefen.IPhoneLib.Data
{
    abstract class MediaCacheBase : DataBase, IDisposable
    {
        /// <summary>
        /// Age limit in minutes for the cached data, compared against the time elapsed since
        /// _lastwriteCache.
        /// </summary>
        internal const byte MAX_CACHE_LIFE_MINUTES = 2;
        /// <summary>
        /// Time of the last successful load; null means nothing has been loaded yet or the last
        /// load failed, and either case forces a reload.
        /// </summary>
        static DateTime? _lastwriteCache;
        internal static IMediaItem[] MediaItemsCache { get; private set; }
        internal static IMediaFile[] MediaFilesCache { get; private set; }
        internal static IAlbum[] AlbumsCache { get; private set; }
        internal static IArtist[] ArtistsCache { get; private set; }
        internal static IAlbumArtist[] AlbumArtistsCache { get; private set; }
        internal static IComposer[] ComposersCache { get; private set; }
        internal static IGenre[] GenresCache { get; private set; }
        internal static IMediaData[] MediaDataCache { get; private set; }
        /// <summary>
        /// Raised while a refresh is in progress, so that a nested call on the same thread returns
        /// at once instead of reloading again.
        /// </summary>
        static bool _initCache;
        /// <summary>
        /// Guards both loading and clearing. Monitor locks are re-entrant, so ClearCache can take
        /// this lock again while InitOrUpdateMediaCache already holds it.
        /// </summary>
        static readonly object _cacheLock = new object();


        /// <summary>
        /// Gives every cache an empty array before the first load, so readers never see null on a
        /// fresh start.
        /// </summary>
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
            // nested call on the refreshing thread returns at once.
            bool lockTaken = false;
            bool refreshing = false;
            try
            {
                Monitor.Enter(_cacheLock, ref lockTaken);
                if (_initCache) return;
                // The flag is raised inside the lock so nested calls skip while this refresh
                // runs; the finally block of this call lowers it again.
                _initCache = refreshing = true;
                //when update==true then initialize the full cache
                if (!update && _lastwriteCache.HasValue)  //when update==false then update the cache at most once every 2 minutes
                {
                    // Example: last load at 10:00 and a call at 10:01:30 gives 1.5 minutes, which
                    // is under 2, so the cache is kept; a call at 10:02 gives 2.0 and triggers a
                    // reload.
                    if (DateTime.Now.Subtract(_lastwriteCache.Value).TotalMinutes < MAX_CACHE_LIFE_MINUTES)
                    {
                        return;
                    }
                }
                
                // Empties the caches before reloading, so any array that the chosen branch does
                // not assign ends up empty rather than stale.
                ClearCache();

                try
                {
                    // Devices below major version 5 use the iOS4 types. That branch reads files
                    // from MediaLocationDataAccess and never assigns MediaItemsCache, which
                    // therefore stays empty.
                    if (SystemVersion.ProductVersion.Major < 5)
                    {
                        AlbumArtistsCache = iOS4.AlbumArtist.Deserialize(DeviceManager.MediaLibDataAccess);
                        AlbumsCache = iOS4.Album.Deserialize(DeviceManager.MediaLibDataAccess);
                        ArtistsCache = iOS4.Artist.Deserialize(DeviceManager.MediaLibDataAccess);
                        ComposersCache = iOS4.Composer.Deserialize(DeviceManager.MediaLibDataAccess);
                        GenresCache = iOS4.Genre.Deserialize(DeviceManager.MediaLibDataAccess);
                        MediaFilesCache = iOS4.MediaFile.Deserialize(DeviceManager.MediaLocationDataAccess);
                        MediaDataCache = iOS4.MediaData.Deserialize(DeviceManager.MediaLibDataAccess);
                    }
                    else
                    {
                        AlbumArtistsCache = iOS5.AlbumArtist.Deserialize(DeviceManager.MediaLibDataAccess);
                        AlbumsCache = iOS5.Album.Deserialize(DeviceManager.MediaLibDataAccess);
                        ArtistsCache = iOS5.Artist.Deserialize(DeviceManager.MediaLibDataAccess);
                        ComposersCache = iOS5.Composer.Deserialize(DeviceManager.MediaLibDataAccess);
                        GenresCache = iOS5.Genre.Deserialize(DeviceManager.MediaLibDataAccess);
                        MediaFilesCache = iOS5.MediaFile.Deserialize(DeviceManager.MediaLibDataAccess);
                        MediaItemsCache = iOS5.MediaItem.Deserialize(DeviceManager.MediaLibDataAccess);
                        MediaDataCache = iOS5.MediaData.Deserialize(DeviceManager.MediaLibDataAccess);
                    }
                }
                catch (Exception ex)
                {
                    // A partial load is discarded, so callers never see some tables filled and
                    // others missing.
                    ClearCache();
                    _lastwriteCache = null;
                    Evrefen.Common.Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
                    return;
                }

                // The time is stamped only after a successful load, so a failed load is retried
                // on the next call.
                _lastwriteCache = DateTime.Now;
                _initCache = false;
            }
            finally
            {
                if (refreshing) _initCache = false;
                if (lockTaken) Monitor.Exit(_cacheLock);
            }
        }

        /// <summary>
        /// Clears each array's contents before dropping it, which also empties any reference a
        /// caller still holds. It then swaps in fresh empty arrays.
        /// </summary>
        internal static void ClearCache()
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter(_cacheLock, ref lockTaken);

                if (AlbumArtistsCache != null) Array.Clear(AlbumArtistsCache, 0, AlbumArtistsCache.Length);
                AlbumArtistsCache = null;
                
                if (AlbumsCache != null) Array.Clear(AlbumsCache, 0, AlbumsCache.Length);
                AlbumsCache = null;
                
                if (ArtistsCache != null) Array.Clear(ArtistsCache, 0, ArtistsCache.Length);
                ArtistsCache = null;

                if (ComposersCache != null) Array.Clear(ComposersCache, 0, ComposersCache.Length);
                ComposersCache = null;

                if (GenresCache != null) Array.Clear(GenresCache, 0, GenresCache.Length);
                GenresCache = null;

                if (MediaFilesCache != null) Array.Clear(MediaFilesCache, 0, MediaFilesCache.Length);
                MediaFilesCache = null;

                if (MediaItemsCache != null) Array.Clear(MediaItemsCache, 0, MediaItemsCache.Length);
                MediaItemsCache = null;

                if (MediaDataCache != null) Array.Clear(MediaDataCache, 0, MediaDataCache.Length);
                MediaDataCache = null;

                InitCacheObjects();
            }
            finally
            {
                if (lockTaken) Monitor.Exit(_cacheLock);
            }
        }

        /// <summary>
        /// The caches are static, so disposing any one instance clears the data shared by all of
        /// them.
        /// </summary>
        public virtual void Dispose()
        {
            ClearCache();
        }


        public override void Serialize()
        {
            //not necessary
        }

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
        }
    }
}
