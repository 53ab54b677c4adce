namespace Evrefen.Common.Update
{
    using System;

    /// <summary>
    /// What the update service reports for an installed program: the program, the installed
    /// version the question was asked for, the newest version and where to download it.
    /// </summary>
    [Serializable]
    public class OnlineVersionData
    {
        public string ApplicationName { get; set; }

        public Version CurrentVersion { get; set; }

        public Version OnlineVersion { get; set; }

        public string DownloadUrl { get; set; }

        public long FileLength { get; set; }
    }
}
