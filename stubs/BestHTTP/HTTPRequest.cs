// Stands in for BestHTTP's request and response: real HTTP through HttpClient, the callback delivered on the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using UnityEngine;

namespace BestHTTP
{
    public enum HTTPMethods { Get, Head, Post, Put, Delete, Patch }

    public enum HTTPRequestStates { Initial, Queued, Processing, Finished, Error, Aborted, ConnectionTimedOut, TimedOut }

    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    public sealed class HTTPResponse
    {
        internal HTTPResponse(int statusCode, byte[] data)
        {
            StatusCode = statusCode;
            Data = data;
        }

        public int StatusCode { get; }
        public bool IsSuccess => StatusCode >= 200 && StatusCode < 300;
        public byte[] Data { get; }
        public string DataAsText => Encoding.UTF8.GetString(Data);
    }

    public sealed partial class HTTPRequest : IEnumerator
    {
        public static readonly byte[] EOL = { 13, 10 };

        private static readonly HttpClient client = new HttpClient(new SocketsHttpHandler { ConnectTimeout = TimeSpan.FromSeconds(20) })
        {
            Timeout = System.Threading.Timeout.InfiniteTimeSpan
        };

        private readonly Dictionary<string, List<string>> headers = new Dictionary<string, List<string>>();
        private readonly OnRequestFinishedDelegate callback;

        public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback)
        {
            Uri = uri;
            MethodType = methodType;
            this.callback = callback;
        }

        public Uri Uri { get; }
        public HTTPMethods MethodType { get; }
        public byte[] RawData { get; set; }
        public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(60);
        public HTTPRequestStates State { get; private set; }
        public Exception Exception { get; private set; }
        public HTTPResponse Response { get; private set; }

        public void AddHeader(string name, string value)
        {
            if (!headers.TryGetValue(name, out var values))
                headers[name] = values = new List<string>();
            values.Add(value);
        }

        public void SetHeader(string name, string value)
        {
            headers[name] = new List<string> { value };
        }

        public string DumpHeaders()
        {
            return string.Concat(headers.Select(h => h.Key + ": " + string.Join(", ", h.Value) + "\r\n"));
        }

        public HTTPRequest Send()
        {
            State = HTTPRequestStates.Processing;
            Engine.Track(System.Threading.Tasks.Task.Run(Process));
            return this;
        }

        private async System.Threading.Tasks.Task Process()
        {
            var message = new HttpRequestMessage(new HttpMethod(MethodType.ToString().ToUpperInvariant()), Uri);
            if (RawData != null)
                message.Content = new ByteArrayContent(RawData);
            foreach (var header in headers)
            {
                if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value))
                {
                    message.Content ??= new ByteArrayContent(new byte[0]);
                    message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
            }
            var state = HTTPRequestStates.Finished;
            HTTPResponse response = null;
            Exception error = null;
            using (var timeout = new CancellationTokenSource(Timeout))
            {
                try
                {
                    if (!Engine.NetworkReachable)
                        throw new HttpRequestException("The device has no network connection");
                    using (var reply = await client.SendAsync(message, timeout.Token).ConfigureAwait(false))
                    {
                        byte[] data = await reply.Content.ReadAsByteArrayAsync(timeout.Token).ConfigureAwait(false);
                        response = new HTTPResponse((int)reply.StatusCode, data);
                    }
                }
                catch (OperationCanceledException) when (timeout.IsCancellationRequested)
                {
                    state = HTTPRequestStates.TimedOut;
                    error = new TimeoutException("Processing the request Timed Out!");
                }
                catch (Exception e)
                {
                    state = HTTPRequestStates.Error;
                    error = e;
                }
            }
            Engine.Post(() =>
            {
                State = state;
                Exception = error;
                Response = response;
                callback?.Invoke(this, response);
            });
        }

        public object Current => null;

        public bool MoveNext()
        {
            return State < HTTPRequestStates.Finished;
        }

        public void Reset()
        {
            throw new NotSupportedException();
        }
    }
}
