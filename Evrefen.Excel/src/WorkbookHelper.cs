/*
 * Declares an internal delegate type that takes three booleans and returns a boolean.
 */
namespace Evrefen.Excel
{
    internal delegate bool RepairHandler(bool options, bool toolbar, bool factorySetting);
}
