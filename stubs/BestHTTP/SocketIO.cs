// Stand-in for BestHTTP's Socket.IO client (BestHTTP.SocketIO): Socket and Packet that src/BestHTTP's callbacks name; type only.
namespace BestHTTP.SocketIO {
    /// <summary>A Socket.IO namespace socket (type only).</summary>
    public sealed class Socket {
    }

    /// <summary>A Socket.IO packet (type only).</summary>
    public sealed class Packet {
    }
}
