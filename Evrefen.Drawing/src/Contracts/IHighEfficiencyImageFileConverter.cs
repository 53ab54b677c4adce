using System.Drawing;

namespace Evrefen.Drawing.Contracts
{
    public interface IHighEfficiencyImageFileConverter
    {
        Bitmap ToJpg(string sourceFilePath);

        void ToJpg(string sourceFilePath, string destinationFilePath);
    }
}
