namespace Evrefen.UpdateServer
{
    using System.Reflection;

    /// <summary>
    /// The running program's assembly name, used as the event log source.
    /// </summary>
    internal static class CalledAssembly
    {
        internal static string Name
        {
            get { return Assembly.GetExecutingAssembly().GetName().Name; }
        }
    }
}
