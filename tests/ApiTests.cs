using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public sealed class ServerStandInFixture : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port, so the constructor reads the bound address from
        /// App.Urls only after StartAsync; relative paths such as v1/time then resolve against it.
        /// </summary>
        public readonly WebApplication App = ServerStandIn.Create("http://127.0.0.1:0");
        public readonly HttpClient Client = new HttpClient();

        public ServerStandInFixture()
        {
            App.StartAsync().GetAwaiter().GetResult();
            Client.BaseAddress = new Uri(App.Urls.First());
        }

        public void Dispose()
        {
            Client.Dispose();
            App.DisposeAsync().AsTask().GetAwaiter().GetResult();
        }
    }

    [Collection("Engine")]
    public class ApiTests : IClassFixture<ServerStandInFixture>, IDisposable
    {
        readonly HttpClient server;

        public ApiTests(ServerStandInFixture fixture)
        {
            server = fixture.Client;
            Engine.Reset();
            Environment.SetEnvironmentVariable("API_URL", server.BaseAddress.ToString());
            _ = Singleton<SaveGame>.Instance;
            Engine.Run(0.5f);
        }

        public void Dispose()
        {
            // Two tests point API_URL at another port and one turns reachability off, so both are
            // undone here before the next test uses the fixture's server.
            Environment.SetEnvironmentVariable("API_URL", null);
            Engine.NetworkReachable = true;
            Engine.Reset();
        }

        static ApiManager Api => Singleton<ApiManager>.Instance;

        static string NewNick() => "P" + Guid.NewGuid().ToString("N").Substring(0, 10);

        static void RunUntil(Func<bool> done)
        {
            // Allows at most 200 frames; done is checked again after the loop, so a callback that
            // lands on the last frame still passes.
            for (int i = 0; i < 200 && !done(); i++)
                Engine.Frame();
            Assert.True(done(), "the callback did not arrive");
        }

        static (JObject ok, bool fail, string error) Register(string nick, bool existingPlayer)
        {
            JObject ok = null;
            bool fail = false;
            string error = null;
            // Each callback records its own outcome and the wait ends at the first one, so callers
            // can assert which path was taken.
            Api.Register(nick, existingPlayer, result => ok = result, () => fail = true, text => error = text);
            RunUntil(() => ok != null || fail || error != null);
            return (ok, fail, error);
        }

        void SetServerClock(int offsetSeconds)
        {
            var body = new StringContent("{\"offset_seconds\":" + offsetSeconds + "}", Encoding.UTF8, "application/json");
            server.Send(new HttpRequestMessage(HttpMethod.Put, "v1/time") { Content = body }).EnsureSuccessStatusCode();
        }

        [Fact]
        public void ServerTimeSetsTheOffset()
        {
            // The clock offset lives in the shared server, so finally sets it back to 0 even when
            // an assertion fails.
            SetServerClock(3600);
            try
            {
                var done = false;
                Api.SetServerTime(() => done = true);
                RunUntil(() => done);

                // A 3600-second shift should give an offset within 10 seconds of 3600 and a server
                // time about an hour ahead of UtcNow.
                Assert.InRange(Player.serverTimeOffsetInSeconds, 3590, 3610);
                Assert.InRange((Api.serverDateTime.Value - DateTime.UtcNow).TotalMinutes, 59, 61);
            }
            finally
            {
                SetServerClock(0);
            }
        }

        [Fact]
        public void AnUnreachableServerGivesTheFailPathWhenOffline()
        {
            Environment.SetEnvironmentVariable("API_URL", "http://127.0.0.1:" + Program.FreePort());
            // With the network reported unreachable, Register must take the fail callback and
            // leave the error text unset.
            Engine.NetworkReachable = false;

            var result = Register(NewNick(), false);

            Assert.True(result.fail);
            Assert.Null(result.error);
        }

        [Fact]
        public void AnUnreachableServerGivesTheServerErrorPathWhenOnline()
        {
            Environment.SetEnvironmentVariable("API_URL", "http://127.0.0.1:" + Program.FreePort());

            var done = false;
            Api.SetServerTime(() => done = true);
            RunUntil(() => done);
            // With the network reachable, the time request still completes but leaves
            // serverDateTime empty, and Register then reports error text instead of failing.
            Assert.False(Api.serverDateTime.HasValue);

            Assert.NotNull(Register(NewNick(), false).error);
        }
    }
}
