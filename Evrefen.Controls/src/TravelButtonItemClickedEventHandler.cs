namespace Evrefen.Controls
{
    public delegate void TravelButtonItemClickedEventHandler(object sender, TravelButtonItemClickedEventArgs e);
}
