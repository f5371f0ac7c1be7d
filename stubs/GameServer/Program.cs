// Stand-in for the game's server: serves on 127.0.0.1 at the port of the GAME_SERVER_PORT setting
// (7780 when unset) until it is stopped.
using System;
using System.IO;
using System.Threading;

namespace GameServerStandIn
{
    public static class Program
    {
        public const int DefaultPort = 7780;

        public static void Main()
        {
            int port;
            if (!int.TryParse(Environment.GetEnvironmentVariable("GAME_SERVER_PORT"), out port))
                port = DefaultPort;
            var server = new GameServer(port, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "player.json"));
            server.Start();
            Console.Error.WriteLine("game server stand-in on ws://127.0.0.1:" + port + "/lobby");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
