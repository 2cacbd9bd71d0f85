#if !BESTHTTP_DISABLE_SIGNALR_CORE && !BESTHTTP_DISABLE_WEBSOCKET
using System;
using System.Collections.Generic;

namespace BestHTTP.SignalR.Messages
{
    public sealed class FailureMessage : IServerMessage, IHubMessage
    {
        public ulong InvocationId { get; private set; }

        public bool IsHubError { get; private set; }

        public string ErrorMessage { get; private set; }

        public string StackTrace { get; private set; }

        public IDictionary<string, object> AdditionalData { get; private set; }

        public IDictionary<string, object> State { get; private set; }

        #region IServerMessage implementation

        void IServerMessage.Parse(object data)
        {
            var obj = data as IDictionary<string, object>;
            InvocationId = UInt64.Parse(obj["I"].ToString());

            object value;

            // Optional, defaults to null if not provided.
            if (obj.TryGetValue("E", out value))
                ErrorMessage = value.ToString();

            // Optional, defaults to false if not provided.
            if (obj.TryGetValue("H", out value))
                IsHubError = Int32.Parse(value.ToString()) == 1 ? true : false;

            // Optional.
            if (obj.TryGetValue("D", out value))
                AdditionalData = value as IDictionary<string, object>;

            // Optional.
            if (obj.TryGetValue("T", out value))
                StackTrace = value.ToString();

            // Optional.
            if (obj.TryGetValue("S", out value))
                State = value as IDictionary<string, object>;
        }

        MessageTypes IServerMessage.Type { get { return MessageTypes.Failure; } }

        #endregion
    }
}
#endif
