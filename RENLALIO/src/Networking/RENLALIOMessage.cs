/*
 * Holds one decoded protocol response: its kind, its sender, the request id it answers and its
 * payload text.
 */
using System;

namespace RENLALIO.Networking
{
    public class RENLALIOMessage
    {
        public RENLALIOMessageType Type { get; set; }
        public string From { get; set; }
        public string RequestedCommand { get; set; }
        public string Message { get; set; }
    }
}
