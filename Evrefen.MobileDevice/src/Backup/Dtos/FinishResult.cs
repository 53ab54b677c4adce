using System.Collections.Generic;

namespace Evrefen.MobileDevice.Backup.Dtos
{
    /// <summary>
    /// Represents a result on operation complete.
    /// </summary>
    internal class FinishResult
    {
        /// <summary>
        /// Gets or sets a value indicating whether the operation is finished.
        /// </summary>
        internal bool Completed { get; set; }

        /// <summary>
        /// Gets or sets the result error or success status.
        /// </summary>
        internal ParseResult Status { get; set; }

        /// <summary>
        /// Gets the associated errors.
        /// </summary>
        internal Dictionary<string, string> Errors { get; }

        /// <summary>
        /// Errors is get-only and created here, so it is never null and callers add to it instead
        /// of replacing it.
        /// </summary>
        public FinishResult()
        {
            this.Errors = new Dictionary<string, string>();
        }
    }
}
