// Stand-in for the WMPLib player parts (IWMPControls, IWMPSettings, IWMPMedia) of Windows Media
// Player: they keep the values they are given and play nothing.
namespace WMPLib
{
    public class IWMPControls
    {
        private readonly AxWMPLib.AxWindowsMediaPlayer _player;

        internal IWMPControls(AxWMPLib.AxWindowsMediaPlayer player)
        {
            _player = player;
        }

        public double currentPosition { get; set; }

        public void play()
        {
            _player.SetPlayState(string.IsNullOrEmpty(_player.URL) ? WMPPlayState.wmppsReady : WMPPlayState.wmppsPlaying);
        }

        public void pause()
        {
            _player.SetPlayState(WMPPlayState.wmppsPaused);
        }

        public void stop()
        {
            currentPosition = 0;
            _player.SetPlayState(WMPPlayState.wmppsStopped);
        }
    }

    public class IWMPSettings
    {
        public int volume { get; set; } = 50;
        public bool mute { get; set; }
        public bool autoStart { get; set; } = true;
    }

    public class IWMPMedia
    {
        public double duration { get; set; }
    }
}
