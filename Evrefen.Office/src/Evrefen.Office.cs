/*
 * Declares internal delegate types for callbacks that take a flag with a string, an integer, an
 * OffSettings object, or two flags returning a bool.
 */
using System.Windows.Forms;
using Evrefen.Office.Data;

namespace Evrefen.Office
{
	internal delegate void EnabledHandler(bool val, string common);
	internal delegate void IntegerHandler(int value);
	internal delegate void OffSettingsHandler(OffSettings offSettings);
	internal delegate bool RepairHandler(bool allSettings, bool commonSettings);
}
