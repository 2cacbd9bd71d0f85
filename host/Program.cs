// The start: plays the Unity player's part. Builds scene 0, runs the frame loop and reads the player's actions from standard input.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Microsoft.AspNetCore.Builder;
using UnityEngine;

/// <summary>
/// Reads an optional --data folder, defaulting to "data". When API_URL is empty, it starts a local
/// server on a free loopback port and points API_URL at it. It then feeds standard input lines to
/// Host until the host quits or input ends, and stops the server if one was started.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        var data = "data";
        // A --data needs a following value; if it is given more than once, the last one wins.
        for (int i = 0; i + 1 < args.Length; i++)
            if (args[i] == "--data") data = args[i + 1];
        WebApplication server = null;
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("API_URL")))
        {
            var url = "http://127.0.0.1:" + FreePort();
            server = ServerStandIn.Create(url);
            server.StartAsync().Wait();
            // API_URL is set before the Host and the game scene are built.
            Environment.SetEnvironmentVariable("API_URL", url);
        }
        var host = new Host(data, Console.Out);
        string line;
        while (!host.Quitted && (line = Console.ReadLine()) != null) host.Execute(line);
        server?.StopAsync().Wait();
        return 0;
    }

    public static int FreePort()
    {
        // Port 0 makes the system pick a free port, which is read back and then released for the
        // server to bind.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }
}
