// Stand-in for the game's servers: a listener on 127.0.0.1 that hands each request to the handler registered for its id.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Google.Protobuf;

namespace GameServer
{
    public class Host
    {
        readonly TcpListener listener;
        readonly Dictionary<int, Action<Conn, byte[]>> handlers = new Dictionary<int, Action<Conn, byte[]>>();
        public readonly List<Conn> Conns = new List<Conn>();
        public readonly string Name;
        public event Action<Conn> OnClosed;
        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        public Host(string name, int port)
        {
            Name = name;
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        /// <summary>Registers the handler of a request; what it returns is the reply, sent on the same id.</summary>
        public void On<T>(Enum msgId, Func<Conn, T, IMessage> handler) where T : IMessage, new()
        {
            var parser = new T().Descriptor.Parser;
            handlers[Convert.ToInt32(msgId)] = (c, body) =>
            {
                var reply = handler(c, (T)parser.ParseFrom(body));
                if (reply != null) c.Send(msgId, reply);
            };
        }

        public void Dispatch(Conn c, int id, byte[] body)
        {
            if (!handlers.TryGetValue(id, out var handler))
            {
                Console.WriteLine($"[{Name}] no handler for message {id}");
                return;
            }
            try
            {
                lock (World.Lock) handler(c, body);
            }
            catch (Refusal r)
            {
                c.Refuse(id, r);
            }
        }

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        var c = new Conn(listener.AcceptSocket(), this);
                        lock (Conns) Conns.Add(c);
                        new Thread(c.Run) { IsBackground = true }.Start();
                    }
                }
                catch (SocketException) { }
            }) { IsBackground = true }.Start();
        }

        public void Closed(Conn c)
        {
            lock (Conns) Conns.Remove(c);
            lock (World.Lock) OnClosed?.Invoke(c);
        }

        public void Stop()
        {
            listener.Stop();
            lock (Conns) foreach (var c in Conns.ToArray()) c.Close();
        }

        public void Broadcast(Enum msgId, IMessage msg, Predicate<Conn> to)
        {
            lock (Conns) foreach (var c in Conns) if (to(c)) c.Send(msgId, msg);
        }
    }
}
