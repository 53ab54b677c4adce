/*
 * Groups an IPerson, IContact, IAddress, a label choice, button text and a HasChanges flag into
 * one mutable holder, and only LabelText has any logic.
 */
using Evrefen.IDeviceLib.Data;
using Evrefen.IDeviceLib.Data.iOS4;

namespace Evrefen.IDeviceManager.Controls
{
    public class ContactEditContainer
    {
        private string _labelText;
        public IPerson Person { get; set; }
        public IContact Contact { get; set; }
        public IAddress Address { get; set; }
        public LabelType Label { get; set; }
        public string LabelText
        {
            get
            {
                // For any Label other than Custom the getter returns null, but the setter still
                // stores the text, so switching Label back to Custom makes it visible again.
                if (Label != LabelType.Custom)
                    return null;
                return _labelText;
            }
            set { _labelText = value; }
        }
        public string ButtonText { get; set; }
        public bool HasChanges { get; set; }
    }
}
