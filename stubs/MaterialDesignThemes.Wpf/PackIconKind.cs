// Stand-in for MaterialDesignThemes.Wpf.PackIconKind: only the members the WPF programs name.
namespace MaterialDesignThemes.Wpf
{
    public enum PackIconKind
    {
        AccountAlert,
        AccountOff,
        AlertCircle,
        CheckCircle,
        CheckCircleOutline,
        ChevronDown,
        ChevronRight,
        ChevronUp,
        Email,
        Eye,
        FilterOutline,
        Folder,
        LanConnect,
        Phone,
        ProgressHelper,
        Skype,
        SubMenuDown,
        Usb,
        Wifi
    }
}
