namespace GameHTTP
{
    /// <summary>
    /// A message pushed by the game server over a web socket, handed to OnDispatchMessage.
    /// </summary>
    public class WebSocketMessage
    {
    }
}
