/*
 * Declares the shared contracts of an HTTP client library, covering compression, forms,
 * authentication, logging, requests, WebSocket, SignalR, Socket.IO, statistics and server-sent
 * events. It holds only enums, interfaces and delegate signatures, with no logic. Several names
 * are reused across namespaces, such as IJsonEncoder, TransportTypes and OnErrorDelegate. Code
 * that imports more than one of those namespaces must therefore qualify the name it means.
 */
namespace BestHTTP.Extensions {
    /// <summary>
    /// Implementers receive a TimeSpan named dif on each update, not a raw number.
    /// </summary>
    public interface IHeartbeat
    {
        void OnHeartbeatUpdate(System.TimeSpan dif);
    }
}
namespace BestHTTP.Decompression.Zlib {
    public enum CompressionMode
    {
        Compress,
        Decompress,
    }
}
namespace BestHTTP.Decompression.Zlib {
    public enum CompressionStrategy
    {
        Default,
        Filtered,
        HuffmanOnly,
    }
}
namespace BestHTTP.Decompression.Zlib {
    public enum FlushType
    {
        None,
        Partial,
        Sync,
        Full,
        Finish,
    }
}
namespace BestHTTP.Decompression.Zlib {
    /// <summary>
    /// The values are set explicitly rather than counted from zero, so any cast between this enum
    /// and an int sees 1950 to 1952, not 0 to 2.
    /// </summary>
    internal enum ZlibStreamFlavor
    {
        ZLIB = 1950,
        DEFLATE = 1951,
        GZIP = 1952,
    }
}
namespace BestHTTP.Decompression.Zlib {
    internal enum DeflateFlavor
    {
        Store,
        Fast,
        Slow
    }
}
namespace BestHTTP.Forms {
    /// <summary>
    /// Automatic is the first member and equals 0, so a field of this type left unassigned reads as
    /// Automatic.
    /// </summary>
    public enum HTTPFormUsage
    {
        Automatic,
        UrlEncoded,
        Multipart,
        RawJSon,
        Unity,
    }
}
namespace BestHTTP.Authentication {
    /// <summary>
    /// Unknown equals 0, so it is the value of an unassigned field of this type.
    /// </summary>
    public enum AuthenticationTypes
    {
        Unknown,
        Basic,
        Digest,
    }
}
namespace BestHTTP.Logger {
    /// <summary>
    /// Stored in a byte and numbered upward from All (0) to None (5), so two levels can be ordered
    /// by plain numeric comparison.
    /// </summary>
    public enum Loglevels : byte
    {
        All = 0,
        Information = 1,
        Warning = 2,
        Error = 3,
        Exception = 4,
        None = 5
    }
}
namespace BestHTTP {
    public interface IProtocol
    {
        bool IsClosed { get; }

        void HandleEvents();
    }
    public delegate void OnBeforeHeaderSendDelegate(HTTPRequest req);
    /// <summary>
    /// Unlike the other request callbacks here, this one returns a bool; it receives the original
    /// request, its response and the target Uri.
    /// </summary>
    public delegate bool OnBeforeRedirectionDelegate(HTTPRequest originalRequest, HTTPResponse response, System.Uri redirectUri);
    /// <summary>
    /// Both counts are long, so bodies larger than int range can be reported.
    /// </summary>
    public delegate void OnDownloadProgressDelegate(HTTPRequest originalRequest, long downloaded, long downloadLength);
    public delegate void OnHeaderEnumerationDelegate(string header, System.Collections.Generic.List<string> values);
    public enum SupportedProtocols
    {
        Unknown,
        HTTP,
        WebSocket,
        ServerSentEvents
    }
    /// <summary>
    /// The type is internal, so it cannot be seen outside this assembly; None equals 0 and is its
    /// default.
    /// </summary>
    internal enum RetryCauses
    {
        None,
        Reconnect,
        Authenticate,
        ProxyAuthenticate
    }
    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);
    public delegate void OnUploadProgressDelegate(HTTPRequest originalRequest, long uploaded, long uploadLength);
}
namespace BestHTTP.WebSocket {
    public delegate void OnWebSocketBinaryDelegate(WebSocket webSocket, byte[] data);
    public delegate void OnWebSocketClosedDelegate(WebSocket webSocket, ushort code, string message);
    public delegate void OnWebSocketErrorDelegate(WebSocket webSocket, System.Exception ex);
    public delegate void OnWebSocketErrorDescriptionDelegate(WebSocket webSocket, string reason);
    /// <summary>
    /// Receives the frame reader itself rather than a decoded payload.
    /// </summary>
    public delegate void OnWebSocketIncompleteFrameDelegate(WebSocket webSocket, BestHTTP.WebSocket.Frames.WebSocketFrameReader frame);
    public delegate void OnWebSocketMessageDelegate(WebSocket webSocket, string message);
    public delegate void OnWebSocketOpenDelegate(WebSocket webSocket);
}
namespace BestHTTP.WebSocket.Extensions {
    /// <summary>
    /// One group of methods runs during the handshake: AddNegotiation writes to the outgoing
    /// request and ParseNegotiation reads the response. The other group runs per frame:
    /// GetFrameHeader returns a header byte given an input flag, Encode produces outgoing bytes,
    /// and Decode takes the header byte along with the incoming data.
    /// </summary>
    public interface IExtension
    {
        void AddNegotiation(HTTPRequest request);

        bool ParseNegotiation(WebSocketResponse resp);

        byte GetFrameHeader(Frames.WebSocketFrame writer, byte inFlag);

        byte[] Encode(Frames.WebSocketFrame writer);

        byte[] Decode(byte header, byte[] data);
    }
}
namespace BestHTTP.SignalR.Authentication {
    /// <summary>
    /// The failure signature carries a reason string, while the success signature passes only the
    /// provider.
    /// </summary>
    public delegate void OnAuthenticationFailedDelegate(IAuthenticationProvider provider, string reason);
    public delegate void OnAuthenticationSuccededDelegate(IAuthenticationProvider provider);
}
namespace BestHTTP.SignalR.Hubs {
    /// <summary>
    /// Call reports its outcome as a bool, and HasSentMessageId checks by ulong id, the same type
    /// as IHubMessage.InvocationId.
    /// </summary>
    public interface IHub
    {
        Connection Connection { get; set; }

        bool Call(Messages.ClientMessage msg);
        bool HasSentMessageId(ulong id);
        void Close();

        void OnMethod(Messages.MethodCallMessage msg);
        void OnMessage(Messages.IServerMessage msg);
    }
    public delegate void OnMethodCallCallbackDelegate(Hub hub, Messages.MethodCallMessage methodCall);
    public delegate void OnMethodCallDelegate(Hub hub, string method, params object[] args);
    public delegate void OnMethodFailedDelegate(Hub hub, Messages.ClientMessage originalMessage, Messages.FailureMessage error);
    public delegate void OnMethodProgressDelegate(Hub hub, Messages.ClientMessage originialMessage, Messages.ProgressMessage progress);
    public delegate void OnMethodResultDelegate(Hub hub, Messages.ClientMessage originalMessage, Messages.ResultMessage result);
}
namespace BestHTTP.SignalR.JsonEncoders {
    /// <summary>
    /// This encoder decodes JSON into a string-keyed dictionary, while the Socket.IO encoder of the
    /// same name decodes into a list.
    /// </summary>
    public interface IJsonEncoder
    {
        string Encode(object obj);
        System.Collections.Generic.IDictionary<string, object> DecodeMessage(string json);
    }
}
namespace BestHTTP.SignalR {
    /// <summary>
    /// Initial equals 0 and is the default for an unassigned field.
    /// </summary>
    public enum ConnectionStates
    {
        Initial,
        Authenticating,
        Negotiating,
        Connecting,
        Connected,
        Reconnecting,
        Closed
    }
    public enum MessageTypes
    {
        KeepAlive,
        Data,
        Multiple,
        Result,
        Failure,
        MethodCall,
        Progress,
    }
    public delegate void OnClosedDelegate(Connection connection);
    public delegate void OnConnectedDelegate(Connection connection);
    public delegate void OnErrorDelegate(Connection connection, string error);
    public delegate void OnNonHubMessageDelegate(Connection connection, object data);
    /// <summary>
    /// Stored in a byte with values 0, 1 and 2 in declaration order, so a later protocol compares
    /// greater.
    /// </summary>
    public enum ProtocolVersions : byte
    {
        Protocol_2_0,
        Protocol_2_1,
        Protocol_2_2
    }
    public enum RequestTypes
    {
        Negotiate,
        Connect,
        Start,
        Poll,
        Send,
        Reconnect,
        Abort,
        Ping
    }
    public delegate void OnPrepareRequestDelegate(Connection connection, HTTPRequest req, RequestTypes type);
    public delegate void OnStateChanged(Connection connection, ConnectionStates oldState, ConnectionStates newState);
    /// <summary>
    /// Shares its name with Socket.IO's TransportTypes, which has only Polling and WebSocket; the
    /// two enums are not interchangeable.
    /// </summary>
    public enum TransportTypes
    {
        WebSocket,
        ServerSentEvents,
        LongPoll
    }
}
namespace BestHTTP.SignalR.Messages {
    public interface IHubMessage
    {
        ulong InvocationId { get; }
    }
    /// <summary>
    /// Type is exposed as a property, and Parse fills the message from an untyped object.
    /// </summary>
    public interface IServerMessage
    {
        MessageTypes Type { get; }

        void Parse(object data);
    }
}
namespace BestHTTP.SignalR.Transports {
    public delegate void OnTransportStateChangedDelegate(TransportBase transport, TransportStates oldState, TransportStates newState);
}
namespace BestHTTP.SocketIO {
    public enum SocketIOErrors
    {
        UnknownTransport,
        UnknownSid,
        BadHandshakeMethod,
        BadRequest,
        Internal,
        User,
        Custom
    }
}
namespace BestHTTP.SocketIO.Events {
    /// <summary>
    /// The two delegates have identical signatures but are distinct types, so an instance of one
    /// cannot be assigned to the other, though the same method can be wrapped by either.
    /// </summary>
    public delegate void SocketIOAckCallback(Socket socket, Packet packet, params object[] args);
    public delegate void SocketIOCallback(Socket socket, Packet packet, params object[] args);
}
namespace BestHTTP.SocketIO.JsonEncoders {
    /// <summary>
    /// Works on whole lists of objects in both directions.
    /// </summary>
    public interface IJsonEncoder
    {
        System.Collections.Generic.List<object> Decode(string json);
        string Encode(System.Collections.Generic.List<object> obj);
    }
}
namespace BestHTTP.SocketIO.Transports {
    public enum TransportStates
    {
        Connecting,
        Opening,
        Open,
        Closed,
        Paused
    }
    public enum TransportTypes
    {
        Polling,
        WebSocket,
    }
}
namespace BestHTTP.Statistics {
    /// <summary>
    /// Each named member is a single bit; for example Connections | Cookies is 0x05. All is 0xFF
    /// and sets all eight bits, so it also covers bits that have no name.
    /// </summary>
    [System.Flags]
    public enum StatisticsQueryFlags : byte
    {
        Connections = 0x01,
        Cache = 0x02,
        Cookies = 0x04,

        All = 0xFF
    }
}
namespace BestHTTP.ServerSentEvents {
    /// <summary>
    /// Same name as SignalR's OnErrorDelegate but takes an EventSource, so the two cannot be
    /// swapped.
    /// </summary>
    public delegate void OnErrorDelegate(EventSource eventSource, string error);
    public delegate void OnEventDelegate(EventSource eventSource, Message message);
    public delegate void OnGeneralEventDelegate(EventSource eventSource);
    public delegate void OnMessageDelegate(EventSource eventSource, Message message);
    /// <summary>
    /// Returns a bool, unlike the other event-source callbacks here.
    /// </summary>
    public delegate bool OnRetryDelegate(EventSource eventSource);
    public delegate void OnStateChangedDelegate(EventSource eventSource, States oldState, States newState);
    /// <summary>
    /// Initial equals 0, so an unassigned field of this type reads as Initial.
    /// </summary>
    public enum States
    {
        Initial,
        Connecting,
        Open,
        Retrying,
        Closing,
        Closed
    }
}
