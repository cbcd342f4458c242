using UnityEngine;
using System.Net;
using System.Net.Sockets;

public class Socket_Udp : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        var client = new UdpClient(new IPEndPoint(IPAddress.Parse("127.0.0.1"), 9560));

        IPEndPoint ipep = new IPEndPoint(IPAddress.Any, 0);
        //接收
        client.Receive(ref ipep);

    }

    // Update is called once per frame
    void Update()
    {

    }

}
