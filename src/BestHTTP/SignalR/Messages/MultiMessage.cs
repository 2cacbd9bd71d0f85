/*
 * Turns one parsed JSON object into a batch message: its top-level keys set the batch's flags and
 * poll delay, and each element of its "M" array becomes its own server message. The element's keys
 * choose its type, that type's Parse reads it, and Data keeps the array's order.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using BestHTTP.JSON;

namespace BestHTTP.SignalR.Messages
{
    public sealed class MultiMessage : IServerMessage
    {
        public string MessageId { get; private set; }
        public bool IsInitialization { get; private set; }
        public string GroupsToken { get; private set; }
        public bool ShouldReconnect { get; private set; }
        public TimeSpan? PollDelay { get; private set; }

        public List<IServerMessage> Data { get; private set; }

        MessageTypes IServerMessage.Type { get { return MessageTypes.Multiple; } }

        void IServerMessage.Parse(object parsed)
        {
            var root = parsed as IDictionary<string, object>;

            // "C" and "M" are required, since the dictionary indexer throws when either key is
            // missing.
            this.MessageId = root["C"].ToString();

            object value;
            // A flag is true only when its value reads as the integer 1, and false when the key is
            // missing; a non-integer value makes int.Parse throw.
            if (root.TryGetValue("S", out value))
                this.IsInitialization = int.Parse(value.ToString()) == 1 ? true : false;
            else
                this.IsInitialization = false;

            if (root.TryGetValue("G", out value))
                this.GroupsToken = value.ToString();

            if (root.TryGetValue("T", out value))
                this.ShouldReconnect = int.Parse(value.ToString()) == 1 ? true : false;
            else
                this.ShouldReconnect = false;

            // The value is taken as milliseconds, so "L": 5000 gives a five-second delay.
            if (root.TryGetValue("L", out value))
                this.PollDelay = TimeSpan.FromMilliseconds(double.Parse(value.ToString()));

            // When "M" is not enumerable, Data stays unset.
            var data = root["M"] as IEnumerable;
            if (data != null)
            {
                this.Data = new List<IServerMessage>();

                foreach (var msg in data)
                {
                    var dictMsg = msg as IDictionary<string, object>;
                    IServerMessage serverMessage = null;
                    if (dictMsg != null)
                    {
                        // An "H" key marks a method call and an "I" key a progress message; any
                        // other element, including one that is not an object, becomes a
                        // DataMessage.
                        if (dictMsg.ContainsKey("H"))
                            serverMessage = new MethodCallMessage();
                        else if (dictMsg.ContainsKey("I"))
                            serverMessage = new ProgressMessage();
                        else
                            serverMessage = new DataMessage();
                    }
                    else
                        serverMessage = new DataMessage();

                    serverMessage.Parse(msg);
                    this.Data.Add(serverMessage);
                }
            }
        }
    }
}
