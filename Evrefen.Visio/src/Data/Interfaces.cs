/*
 * Declares two internal callback types: one takes three repair flags and returns a bool, the other
 * receives a VisioSecurity value.
 */
namespace Evrefen.Visio.Data
{
	internal delegate bool RepairHandler (bool options, bool toolbars, bool factorySetting);
	internal delegate void VisioSecurityDataHandler (VisioSecurity secDatas);
}
