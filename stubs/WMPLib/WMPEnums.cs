// Stand-in for the WMPLib enums WMPPlayState and WMPOpenState (Windows Media Player interop).
namespace WMPLib
{
    public enum WMPPlayState
    {
        wmppsUndefined = 0,
        wmppsStopped = 1,
        wmppsPaused = 2,
        wmppsPlaying = 3,
        wmppsScanForward = 4,
        wmppsScanReverse = 5,
        wmppsBuffering = 6,
        wmppsWaiting = 7,
        wmppsMediaEnded = 8,
        wmppsTransitioning = 9,
        wmppsReady = 10,
        wmppsReconnecting = 11,
        wmppsLast = 12
    }

    public enum WMPOpenState
    {
        wmposUndefined = 0,
        wmposPlaylistChanging = 1,
        wmposPlaylistLocating = 2,
        wmposPlaylistConnecting = 3,
        wmposPlaylistLoading = 4,
        wmposPlaylistOpening = 5,
        wmposPlaylistOpenNoMedia = 6,
        wmposPlaylistChanged = 7,
        wmposMediaChanging = 8,
        wmposMediaLocating = 9,
        wmposMediaConnecting = 10,
        wmposMediaLoading = 11,
        wmposMediaOpening = 12,
        wmposMediaOpen = 13,
        wmposBeginCodecAcquisition = 14,
        wmposEndCodecAcquisition = 15,
        wmposBeginLicenseAcquisition = 16,
        wmposEndLicenseAcquisition = 17,
        wmposBeginIndividualization = 18,
        wmposEndIndividualization = 19,
        wmposMediaWaiting = 20,
        wmposOpeningUnknownURL = 21
    }
}
