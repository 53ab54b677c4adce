namespace Evrefen.Controls
{
    public delegate void ChangeRotateEventHandler(object sender, ChangeRotateEventArgs e);
    public delegate void ChangeRotateRateEventHandler(object sender, ChangeRotateRateEventArgs e);
    public delegate void StandardLabelEventHandler(object sender, StandardLabelEventArgs e);
}
