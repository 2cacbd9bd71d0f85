// Stands in for the BestHTTP pieces the vendored forms, parsers and messages build on (fields, JSON, headers, SignalR, Socket.IO).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using BestHTTP.Extensions;
using UnityEngine;

namespace BestHTTP
{
    public static class HTTPManager
    {
        public static class Logger
        {
            public static void Exception(string division, string msg, Exception ex)
            {
                Debug.Log("[" + division + "] " + msg + ": " + ex);
            }
        }
    }
}

namespace BestHTTP.Forms
{
    public partial class HTTPFieldData
    {
        public string Name { get; set; }
        public string FileName { get; set; }
        public string MimeType { get; set; }
        public Encoding Encoding { get; set; }
        public string Text { get; set; }
        public byte[] Binary { get; set; }

        public byte[] Payload
        {
            get { return Binary ?? (Binary = (Encoding ?? Encoding.UTF8).GetBytes(Text)); }
        }
    }

    public partial class HTTPFormBase
    {
        public virtual byte[] GetData()
        {
            throw new NotImplementedException();
        }

        public virtual void PrepareRequest(HTTPRequest request)
        {
            throw new NotImplementedException();
        }
    }
}

namespace BestHTTP.Extensions
{
    public static class StreamExtensions
    {
        public static void WriteLine(this Stream stream)
        {
            stream.Write(HTTPRequest.EOL, 0, HTTPRequest.EOL.Length);
        }

        public static void WriteLine(this Stream stream, string line)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(line);
            stream.Write(bytes, 0, bytes.Length);
            stream.WriteLine();
        }
    }

    public class KeyValuePairList
    {
        public List<HeaderValue> Values { get; protected set; }
    }

    public sealed class HeaderValue
    {
        public string Key { get; private set; }
        public string Value { get; private set; }

        public void Parse(string headerStr, ref int pos)
        {
            int start = pos;
            while (pos < headerStr.Length && headerStr[pos] != '=' && headerStr[pos] != ',' && headerStr[pos] != ';')
                pos++;
            Key = headerStr.Substring(start, pos - start).Trim();
            if (pos < headerStr.Length && headerStr[pos] == '=')
            {
                start = ++pos;
                for (bool quoted = false; pos < headerStr.Length && (quoted || headerStr[pos] != ',' && headerStr[pos] != ';'); pos++)
                    if (headerStr[pos] == '"') quoted = !quoted;
                Value = headerStr.Substring(start, pos - start).Trim().Trim('"');
            }
            pos++;
        }
    }
}

namespace BestHTTP.JSON
{
    public static class Json
    {
        public static string Encode(object obj)
        {
            return JsonSerializer.Serialize(obj);
        }

        public static object Decode(string json)
        {
            return Plain(JsonDocument.Parse(json).RootElement);
        }

        private static object Plain(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => Plain(p.Value));
                case JsonValueKind.Array: return e.EnumerateArray().Select(Plain).ToList();
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: return e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }
    }
}

namespace BestHTTP.SignalR
{
    public enum MessageTypes { KeepAlive, Data, Multiple, MethodCall, Result, Failure, MinRequired, Progress }
}

namespace BestHTTP.SignalR.Messages
{
    public interface IServerMessage
    {
        MessageTypes Type { get; }
        void Parse(object data);
    }

    public interface IHubMessage
    {
        ulong InvocationId { get; }
    }

    public sealed class DataMessage : IServerMessage
    {
        public object Data { get; private set; }

        MessageTypes IServerMessage.Type => MessageTypes.Data;

        void IServerMessage.Parse(object data)
        {
            Data = data;
        }
    }

    public sealed class MethodCallMessage : IServerMessage
    {
        public string Hub { get; private set; }
        public string Method { get; private set; }
        public object[] Arguments { get; private set; }

        MessageTypes IServerMessage.Type => MessageTypes.MethodCall;

        void IServerMessage.Parse(object data)
        {
            var obj = (IDictionary<string, object>)data;
            Hub = obj["H"].ToString();
            Method = obj["M"].ToString();
            Arguments = obj.TryGetValue("A", out object args) ? ((IEnumerable<object>)args).ToArray() : new object[0];
        }
    }
}

namespace BestHTTP.SocketIO
{
    public enum SocketIOErrors { Unknown, UnknownTransport, UnknownSid, BadHandshakeMethod, BadRequest, Internal, User, Custom }
}

namespace BestHTTP.SocketIO.JsonEncoders
{
    public interface IJsonEncoder
    {
        List<object> Decode(string json);
        string Encode(List<object> obj);
    }
}
