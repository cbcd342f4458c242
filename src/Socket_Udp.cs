using UnityEngine;
using System.Net;
using System.Net.Sockets;

public class Socket_Udp : MonoBehaviour
{
    UdpClient client;
    // Start is called before the first frame update
    void Start()
    {
        // Bound to loopback, so only datagrams sent from this machine arrive.
        client = new UdpClient(new IPEndPoint(IPAddress.Parse("127.0.0.1"), 9560));

        //接收（不阻塞主线程）
        client.ReceiveAsync();

    }

    void OnDestroy()
    {
        client?.Close();
    }

    // Update is called once per frame
    void Update()
    {

    }

}
