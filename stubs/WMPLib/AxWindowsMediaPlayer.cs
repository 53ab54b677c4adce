// Stand-in for AxWMPLib.AxWindowsMediaPlayer, the Windows Media Player ActiveX control: a plain
// control that opens the URL it is given as media and plays nothing.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using WMPLib;

namespace AxWMPLib
{
    public delegate void _WMPOCXEvents_PlayStateChangeEventHandler(object sender, _WMPOCXEvents_PlayStateChangeEvent e);

    public class _WMPOCXEvents_PlayStateChangeEvent
    {
        public int newState;

        public _WMPOCXEvents_PlayStateChangeEvent(int newState)
        {
            this.newState = newState;
        }
    }

    public class AxWindowsMediaPlayer : Control, ISupportInitialize
    {
        private string _url;

        public AxWindowsMediaPlayer()
        {
            Ctlcontrols = new IWMPControls(this);
            settings = new IWMPSettings();
        }

        public event _WMPOCXEvents_PlayStateChangeEventHandler PlayStateChange;

        public AxHost.State OcxState { get; set; }
        public IWMPControls Ctlcontrols { get; }
        public IWMPSettings settings { get; }
        public IWMPMedia currentMedia { get; private set; }
        public bool Ctlenabled { get; set; } = true;
        public bool windowlessVideo { get; set; }
        public WMPOpenState openState { get; private set; }
        public WMPPlayState playState { get; private set; }

        public string URL
        {
            get { return _url; }
            set
            {
                _url = value;
                currentMedia = string.IsNullOrEmpty(value) ? null : new IWMPMedia();
                openState = currentMedia == null ? WMPOpenState.wmposPlaylistOpenNoMedia : WMPOpenState.wmposMediaOpen;
                if (currentMedia != null && settings.autoStart)
                    Ctlcontrols.play();
            }
        }

        public void close()
        {
            _url = null;
            currentMedia = null;
            openState = WMPOpenState.wmposUndefined;
            SetPlayState(WMPPlayState.wmppsUndefined);
        }

        internal void SetPlayState(WMPPlayState state)
        {
            playState = state;
            PlayStateChange?.Invoke(this, new _WMPOCXEvents_PlayStateChangeEvent((int)state));
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
