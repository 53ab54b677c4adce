using System.IO;
using System.Text;
using Evrefen.Common.PList;
using Evrefen.Common.PList.Container;
using Evrefen.Common.PList.Primitives;
using Xunit;

namespace Evrefen.Common.Tests
{
    public class PListTests
    {
        [Fact]
        public void PlistRoot_ReadsXmlAndWritesBinary()
        {
            const string xml = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><plist version=\"1.0\"><dict>"
                + "<key>ringtone</key><string>system:Opening</string><key>time</key><real>1.5</real>"
                + "</dict></plist>";
            PlistRoot plist = PlistRoot.Load(Encoding.UTF8.GetBytes(xml));

            byte[] binary;
            using (MemoryStream stream = new MemoryStream())
            {
                // Reads XML and writes binary, then loads the binary again, so the XML reader,
                // binary writer and binary reader all take part.
                plist.Save(stream, PListFormat.Binary);
                binary = stream.ToArray();
            }
            PListDict root = (PListDict)PlistRoot.Load(binary).Root;

            // A binary plist starts with the ASCII magic "bplist".
            Assert.Equal("bplist", Encoding.ASCII.GetString(binary, 0, 6));
            Assert.Equal("system:Opening", ((PListString)root["ringtone"]).Value);
            Assert.Equal(1.5, ((PListReal)root["time"]).ToDouble(null));
        }
    }
}
