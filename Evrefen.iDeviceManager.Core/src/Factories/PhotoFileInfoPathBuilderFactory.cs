using System;
using Evrefen.App;
using Evrefen.MobileDevice;

namespace Evrefen.iDeviceManager.Factories
{
    /// <summary>
    /// Picks the thumbnail path builder for the device's thumbnail format, given the device's thumbnail file
    /// (5003.JPG gives the 5003 builder, any other the 5005 one).
    /// </summary>
    public sealed class PhotoFileInfoPathBuilderFactory : IBuilderFactory<FileInfo, IBuilder<FileInfo, string>>
    {
        private readonly IBuilder<FileInfo, string> _builder5005;
        private readonly IBuilder<FileInfo, string> _builder5003;

        public PhotoFileInfoPathBuilderFactory(IBuilder<FileInfo, string> builder5005, IBuilder<FileInfo, string> builder5003)
        {
            _builder5005 = builder5005;
            _builder5003 = builder5003;
        }

        public IBuilder<FileInfo, string> Create(FileInfo source)
        {
            return source?.Name != null && source.Name.StartsWith("5003", StringComparison.OrdinalIgnoreCase) ? _builder5003 : _builder5005;
        }
    }
}
