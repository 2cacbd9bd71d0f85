using System;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using UnityEngine;

namespace Tests
{
    // A player's device as the host plays it: the game in process, its data in a folder of its own, the server stand-in on a
    // free loopback port (one for all devices). Tests that use it belong to the "Engine" collection, which runs one at a time.
    public sealed class Device : IDisposable
    {
        static WebApplication server;
        // The cloud saves the devices share, emptied after each test.
        static readonly string cloud = Path.Combine(Path.GetTempPath(), "factory-cloud-" + Guid.NewGuid().ToString("N"));
        public readonly string Data;
        StringWriter output = new StringWriter();
        public Host Host { get; private set; }

        public Device(string data = null)
        {
            if (server == null)
            {
                server = ServerStandIn.Create("http://127.0.0.1:0");
                server.StartAsync().GetAwaiter().GetResult();
            }
            Environment.SetEnvironmentVariable("API_URL", server.Urls.First());
            Environment.SetEnvironmentVariable("CLOUD_SAVES", cloud);
            Data = data ?? Path.Combine(Path.GetTempPath(), "factory-" + Guid.NewGuid().ToString("N"));
            Host = new Host(Data, output);
        }

        public static string ServerUrl => server.Urls.First();

        // A new player who registered the nick and reached the factory.
        public static Device NewPlayer(string nick = null)
        {
            var device = new Device();
            device.Run("wait 4", "type nickInputField " + (nick ?? "P" + Guid.NewGuid().ToString("N").Substring(0, 8)), "click submitButton", "wait 3");
            return device;
        }

        // Runs the player's commands and returns what the host printed for them.
        public string Run(params string[] commands)
        {
            output.GetStringBuilder().Clear();
            foreach (var command in commands) Host.Execute(command);
            return output.ToString();
        }

        public string Screen() => Run("screen");

        // Quits, then starts the game again on the same data.
        public void Restart()
        {
            if (!Host.Quitted) Run("quit");
            Host = new Host(Data, output);
        }

        public void Dispose()
        {
            Engine.NetworkReachable = true;
            Engine.Reset();
            if (Directory.Exists(Data)) Directory.Delete(Data, true);
            if (Directory.Exists(cloud)) Directory.Delete(cloud, true);
        }
    }
}
