using System.Net;

namespace EvreRex
{
    // 可呼叫的房间
    public class Room
    {
        // 房间名称
        public string Name { get; set; }
        // 房间地址和端口
        public IPEndPoint IPendPoint { get; set; }
        // 本机名称
        public string LocalName { get; set; }
    }
}
