using System.Collections.Generic;

namespace BestHTTP.SocketIO.JsonEncoders
{
    /// <summary>
    /// Default encoder/decoder implementation. Uses the internal JSON library.
    /// </summary>
    public sealed class DefaultJSonEncoder : IJsonEncoder
    {
        #region IJsonEncoder Implementation
        public List<object> Decode(string json) { return JSON.Json.Decode(json) as List<object>; }
        public string Encode(List<object> obj) { return JSON.Json.Encode(obj); }
        #endregion
    }
}
