/*
 * A list of ConditionalEventTrigger items that adds no members of its own.
 */
using System.Collections.Generic;
using System.Windows;

namespace Evrefen.iDeviceManager.Behaviors
{
    public class ConditionalEventTriggers : List<ConditionalEventTrigger>
    {
    }
}
