// The game server stand-in: starts it on 127.0.0.1 (port from --urls, or a port or URL argument; default 5080).
static class Program
{
    public static void Main(string[] args)
    {
        var i = System.Array.IndexOf(args, "--urls");
        var url = i >= 0 && i + 1 < args.Length ? args[i + 1] : args.Length > 0 ? args[0] : "5080";
        ServerStandIn.Create(int.TryParse(url, out var port) ? "http://127.0.0.1:" + port : url).Run();
    }
}
