// Stand-in for the game's servers: one client connection, framed and ciphered as Socket_Tcp writes it.
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using Google.Protobuf;

namespace GameServer
{
    /// <summary>A refusal the client expects: sent as CommonProtocol.ErrorCode on MsgIdErrorInfo.</summary>
    public class Refusal : Exception
    {
        public int Level;
        public Refusal(string info, int level = 2) : base(info) { Level = level; }
    }

    public class Conn
    {
        static readonly byte[] key = Encoding.Default.GetBytes("KEY_HERE"), iv = Encoding.Default.GetBytes("IV__HERE");
        const int heartBeatId = 10;   // the client's heartbeat: a frame with no body, answered by nothing
        readonly Socket socket;
        readonly Host host;
        public object Session;

        public Conn(Socket socket, Host host) { this.socket = socket; this.host = host; }

        public void Run()
        {
            var cache = new List<byte>();
            var buf = new byte[4096];
            try
            {
                int n;
                while ((n = socket.Receive(buf)) > 0)
                {
                    cache.AddRange(new ArraySegment<byte>(buf, 0, n));
                    while (cache.Count >= 8)
                    {
                        int len = Utils.BytesToIntBigEnd(cache.GetRange(0, 4).ToArray());
                        if (cache.Count < 4 + len) break;
                        int id = Utils.BytesToIntBigEnd(cache.GetRange(4, 4).ToArray());
                        var body = cache.GetRange(8, len - 4).ToArray();
                        cache.RemoveRange(0, 4 + len);
                        if (id == heartBeatId) continue;
                        host.Dispatch(this, id, body.Length == 0 ? body : Utils.DecryptFromBytes(body, key, iv));
                    }
                }
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException) { }
            finally { socket.Close(); host.Closed(this); }
        }

        public void Send(Enum msgId, IMessage msg)
        {
            var body = Utils.EncryptFromBytes(msg.ToByteArray(), key, iv);
            var bytes = new byte[body.Length + 8];
            Utils.IntoBytesBigEnd(body.Length + 4).CopyTo(bytes, 0);
            Utils.IntoBytesBigEnd(Convert.ToInt32(msgId)).CopyTo(bytes, 4);
            body.CopyTo(bytes, 8);
            lock (socket)
            {
                try { socket.Send(bytes); } catch (Exception e) when (e is SocketException || e is ObjectDisposedException) { }
            }
        }

        public void Refuse(int rpcCode, Refusal r)
        {
            Send(CommonProtocol.MsgIdCommonProtocol.MsgIdErrorInfo, new CommonProtocol.ErrorCode { RpcCode = rpcCode, Level = r.Level, Info = r.Message });
        }

        public void Close() { try { socket.Shutdown(SocketShutdown.Both); } catch { } }
    }
}
