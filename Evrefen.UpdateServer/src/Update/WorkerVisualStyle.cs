namespace Evrefen.Common.Update
{
    /// <summary>
    /// How an UpdateWorker runs: without windows of its own, and whether the setup is started
    /// silently ("/silent").
    /// </summary>
    public class WorkerVisualStyle
    {
        public WorkerVisualStyle(bool hidden, bool silentSetup)
        {
            this.Hidden = hidden;
            this.SilentSetup = silentSetup;
        }

        public bool Hidden { get; private set; }

        public bool SilentSetup { get; private set; }
    }
}
