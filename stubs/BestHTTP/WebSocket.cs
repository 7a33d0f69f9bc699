// Stand-in for BestHTTP's WebSocket (BestHTTP.WebSocket): the socket, its response and frame types that src/BestHTTP names; type only.
namespace BestHTTP.WebSocket {
    /// <summary>A WebSocket connection (type only).</summary>
    public class WebSocket {
    }

    /// <summary>The response of a WebSocket upgrade (type only).</summary>
    public class WebSocketResponse {
    }
}

namespace BestHTTP.WebSocket.Frames {
    /// <summary>A frame to send (type only).</summary>
    public class WebSocketFrame {
    }

    /// <summary>A received frame (type only).</summary>
    public class WebSocketFrameReader {
    }
}
