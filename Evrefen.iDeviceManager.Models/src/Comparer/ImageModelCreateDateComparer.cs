using System;
using System.Collections.Generic;
using Evrefen.iDeviceManager.Models;

namespace Evrefen.iDeviceManager.Comparer
{
    /// <summary>
    /// Orders images by their create date, oldest first, or newest first when descending.
    /// </summary>
    public sealed class ImageModelCreateDateComparer : IComparer<ImageModel>
    {
        private readonly bool _isDescending;

        public ImageModelCreateDateComparer(bool isDescending)
        {
            _isDescending = isDescending;
        }

        public int Compare(ImageModel x, ImageModel y)
        {
            var result = DateTime.Compare(x?.CreateDateTime ?? DateTime.MinValue, y?.CreateDateTime ?? DateTime.MinValue);
            return _isDescending ? -result : result;
        }
    }
}
