/*
 * Defines a callback type that receives a collection of autostart settings.
 */
using Evrefen.Autorun.Data;

namespace Evrefen.Autorun
{
	internal delegate void AutostartElementsHandler(AutostartSettingsCollection AutoSetCol);
}
