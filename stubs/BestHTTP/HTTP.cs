// Stand-in for BestHTTP (BestHTTP): the request, response and connection types that src/BestHTTP's delegates name; type only, no job calls a member.
namespace BestHTTP {
    /// <summary>An HTTP request (type only).</summary>
    public class HTTPRequest {
    }

    /// <summary>An HTTP response (type only).</summary>
    public class HTTPResponse {
    }

    /// <summary>A connection to a server (type only).</summary>
    public abstract class ConnectionBase {
    }
}
