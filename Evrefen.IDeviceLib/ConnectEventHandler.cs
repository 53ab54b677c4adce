namespace Evrefen.IDeviceLib
{
    public delegate void ConnectEventHandler(object sender, ConnectEventArgs args);
}
