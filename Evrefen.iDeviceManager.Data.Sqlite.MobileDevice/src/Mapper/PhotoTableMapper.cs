/*
 * Turns rows read from the asset table into Photo objects, either one row at a time or a whole
 * sequence. The sequence overload calls the single-row overload for each element and drops any
 * null results. A null sequence or null rows therefore give an empty or shorter list rather than
 * an exception. Nullable and integer columns become plain values here.
 */
using System.Collections.Generic;
using Evrefen.iDeviceManager.Data.Sqlite.MobileDevice.Dtos;
using Evrefen.iDeviceManager.Data.Sqlite.MobileDevice.Tables;

namespace Evrefen.iDeviceManager.Data.Sqlite.MobileDevice.Mapper
{
    internal class PhotoTableMapper
    {
        /// <summary>
        /// Returns null for a null row; otherwise copies each column onto the matching Photo
        /// property.
        /// </summary>
        internal Photo Map(PhotoTable source)
        {
            if (source == null)
            {
                return null;
            }

            var result = new Photo
            {
                FileName = source.FileName,
                Id = source.Id,
                Directory = source.Directory,
                Width = source.Width,
                Height = source.Height,
                MediaFormatType = source.MediaFormatType,
                Duration = source.Duration ?? default,
                MarkedAsDeleted = source.MarkedAsDeleted == 1,
                Longitude = source.Longitude,
                Latitude = source.Latitude,
                CreateDate = source.CreateDate,
                ModifiedDate = source.ModifiedDate,
                AdditionalId = source.AdditionalId,
                Orientation = source.Orientation,
                AvailableOnDevice = GetAvailabilityState(source.LocalResourceState)
            };

            return result;
        }

        internal IReadOnlyCollection<Photo> Map(IEnumerable<PhotoTable> source)
        {
            // The list is created before the null check so callers always receive a non-null
            // collection.
            var result = new List<Photo>();
            if (source == null)
            {
                return result;
            }

            foreach (var photoTable in source)
            {
                var dto = Map(photoTable);
                if (dto != null)
                {
                    result.Add(dto);
                }
            }

            return result;
        }

        /// <summary>
        /// Only the values 2 and 32 give true; every other value, for example 0, gives false.
        /// </summary>
        private bool GetAvailabilityState(long sourceLocalResourceState)
        {
            switch (sourceLocalResourceState)
            {
                case 2:
                    return true;
                case 32:
                    return true;
                default:
                    return false;
            }
        }
    }
}
