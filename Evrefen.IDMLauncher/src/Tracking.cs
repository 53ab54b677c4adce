/*
 * Holds the application name passed to every analytics event and view.
 */
using System;

namespace Evrefen.IDMLauncher
{
    class Tracking
    {
        internal const String AppName = "iDevice Manager Launcher";
    }
}
