// Stand-in for XPBurn.XPBurnCD (CD burning over the Windows IMAPI COM service). No recorder is found here:
// NumberOfDrives is 0, RecorderDrives is empty and the IMAPI service counts as not activated.
using System;
using System.Collections;

namespace XPBurn
{
    public delegate void NotifyEstimatedTime(int estimatedSeconds);

    public delegate void NotifyCDProgress(int completedSteps, int totalSteps);

    public delegate void NotifyCompletionStatus(uint status);

    public enum RecorderType
    {
        RecorderTypeCDR,
        RecorderTypeCDRW,
        RecorderTypeNotCDR
    }

    public enum EraseKind
    {
        Quick,
        Full
    }

    public enum RecordType
    {
        OptimalRecording,
        AudioRecording,
        DataRecording
    }

    public struct Media
    {
        public bool isBlank;
        public bool isReadWrite;
        public bool isWritable;
        public bool isUsable;
    }

    public class XPBurnCD
    {
        private readonly ArrayList _recorderDrives = new ArrayList();

        public event NotifyEstimatedTime PreparingBurn;
        public event NotifyCDProgress AddProgress;
        public event NotifyCDProgress BlockProgress;
        public event NotifyEstimatedTime ClosingDisc;
        public event NotifyCompletionStatus BurnComplete;

        public int NumberOfDrives
        {
            get { return _recorderDrives.Count; }
        }

        public ArrayList RecorderDrives
        {
            get { return _recorderDrives; }
        }

        public string BurnerDrive { get; set; }

        public string DriveLetter
        {
            get { return string.Empty; }
        }

        public string BurnerName
        {
            get { return string.Empty; }
        }

        public string VolumeName { get; set; }

        public RecorderType RecorderType
        {
            get { return RecorderType.RecorderTypeNotCDR; }
        }

        public bool IsIMAPIServiceActivated
        {
            get { return false; }
        }

        public string IMAPIServiceDisplayName
        {
            get { return "IMAPI CD-Burning COM Service"; }
        }

        public long FreeDiscSpace
        {
            get { return 0; }
        }

        public bool IsBurning
        {
            get { return false; }
        }

        public bool IsErasing
        {
            get { return false; }
        }

        public Media MediaInfo
        {
            get { return new Media(); }
        }

        public RecordType ActiveFormat { get; set; }

        public bool Cancel { get; set; }

        public void AddFile(string physicalFileName, string logicalFileName)
        {
            throw new InvalidOperationException("No CD recorder available.");
        }

        public void Erase(EraseKind eraseKind)
        {
            throw new InvalidOperationException("No CD recorder available.");
        }

        public void RecordDisc(bool simulate, bool ejectAfterBurn)
        {
            throw new InvalidOperationException("No CD recorder available.");
        }
    }
}
