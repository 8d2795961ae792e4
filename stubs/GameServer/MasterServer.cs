using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
    /// <summary>
    /// Stands in for the engine's master server, which lists the game servers that are up: it keeps
    /// the hosts registered under a game type name with their comment, drops them when they
    /// unregister or their connection ends, and answers the host list with each host's address (as
    /// seen on its connection, the loopback) and game port.
    /// </summary>
    /// <remarks>
    /// A line of tab-separated fields at a time, as the engine stand-in's MasterServer sends them:
    /// REGISTER type name port limit players nat password comment (answered OK; kept on that
    /// connection), PLAYERS count, UNREGISTER, and LIST type (answered with a HOST line a host:
    /// address, port, type, name, players, limit, nat, password, comment; then END).
    /// </remarks>
    public sealed class MasterServer
    {
        private readonly TcpListener listener;

        private readonly List<Registered> hosts = new List<Registered>();

        public MasterServer(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            Address = "127.0.0.1:" + port;
        }

        public string Address { get; private set; }

        public void Start()
        {
            listener.Start();
            var accepting = new Thread(delegate()
                {
                    while (true)
                    {
                        var client = listener.AcceptTcpClient();
                        var serving = new Thread(delegate() { Serve(client); });
                        serving.IsBackground = true;
                        serving.Start();
                    }
                });
            accepting.IsBackground = true;
            accepting.Start();
        }

        private void Serve(TcpClient client)
        {
            Registered registered = null;
            var address = ((IPEndPoint) client.Client.RemoteEndPoint).Address.ToString();
            try
            {
                using (client)
                {
                    var reader = new StreamReader(client.GetStream(), Encoding.UTF8);
                    var writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false)) {AutoFlush = true, NewLine = "\n"};
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        var f = line.Split('\t');
                        switch (f[0])
                        {
                            case "REGISTER":
                                Drop(registered, "re-registered");
                                registered = new Registered
                                    {
                                        Fields = new[] {address, f[3], f[1], f[2], f[5], f[4], f[6], f[7], f[8]}
                                    };
                                lock (hosts)
                                {
                                    hosts.Add(registered);
                                }
                                Console.WriteLine("master server: registered " + f[1] + " host '" + f[2] + "' at " + address + ":" + f[3]);
                                writer.WriteLine("OK");
                                break;
                            case "PLAYERS":
                                if (registered != null)
                                {
                                    registered.Fields[4] = f[1];
                                    Console.WriteLine("master server: host '" + registered.Fields[3] + "' has " + f[1] + " players");
                                }
                                break;
                            case "UNREGISTER":
                                Drop(registered, "unregistered");
                                registered = null;
                                break;
                            case "LIST":
                                lock (hosts)
                                {
                                    foreach (var host in hosts.Where(h => h.Fields[2] == f[1]))
                                    {
                                        writer.WriteLine("HOST\t" + string.Join("\t", host.Fields));
                                    }
                                }
                                writer.WriteLine("END");
                                break;
                        }
                    }
                }
            }
            catch (IOException)
            {
            }
            Drop(registered, "dropped: its connection ended");
        }

        private void Drop(Registered host, string why)
        {
            if (host == null)
            {
                return;
            }
            lock (hosts)
            {
                if (!hosts.Remove(host))
                {
                    return;
                }
            }
            Console.WriteLine("master server: host '" + host.Fields[3] + "' " + why);
        }

        /// <summary>A host's fields as the host list gives them (after HOST).</summary>
        private sealed class Registered
        {
            public string[] Fields;
        }
    }
}
