using System.IO;
using Evrefen.Common;

namespace Evrefen.SystemTools.Tests
{
    /// <summary>Program frame of the tests: data kept in a folder of the test.</summary>
    internal class TestFrame : FrameBase
    {
        private readonly string _dataPath;

        public TestFrame(string dataPath) : base(null)
        {
            _dataPath = dataPath.EndsWith("/") ? dataPath : dataPath + "/";
            Directory.CreateDirectory(_dataPath);
        }

        public override string DataPath
        {
            get { return _dataPath; }
        }
    }
}
