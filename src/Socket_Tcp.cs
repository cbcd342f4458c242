/*
 * TCP client that frames protobuf messages, optionally encrypts them, and dispatches received
 * frames to handlers by message id. Each frame holds a 4-byte big-endian length covering id plus
 * body, then a 4-byte big-endian id, then the body. The receive callback may run off the main
 * thread; it only splits frames into a concurrent queue. A hidden Updater component drains that
 * queue in FixedUpdate and fires the connected and disconnected callbacks. A background thread
 * sends a heartbeat every 15 seconds once connected. NewInstance makes the first connection, and
 * Reconnect tears it down with CloseAll and repeats the same setup on the Transform that
 * NewInstance stored.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Collections.Concurrent;
using UnityEngine.Events;
using UnityEngine;
using Google.Protobuf;


public class Socket_Tcp
{

    /// <summary>
    /// One handler per message id, and registering again replaces it. The pool lives on this
    /// object, so it survives Reconnect.
    /// </summary>
    private Dictionary<int, UnityAction<byte[]>> invokeFuncPool = new Dictionary<int, UnityAction<byte[]>>();
    /// <summary>
    /// Filled by ReadBuffer from the receive callback and drained by StartToReadMsg on the
    /// Updater's FixedUpdate.
    /// </summary>
    private ConcurrentQueue<ReceiveData> receiveQueue = new ConcurrentQueue<ReceiveData>(); //接收的数据包
    IPEndPoint endPoint;
    Socket socket;
    /// <summary>
    /// Passed with iv to Utils.EncryptFromBytes and DecryptFromBytes; sending and receiving use the
    /// same bytes.
    /// </summary>
    byte[] key = System.Text.Encoding.Default.GetBytes("KEY_HERE");   //byte数组格式的密匙
    byte[] iv = System.Text.Encoding.Default.GetBytes("IV__HERE");   //byte数组格式的偏移量

    /// <summary>
    /// When true, every outgoing body is encrypted and every non-empty incoming body is decrypted.
    /// Heartbeat frames are sent as raw bytes either way.
    /// </summary>
    private bool needCode = true; //是否加密 1:加密 0：不加密
    string Addr;
    int Port;

    static int TCPMsgIdLen = 4;   // tcp 协议处理--协议长度为4字节
    /// <summary>
    /// The length field counts the id and the body but not itself.
    /// </summary>
    static int TCPDataLen = 4;  // tcp 协议处理--数据长度 - 指的是记录最终发送的字节
    /// <summary>
    /// One callback per message id. InvokeWaitingEvent removes it before calling it, so each
    /// callback runs at most once.
    /// </summary>
    private Dictionary<int, UnityAction> waitingEvent = new Dictionary<int, UnityAction>();      // 等待接口处理结果的事件池

    /// <summary>
    /// The loop keeps running only while this field refers to the running thread, so setting it to
    /// null or replacing it ends the old loop.
    /// </summary>
    private Thread heartBeat;
    /// <summary>
    /// Set by NewInstance; Reconnect adds the new Updater to this object's GameObject.
    /// </summary>
    private Transform obj;
    Updater lastComponent;
    UnityAction disEvent;

    /// <summary>
    /// A frame longer than one read is put together across reads through Cache.
    /// </summary>
    byte[] buffer = new byte[1024];

    class SendData
    {
        public byte[] data;
        public int msgId;
    }
    class ReceiveData
    {
        public byte[] data;
        public int MsgId;
    }

    class Updater : MonoBehaviour
    {
        public Socket_Tcp tcp;
        UnityAction connected;
        UnityAction disconnected;
        bool init;
        bool connectError;

        public void SetTcp(Socket_Tcp tcp)
        {
            this.tcp = tcp;
            DontDestroyOnLoad(this);
        }
        public void SetOnConnected(UnityAction a)
        {
            connected = a;
        }
        public void ConnectedFailed()
        {
            connectError = true;
        }
        public void ListenDisConnected(UnityAction dis)
        {
            disconnected = dis;
        }
        /// <summary>
        /// Only acts while connected. The one-shot connected callback runs before the queue is
        /// drained, so handlers it registers see messages in this same step. init records that a
        /// connection existed, so Update can detect a drop.
        /// </summary>
        void FixedUpdate()
        {
            if (tcp == null || !tcp.IsConnected())
                return;
            if (connected != null)
            {
                connected.Invoke();
                connected = null;
            }
            init = true;
            tcp.StartSendData();
            tcp.StartToReadMsg();
        }
        void Update()
        {
            if (tcp == null)
                return;
            // Fires on an explicit failure or on a socket that was connected and no longer is.
            // Both flags reset, so one drop raises one notification.
            if (connectError || (init && !tcp.IsConnected()))
            {
                disconnected?.Invoke();
                connectError = false;
                init = false;
            }
        }
        void OnApplicationQuit()
        {
            tcp.CloseAll();
        }
        void OnApplicationFocus(bool focus)
        {
            // Sends a heartbeat frame directly on regaining focus, in addition to the background
            // thread's sends.
            if (focus && tcp.socket.Connected)
            {
                tcp.socket.Send(heartBeatBytes, SocketFlags.None);
            }
        }
    }
    /// <summary>
    ///  执行接口事件
    /// </summary>
    /// <param name="id"></param>
    public void InvokeWaitingEvent(int id)
    {
        if (waitingEvent.TryGetValue(id, out UnityAction call))
        {
            waitingEvent.Remove(id);
            call?.Invoke();
        }
    }
    /// <summary>
    /// 自动注册接受信息事件
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="msgId"></param>
    /// <param name="func_"></param>
    public void RegistFunc<T>(Enum msgId, UnityAction<T> func_ = null) where T : IMessage
    {
        // The instance exists only so its Descriptor can supply the parser.
        var msg = Activator.CreateInstance<T>();
        invokeFuncPool[msgId.ToInt()] = delegate (byte[] b)
        {
            // A null payload passes default(T) to the handler after releasing the waiting event.
            if (b == null)
            {
                //退出事件
                InvokeWaitingEvent(msgId.ToInt());
                func_?.Invoke(default);
                return;
            }
            var t = (T)msg.Descriptor.Parser.ParseFrom(b);
            InvokeWaitingEvent(msgId.ToInt());
            func_?.Invoke(t);
        };
    }
    /// <summary>
    /// 注册发送信息事件
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="msgId"></param>
    /// <param name="req">进行数据代码逻辑处理</param>
    public void SendDataToServer<T>(Enum msgId, UnityAction<T> req = null, bool needWait = false) where T : IMessage
    {
        // The caller fills a fresh message in req before it is serialised.
        var msg = Activator.CreateInstance<T>();
        req?.Invoke(msg);

        byte[] body;
        if (needCode)
        {
            body = Utils.EncryptFromBytes(msg.ToByteArray(), key, iv);
        }
        else
        {
            body = msg.ToByteArray();
        }
        // A 20-byte body gives a length of 24 and 28 bytes in total: the length field, the 4-byte
        // id, then the body.
        byte[] dataLen = Utils.IntoBytesBigEnd(body.Length + TCPMsgIdLen);
        byte[] msgIdBytes = Utils.IntoBytesBigEnd(msgId.ToInt());
        byte[] bytes = new byte[body.Length + TCPMsgIdLen + TCPDataLen];
        dataLen.CopyTo(bytes, 0);
        msgIdBytes.CopyTo(bytes, dataLen.Length);
        body.CopyTo(bytes, dataLen.Length + msgIdBytes.Length);
        try
        {
            // A failed send is not rethrown; it marks the Updater, which raises the disconnect
            // callback in its next Update.
            socket.Send(bytes, SocketFlags.None);
        }
        catch
        {
            lastComponent.ConnectedFailed();
        }

        //普通该方法每次调用 只会走在最后一次注册的事件中 所以如果需要针对每个事件都要有响应还是得回出异常

        if (needWait)
        {
            // The tip ends when a reply or an ErrorCode carrying this id reaches
            // InvokeWaitingEvent.
            var tips = TipsManager.GetInstance().Loading(Utils.ColorText("connecting...", "white"), 10);
            waitingEvent[msgId.ToInt()] = () =>
            {
                tips.EndMask();
            };
        }
    }
    /// <summary>
    /// 注册一个发出消息的事件，和收到消息的事件,prostuff是请求信息，data是返回来的
    /// </summary>
    /// <typeparam name="T1">发送消息的protoTopic</typeparam>
    /// <typeparam name="T2">收消息的protoTopic</typeparam>
    /// <param name="msgId"></param>
    /// <param name="req">发送的数据的protoStuff填充</param>
    /// <param name="res">进行的数据更改</param>
    public void SendAndListen<T1, T2>(Enum msgId, UnityAction<T1> req, UnityAction<T2> res, bool needWait = false) where T1 : IMessage where T2 : IMessage
    {
        // The reply handler replaces any earlier handler for the same id.
        RegistFunc<T2>(msgId, res);
        SendDataToServer(msgId, req, needWait);
    }
    /// <summary>
    /// 注册一个发出消息的事件，和收到消息的事件,prostuff是请求信息，data是返回来的
    /// </summary>
    /// <typeparam name="T1">发送消息的protoTopic</typeparam>
    /// <typeparam name="T2">收消息的protoTopic</typeparam>
    /// <param name="msgId"></param>
    /// <param name="res">进行的数据更改</param>
    public void SendAndListen<T1, T2>(Enum msgId, UnityAction<T2> res, bool needWait = false) where T1 : IMessage where T2 : IMessage
    {
        RegistFunc<T2>(msgId, res);
        // Sends an empty T1, because no fill callback is given.
        SendDataToServer<T1>(msgId, null, needWait);
    }
    public void OnDisconnected(UnityAction call)
    {
        // Stored so that Reconnect can attach it to the new Updater.
        disEvent = call;
        if (lastComponent != null)
        {
            lastComponent.ListenDisConnected(disEvent);
        }
    }

    public void Reconnect(UnityAction connected = null)
    {
        // Does nothing while the current socket reports connected.
        if (socket != null && socket.Connected)
            return;
        // Stops the old heartbeat loop and destroys the old Updater before their replacements are
        // created.
        CloseAll();
        heartBeat = new Thread(() =>
        {
            while (heartBeat == Thread.CurrentThread)
            {
                CheckHeartBeat();
            }
        });
        // obj must have been set by NewInstance first.
        lastComponent = obj.gameObject.AddComponent<Updater>();
        lastComponent.SetTcp(this);
        OnDisconnected(disEvent);
        ConnectToServer(connected);
        // A background thread does not keep the process alive at exit.
        heartBeat.IsBackground = true;
    }


    /// <summary>
    /// Does nothing when no socket exists. Errors from Shutdown or Close are swallowed, and cleanup
    /// continues either way.
    /// </summary>
    public void CloseAll()
    {
        if (socket != null)
        {
            try
            {
                socket.Shutdown(SocketShutdown.Both);
                socket.Close();
                Debug.Log("network is closed!");
            }
            catch
            {

            }
            heartBeat = null;   // the heartbeat loop ends once it is no longer the current heartBeat thread
            // Without an Updater, nothing drains the queue and no disconnect callback fires until
            // Reconnect adds a new one.
            MonoBehaviour.Destroy(lastComponent);
        }
    }

    /// <summary>
    /// 启动tcp
    /// </summary>
    /// <param name="addr"></param>
    /// <param name="port"></param>
    public static Socket_Tcp NewInstance(string addr, int port, Transform trans, UnityAction connected = null)
    {
        // obj is assigned only after ConnectToServer returns; Reconnect relies on it.
        Socket_Tcp tcp = new Socket_Tcp
        {
            Addr = addr,
            Port = port,
        };
        tcp.heartBeat = new Thread(() =>
        {
            while (tcp.heartBeat == Thread.CurrentThread)
            {
                tcp.CheckHeartBeat();
            }
        });
        tcp.lastComponent = trans.gameObject.AddComponent<Updater>();
        tcp.lastComponent.SetTcp(tcp);
        tcp.ConnectToServer(connected);
        tcp.heartBeat.IsBackground = true;
        tcp.obj = trans;
        return tcp;
    }

    /// <summary>
    /// 重置buffer数据
    /// </summary>
    /// <param name="buffer"></param>
    void Reset(byte[] buffer)
    {
        for (int index = 0, num = buffer.Length; index < num; index++)
        {
            buffer[index] = 0;
        }
    }

    void ReceiveMsgFromServer()
    {
        if (socket == null)
            return;
        // Each completed read parses its bytes, clears the buffer and starts the next read. The
        // chain stops at zero length or on any exception.
        socket.BeginReceive(buffer, 0, buffer.Length, SocketFlags.None, (result) =>
        {
            // .NET, unlike Unity, ends the process on an exception here and may run this inline: a closed socket ends the loop.
            try {
            var len = socket.EndReceive(result);
            if (len == 0) { socket.Close(); return; }   // the peer closed: Connected reads false only once the socket is closed, which Updater waits for
            // Cut passes on only the bytes actually received in this read.
            ReadBuffer(Cut(buffer, 0, len));
            Reset(buffer);
            ReceiveMsgFromServer();
            } catch (Exception) { }
        }, buffer);
    }

    public bool IsConnected()
    {
        if (socket == null)
            return false;
        return socket.Connected;
    }

    private void ConnectToServer(UnityAction onConnected = null)
    {
        // An empty address quits the app. IPAddress.Parse accepts only a numeric address and
        // throws on anything else, and that throw happens before the try below.
        if (Addr == "")
        {
            Application.Quit();
            return;
        }
        IPAddress ip = IPAddress.Parse(Addr);
        endPoint = new IPEndPoint(ip, Port);
        socket = new Socket(endPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp);

        try
        {
            // The callback checks Connected instead of calling EndConnect. On failure it flags the
            // Updater. On success it starts reading, hands the connected callback to the Updater
            // and starts the heartbeat.
            socket.BeginConnect(endPoint, delegate (IAsyncResult data)
            {
                if (!socket.Connected)
                {
                    lastComponent.ConnectedFailed();
                    Debug.Log("连接失败");
                    return;
                }
                socket.NoDelay = true;
                ReceiveMsgFromServer();

                lastComponent?.SetOnConnected(onConnected);

                Debug.Log("服务器连接成功");
                heartBeat?.Start();   // null once CloseAll has run
            }, socket);
        }
        catch (Exception ex)
        {
            Debug.Log("连接超时，服务器没有响应！线程终结");
            Debug.LogError(ex.ToString() + "\n" + Addr + ":" + Port);
            // An error thrown synchronously by BeginConnect calls the disconnect handler directly,
            // since no Updater step has noticed anything yet.
            disEvent?.Invoke();
            CloseAll();
        }
    }

    UnityAction dataReceiveInvoke;
    public void SetReceiveInvoke(UnityAction call)
    {
        dataReceiveInvoke = call;
    }
    /// <summary>
    /// 开始读取数据
    /// </summary>
    void StartToReadMsg()
    {
        // The count is read first, so frames queued while draining wait for the next FixedUpdate.
        int count = receiveQueue.Count;
        for (int i = 0; i < count; i++)
        {
            if (receiveQueue.TryDequeue(out var data))
            {
                // Fires for every dequeued frame, heartbeats included.
                dataReceiveInvoke?.Invoke();
                // Heartbeat frames are dropped. A handler exception is logged and the remaining
                // frames are still dispatched.
                if (data.MsgId != heartBeatId)
                {
                    try
                    {
                        if (invokeFuncPool.TryGetValue(data.MsgId, out var func))
                        {
                            func(data.data);
                        }
                        else
                        {
                            Debug.LogWarning($"消息id ->{data.MsgId} 没有注册");
                        }
                    }
                    catch (Exception ex)
                    {
                        if (data.MsgId != heartBeatId)
                            Debug.LogError(data.MsgId + " -> 发生错误" + ex.ToString());
                    }
                }
            }
        }
    }
    /// <summary>
    /// 发送数据
    /// </summary>
    void StartSendData()
    {

    }

    static int heartBeatId = 10;
    /// <summary>
    /// Length 4 with no body, followed by id 10; never encrypted.
    /// </summary>
    static byte[] heartBeatBytes = new byte[] { 0, 0, 0, 4, 0, 0, 0, (byte)heartBeatId };
    void CheckHeartBeat()
    {
        // Sleeps 15000 ms before each send, so the first heartbeat goes out 15 seconds after
        // start.
        Thread.Sleep(15000);
        try
        {
            socket.Send(heartBeatBytes, SocketFlags.None);
        }
        catch
        {
            lastComponent.ConnectedFailed();
        }
    }

    /// <summary>
    /// Holds the bytes of an unfinished frame until the next read completes it.
    /// </summary>
    byte[] Cache = new byte[0];
    void ReadBuffer(byte[] buffer)
    {
        var allBytes = Join(Cache, buffer);
        int i = 0;
        // i is the start of the current frame. The loop stops when fewer than 8 bytes remain or
        // the frame body is incomplete. A length below 4 advances just one byte.
        for (; i < allBytes.Length; i++)
        {
            if (allBytes.Length < i + TCPMsgIdLen + TCPDataLen)    //8     ///   这句话的意思是如果接收的字节数不满足一个消息的协议长度，但是每次读取消息是需要读取一个消息最少为8字节的，所以表示未接收完，因此跳出循环
            {
                break;
            }
            var dataLen = Utils.BytesToIntBigEnd(Cut(allBytes, i, TCPDataLen));     //获取数据长度

            if (dataLen >= TCPMsgIdLen)
            {
                if (dataLen > allBytes.Length - i - TCPDataLen)    //12     /// 同样如果不满足一个消息的长度也跳出循环
                {
                    break;
                }
                var packet = Cut(allBytes, i + TCPDataLen, dataLen);    //可以把这个理解为最终的长度把前四个字节带进去的
                var msgId = Utils.BytesToIntBigEnd(Cut(packet, 0, TCPMsgIdLen));   //把前四位转换为msg
                var data = Cut(packet, TCPMsgIdLen, packet.Length - TCPMsgIdLen);     //从4开始减去4位

                receiveQueue.Enqueue(new ReceiveData
                {
                    data = needCode && data != null && data.Length != 0 ? Utils.DecryptFromBytes(data, key, iv)
                                                                    : data,
                    MsgId = msgId
                });
                // The loop's i++ then lands on the next frame: from i = 0 with dataLen 24, i
                // becomes 27 and then 28.
                i = i + dataLen + TCPDataLen - 1;
            }
        }
        // After the loop, i is either the end of the data or the start of an unfinished frame,
        // which is kept in Cache.
        if (i >= allBytes.Length)
        {
            Cache = new byte[0];
        }
        else
        {
            Cache = Cut(allBytes, i, allBytes.Length - i);
        }
    }

    byte[] Join(byte[] a, byte[] b)
    {
        byte[] c = new byte[a.Length + b.Length];
        a.CopyTo(c, 0);
        b.CopyTo(c, a.Length);
        return c;
    }
    /// <summary>
    /// Copies count bytes starting at offset; if fewer are available, the remaining bytes stay
    /// zero.
    /// </summary>
    byte[] Cut(byte[] a, int offset, int count)
    {
        byte[] c = new byte[count];
        int index = 0;
        for (int i = offset; i < a.Length; i++)
        {
            if (i >= offset)
            {
                if (index < count)
                {
                    c[index] = a[i];
                    index++;
                }
            }
        }
        return c;
    }
}
