// Stand-in for BestHTTP's Server-Sent Events client (BestHTTP.ServerSentEvents): EventSource and Message that src/BestHTTP's delegates name; type only.
namespace BestHTTP.ServerSentEvents {
    /// <summary>An event stream from a server (type only).</summary>
    public class EventSource {
    }

    /// <summary>One message of an event stream (type only).</summary>
    public sealed class Message {
    }
}
