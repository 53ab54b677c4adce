/*
 * Settings passed to the echo and shake hands services: a timeout, the device endpoints and an app
 * address.
 */
using Evrefen.Shared.Data;
using System;
using System.Collections.Generic;

namespace Evrefen.Shared.Net
{
    public class CommunicationConfiguration
    {
        public TimeSpan Timeout { get; set; }

        public List<Communication> DeviceCommunications { get; }

        public string AppIPAddress { get; set; }

        public CommunicationConfiguration()
        {
            // The list is created once here and the property has no setter, so callers fill this
            // list.
            DeviceCommunications = new List<Communication>();
        }
    }
}
