/*
 * Picks how a root is given: 0 for special folder, 1 for path.
 */
namespace Evrefen.Common.ShellLib
{
    public enum RootTypeOptions
    {
        BySpecialFolder = 0,
        ByPath = 1
    }
}
