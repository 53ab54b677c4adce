namespace Evrefen.Registry
{
    /// <summary>A registry hive file with its size before and after compaction (bytes).</summary>
    public class Hive
    {
        public string Name { get; set; }

        public string DisplayName { get; set; }

        public string FileName { get; set; }

        public long SizeBefore { get; set; }

        public long SizeAfter { get; set; }
    }
}
