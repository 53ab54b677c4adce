/*
 * Converts rows of the ZADDITIONALASSETATTRIBUTES table into PhotoAdditional objects that carry
 * only the key and the original file size. The collection overload calls the single-row overload
 * for each item and keeps only the non-null results.
 */
using Evrefen.iDeviceManager.Data.Sqlite.MobileDevice.Dtos;
using Evrefen.iDeviceManager.Data.Sqlite.MobileDevice.Tables;
using System;
using System.Collections.Generic;

namespace Evrefen.iDeviceManager.Data.Sqlite.MobileDevice.Mapper
{
    class PhotoAdditionalTableMapper
    {
        internal PhotoAdditional Map(PhotoAdditionalTable source)
        {
            // A null row maps to null, which the collection overload then leaves out.
            if (source == null) { return null; }

            return new PhotoAdditional
            {
                Id = source.Id,
                Length = Convert.ToInt64(source.Length)
            };
        }

        internal IReadOnlyCollection<PhotoAdditional> Map(IEnumerable<PhotoAdditionalTable> source)
        {
            List<PhotoAdditional> mapped = new List<PhotoAdditional>();
            // A null input gives back an empty list, never null, so callers can loop over the
            // result without a check.
            if (source == null) { return mapped; }
            foreach (var item in source)
            {
                var dto = Map(item);
                // Null items are skipped, so the result can hold fewer entries than the input.
                if (dto != null) { mapped.Add(dto); }
            }
            return mapped;
        }
    }
}
