// Stand-in for WPFSoundVisualizationLib.SpectrumAnalyzer: keeps the registered player; draws nothing.
using System.Windows.Controls;

namespace WPFSoundVisualizationLib
{
    public class SpectrumAnalyzer : Control
    {
        private ISpectrumPlayer _soundPlayer;

        public void RegisterSoundPlayer(ISpectrumPlayer soundPlayer)
        {
            _soundPlayer = soundPlayer;
        }
    }
}
