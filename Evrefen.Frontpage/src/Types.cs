/*
 * Declares an assembly-internal callback type taking three boolean flags and returning a boolean.
 */
namespace Evrefen.Frontpage
{
	internal delegate bool RepairHandler(bool explorer, bool editor, bool factorySetting);
}
