using System;
using System.Collections.Generic;
using Evrefen.iDeviceManager.Models;

namespace Evrefen.iDeviceManager.Comparer
{
    /// <summary>
    /// Orders images by their file name (case ignored), A to Z, or Z to A when descending.
    /// </summary>
    public sealed class ImageModelNameComparer : IComparer<ImageModel>
    {
        private readonly bool _isDescending;

        public ImageModelNameComparer(bool isDescending)
        {
            _isDescending = isDescending;
        }

        public int Compare(ImageModel x, ImageModel y)
        {
            var result = StringComparer.CurrentCultureIgnoreCase.Compare(x?.Name, y?.Name);
            return _isDescending ? -result : result;
        }
    }
}
