// Stand-in for the remote-connection server and the instrument gateway, on this machine. It is
// not the vendor's server.
//
// Registration (what ServerNotifier asks): GET <prefix>?port=P&serial=S&id=ID. The server calls
// the client back on P (at the address the request came from), sends
// <Result><Type>ServerCallback</Type>...</Result> and expects ID back; it then answers the GET with
// <Result><Type>Registered</Type><Message/><Ip>client address</Ip></Result>, AlreadyRegistered for a
// repeat of the same client and port, NoRouteToHost when the port cannot be reached, Exception when
// the id does not match.
//
// Gateway: after a registration for an instrument given with --instrument, it dials the client's
// port like the instrument's modem gateway: "INST hhhh" (a random challenge), expects
// "KEY hhhh" = ((secret * challenge) >> 8) & 0xFFFF, answers "INST OK" or "INST ERROR", then keeps
// the link alive with "PING??" every 20 s and, when a forward address is given, relays the bytes
// between the client and that address (e.g. the instrument stand-in). "DISCON" from the client ends it.
//
// Start: mono RemoteServer.exe [--prefix http://localhost:8094/PQ/] [--instrument SERIAL=SECRET[@host:port]]...
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Threading;

namespace RemoteServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string prefix = "http://localhost:8094/PQ/";
            var server = new RegistrationServer();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--prefix")
                {
                    prefix = args[i + 1];
                }
                else if (args[i] == "--instrument")
                {
                    string[] serialAndRest = args[i + 1].Split(new[] { '=' }, 2);
                    string[] secretAndForward = serialAndRest[1].Split(new[] { '@' }, 2);
                    server.Instruments[serialAndRest[0]] = new Instrument(uint.Parse(secretAndForward[0]), secretAndForward.Length > 1 ? secretAndForward[1] : null);
                }
            }

            server.Start(prefix);
            Console.WriteLine("remote-connection server stand-in listening on " + prefix);
            Thread.Sleep(Timeout.Infinite);
        }
    }

    public class Instrument
    {
        public Instrument(uint secret, string forward)
        {
            Secret = secret;
            Forward = forward;
        }

        public uint Secret { get; }
        public string Forward { get; }
    }

    public class RegistrationServer
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly HashSet<string> _registered = new HashSet<string>();
        private readonly Random _random = new Random();

        public Dictionary<string, Instrument> Instruments { get; } = new Dictionary<string, Instrument>();

        public void Start(string prefix)
        {
            _listener.Prefixes.Add(prefix);
            _listener.Start();
            new Thread(() =>
            {
                while (_listener.IsListening)
                {
                    HttpListenerContext context = _listener.GetContext();
                    ThreadPool.QueueUserWorkItem(_ => Register(context));
                }
            }) { IsBackground = true }.Start();
        }

        private void Register(HttpListenerContext context)
        {
            string ip = context.Request.RemoteEndPoint.Address.ToString();
            string serial = context.Request.QueryString["serial"] ?? "";
            string id = context.Request.QueryString["id"] ?? "";
            int port;
            string type;
            string message = "";
            if (!int.TryParse(context.Request.QueryString["port"], out port))
            {
                type = "Exception";
                message = "No port given";
            }
            else if (_registered.Contains(ip + ":" + port + "/" + id))
            {
                type = "AlreadyRegistered";
            }
            else
            {
                type = CallBack(ip, port, id, out message);
            }

            Console.WriteLine("register " + ip + ":" + port + " serial " + serial + " -> " + type);
            byte[] body = Encoding.UTF8.GetBytes(Result(type, message, ip));
            context.Response.ContentType = "text/xml";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();

            Instrument instrument;
            if (type == "Registered" && Instruments.TryGetValue(serial, out instrument))
            {
                new Thread(() => Dial(ip, port, instrument)) { IsBackground = true }.Start();
            }
        }

        private string CallBack(string ip, int port, string id, out string message)
        {
            message = "";
            try
            {
                using (var client = new TcpClient())
                {
                    client.Connect(ip, port);
                    client.ReceiveTimeout = 10000;
                    NetworkStream stream = client.GetStream();
                    Send(stream, Result("ServerCallback", "", ip));
                    string answer = Receive(stream);
                    if (answer != id)
                    {
                        message = "The client answered another id";
                        return "Exception";
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("callback failed: " + ex.Message);
                return "NoRouteToHost";
            }

            lock (_registered)
            {
                _registered.Add(ip + ":" + port + "/" + id);
            }

            return "Registered";
        }

        private void Dial(string ip, int port, Instrument instrument)
        {
            try
            {
                using (var client = new TcpClient())
                {
                    client.Connect(ip, port);
                    NetworkStream stream = client.GetStream();
                    uint challenge = (uint)_random.Next(1, 0x10000);
                    Send(stream, "INST " + challenge.ToString("X4"));
                    string answer = Receive(stream);
                    uint expected = unchecked(instrument.Secret * challenge) >> 8 & 0xFFFF;
                    bool ok = answer == "KEY " + expected.ToString("X4");
                    Console.WriteLine("gateway handshake " + answer + (ok ? " accepted" : " refused"));
                    Send(stream, ok ? "INST OK" : "INST ERROR");
                    if (ok)
                    {
                        Relay(client, stream, instrument.Forward);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("gateway ended: " + ex.Message);
            }
        }

        /// <summary>
        /// Keeps the link alive and, with a forward address, copies the bytes both ways, leaving
        /// out the keep-alive messages.
        /// </summary>
        private static void Relay(TcpClient client, NetworkStream stream, string forward)
        {
            NetworkStream target = null;
            if (forward != null)
            {
                string[] hostAndPort = forward.Split(':');
                target = new TcpClient(hostAndPort[0], int.Parse(hostAndPort[1])).GetStream();
                var back = target;
                new Thread(() => Copy(back, stream)) { IsBackground = true }.Start();
            }

            var pinger = new Timer(_ => { try { Send(stream, "PING??"); } catch (IOException) { } }, null, 20000, 20000);
            client.ReceiveTimeout = 0;
            var buffer = new byte[4096];
            int read;
            while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
            {
                string text = Encoding.ASCII.GetString(buffer, 0, read);
                if (text == "DISCON")
                {
                    break;
                }

                if (text != "PONG??" && target != null)
                {
                    target.Write(buffer, 0, read);
                }
            }

            pinger.Dispose();
            target?.Close();
        }

        private static void Copy(Stream from, Stream to)
        {
            try
            {
                from.CopyTo(to);
            }
            catch (IOException)
            {
            }
        }

        private static string Result(string type, string message, string ip)
        {
            return "<Result><Type>" + type + "</Type><Message>" + SecurityElement.Escape(message) + "</Message><Ip>" + ip + "</Ip></Result>";
        }

        private static void Send(Stream stream, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }

        private static string Receive(Stream stream)
        {
            var buffer = new byte[1024];
            int read = stream.Read(buffer, 0, buffer.Length);
            return Encoding.ASCII.GetString(buffer, 0, read);
        }
    }
}
