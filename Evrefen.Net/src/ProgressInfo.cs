namespace Evrefen.Net
{
    /// <summary>
    /// Upload progress: file <see cref="Value"/> of <see cref="Max"/>.
    /// </summary>
    public class ProgressInfo
    {
        public string Name { get; set; }

        public int Value { get; set; }

        public int Max { get; set; }

        public int Min { get; set; }
    }
}
