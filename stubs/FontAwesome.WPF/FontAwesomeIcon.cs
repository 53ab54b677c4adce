// Stand-in for FontAwesome.WPF.FontAwesomeIcon: only the members the WPF programs name.
namespace FontAwesome.WPF
{
    public enum FontAwesomeIcon
    {
        None,
        Link,
        Mobile,
        Pause,
        Play,
        Search,
        Spinner,
        Star,
        StarOutline,
        Stop,
        VolumeOff
    }
}
