/*
 * Describes one tool run: the service to launch, its argument text, the accepted exit codes (0 and
 * -4 unless replaced) and a 20-minute timeout.
 */
using System;

namespace Evrefen.MobileDevice.Backup
{
    internal sealed class Command
    {
        internal CommandService Service { get; set; }
        internal string Arguments { get; set; }        
        
        internal int[] ValidErrorCodes { get; set; } = { 0, -4 };
        internal TimeSpan ExecutionTimeout { get; set; } = TimeSpan.FromMinutes(20);
    }
}
