using System;

namespace Evrefen.iDeviceManager.Data
{
    /// <summary>
    /// Uses the same type and the same upload cap as ContactUploadLimitation, so both count against
    /// one daily figure of ten.
    /// </summary>
    public sealed class ContactLimitation : LimitationBase
    {
        /// <summary>When implemented on concrete class the limitation type.</summary>
        /// <value>The type.</value>
        public override LimitationType Type => LimitationType.Contact;

        /// <summary>When implemented on concrete class gets maximum items limit it can handle.</summary>
        /// <value>The maximum items per day.</value>
        public override uint MaxItemsPerDay => LimitationConstants.MaxContactUploadPerDay;
    }
}
