// Stand-in for the game's own servers, which can't be had here: one small console program that
// listens on 127.0.0.1 only and keeps what the game sends it in memory.
// - The web server (WebServer.cs) answers the game's web calls (engine's WWW): the version ping,
//   the profile store and restore, the top scores and the Facebook credits order lookup.
// - The master server (MasterServer.cs) lists the game servers that registered with it (engine's
//   MasterServer), for the game's quick match and menu chat.
// Settings (environment variables): WEB_PORT, the web server's port (default 8095); MASTER_PORT,
// the master server's port (default 23466).
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public const int DefaultWebPort = 8095;

        public const int DefaultMasterPort = 23466;

        public static int Main(string[] args)
        {
            var web = new WebServer(Setting("WEB_PORT", DefaultWebPort));
            web.Start();
            Console.WriteLine("web server listening on " + web.Address);
            var master = new MasterServer(Setting("MASTER_PORT", DefaultMasterPort));
            master.Start();
            Console.WriteLine("master server listening on " + master.Address);

            // Serves until the process is stopped.
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        private static int Setting(string name, int fallback)
        {
            int value;
            return int.TryParse(Environment.GetEnvironmentVariable(name), out value) ? value : fallback;
        }
    }
}
