// Stand-in for BestHTTP's SignalR client (BestHTTP.SignalR): connection, hub, transport and message types that src/BestHTTP names; type only.
namespace BestHTTP.SignalR {
    /// <summary>A SignalR connection (type only).</summary>
    public sealed class Connection {
    }

    /// <summary>States of a transport (type only).</summary>
    public enum TransportStates {
    }
}

namespace BestHTTP.SignalR.Authentication {
    /// <summary>Authenticates a connection (type only).</summary>
    public interface IAuthenticationProvider {
    }
}

namespace BestHTTP.SignalR.Hubs {
    /// <summary>A server hub proxy (type only).</summary>
    public class Hub {
    }
}

namespace BestHTTP.SignalR.Messages {
    /// <summary>A method call sent to a hub (type only).</summary>
    public struct ClientMessage {
    }

    /// <summary>A failed call's answer (type only).</summary>
    public sealed class FailureMessage {
    }

    /// <summary>A server-to-client method call (type only).</summary>
    public sealed class MethodCallMessage {
    }

    /// <summary>Progress of a call (type only).</summary>
    public sealed class ProgressMessage {
    }

    /// <summary>A call's result (type only).</summary>
    public sealed class ResultMessage {
    }
}

namespace BestHTTP.SignalR.Transports {
    /// <summary>A SignalR transport (type only).</summary>
    public abstract class TransportBase {
    }
}
