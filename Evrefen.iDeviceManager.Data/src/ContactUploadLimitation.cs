using System;

namespace Evrefen.iDeviceManager.Data
{
    /// <summary>
    /// Counted under the Contact type with the contact upload cap of ten per day, the same cap
    /// ContactLimitation uses.
    /// </summary>
    public sealed class ContactUploadLimitation : LimitationBase
    {
        /// <summary>When implemented on concrete class the limitation type.</summary>
        /// <value>The type.</value>
        public override LimitationType Type => LimitationType.Contact;

        /// <summary>When implemented on concrete class gets maximum items limit it can handle.</summary>
        /// <value>The maximum items per day.</value>
        public override uint MaxItemsPerDay => LimitationConstants.MaxContactUploadPerDay;
    }
}
