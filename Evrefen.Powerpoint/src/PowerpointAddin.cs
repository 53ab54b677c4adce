/*
 * Declares a delegate type for methods that take two boolean flags and return a boolean.
 */
namespace Evrefen.Powerpoint
{
	internal delegate bool RepairHandler (bool options, bool factorySetting);
}
