/*
 * Bundles a UI culture, a device and a reload flag into one serializable object.
 */
using System;
using System.Globalization;

namespace Evrefen.IDeviceManager.Controls
{
    [Serializable]
    public class AsyncLoadContainer
    {
        public CultureInfo CurrentUICulture { get; set; }

        public Evrefen.IDeviceLib.Device Device { get; set; }

        public bool Reload { get; set; }
    }
}
