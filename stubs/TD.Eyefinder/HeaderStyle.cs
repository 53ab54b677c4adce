// Stand-in for TD.Eyefinder.HeaderStyle: look of a HeaderControl's header strip.
namespace TD.Eyefinder
{
    public enum HeaderStyle
    {
        Primary,
        Secondary,
        Raised,
        Flat,
        Category,
        Large,
        Style3,
        Blue2007,
        Vista,
        XP,
        Mac,
        System
    }
}
