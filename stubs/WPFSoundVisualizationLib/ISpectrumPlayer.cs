// Stand-in for WPFSoundVisualizationLib.ISpectrumPlayer: the player a SpectrumAnalyzer reads FFT data from.
using System.ComponentModel;

namespace WPFSoundVisualizationLib
{
    public interface ISpectrumPlayer : INotifyPropertyChanged
    {
        bool IsPlaying { get; }

        bool GetFFTData(float[] fftDataBuffer);

        int GetFFTFrequencyIndex(int frequency);
    }
}
