/*
 * Reads a server progress notification, whose "P" dictionary holds the invocation id under "I" and
 * the progress under "D", into two read-only properties.
 */
using System;
using System.Collections.Generic;

using BestHTTP.SignalR;

namespace BestHTTP.SignalR.Messages
{
    public sealed class ProgressMessage : IServerMessage, IHubMessage
    {
        public ulong InvocationId { get; private set; }
        public double Progress { get; private set; }

        #region IServerMessage Implementation

        MessageTypes IServerMessage.Type { get { return MessageTypes.Progress; } }

        void IServerMessage.Parse(object data)
        {
            var msg = data as IDictionary<string, object>;

            var pData = msg["P"] as IDictionary<string, object>;
            // Each value arrives as an object, so it is turned to text and parsed; a missing key
            // or non-numeric text throws.
            InvocationId = ulong.Parse(pData["I"].ToString());
            Progress = double.Parse(pData["D"].ToString());
        }
        #endregion
    }
}
