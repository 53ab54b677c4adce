using System.Threading.Tasks;

namespace Evrefen.Net
{
    /// <summary>
    /// What an upload does with the tag of a file of an online storage (<see cref="FileInfo.Tag"/>).
    /// </summary>
    public static class NetFileInfoTag
    {
        /// <summary>
        /// Marks the file with the tag.
        /// </summary>
        public sealed class AddTag
        {
            private readonly string _tag;

            public AddTag(string tag)
            {
                _tag = tag;
            }

            public Task ExecuteAsync(IStorageClient client, FileInfo file) => client.AddTagAsync(file, _tag);
        }
    }
}
