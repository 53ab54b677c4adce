/*
 * Turns photo copy progress into status text: a remaining-seconds estimate becomes a localized
 * finish-in string, and each imported file advances a counter and rebuilds the status line with
 * its type, name, transferred size and position.
 */
using System;
using System.Globalization;
using Evrefen.iDeviceManager.Data;
using Evrefen.iDeviceManager.Models;
using Evrefen.App;
using Evrefen.App.Extensions;

namespace Evrefen.iDeviceManager.ViewModels
{
    public sealed partial class PhotosViewModel : ViewModelBase
    {
        private void StartDelayingCopyTimer(double finishInSeconds)
        {
            // Skipping NaN and infinity leaves RestCopyRuntime unchanged and keeps
            // TimeSpan.FromSeconds, which throws on those values, from being called.
            if (!double.IsInfinity(finishInSeconds) && !double.IsNaN(finishInSeconds))
            {
                // Strictly more than a minute: 90 seconds triggers the delaying step, exactly 60
                // does not.
                if (finishInSeconds > 60)
                {
                    StartCopyToOnlineStorageDelaying();
                }

                var timeCounter = TimeSpan.FromSeconds(finishInSeconds).ToDynamicString(CultureInfo.CurrentUICulture);
                RestCopyRuntime = string.Format(_photosResources.GetString("FinishIn"), timeCounter);
            }
        }

        private void ImportFile(PhotoFileInfo photoFileInfo, ulong transferredSize)
        {
            // The counter is incremented before formatting, so the first imported file shows as 1
            // of FileCopyMaximum.
            FileCopyValue++;
            FileCopyName = string.Format(_photosResources.GetString("CopyFileWithSizeTo"), GetFileTypeName(photoFileInfo.Name), photoFileInfo.NameWithoutExtension, _photosResources.GetString("CopyDropbox.Text"), transferredSize.ToFileSizeFormat(2), FileCopyValue, FileCopyMaximum);
        }

        private static bool IsImageOfFile(ImageModel image, PhotoFileInfo photoFileInfo)
        {
            return image.Id == photoFileInfo.Id;
        }
    }
}
