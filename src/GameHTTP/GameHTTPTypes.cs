/*
 * Declares the types of the game's HTTP and WebSocket layer: request and socket states,
 * loading-indicator and error-popup modes, and callbacks for responses, errors, maintenance,
 * tokens and forced offline.
 */
namespace GameHTTP
{
    public enum ActivityIndicatorType
    {
        None,
        Always,
        Delay
    }

    public enum ErrorPopupType
    {
        None,
        Confirm,
        Restart,
        Reload
    }

    public enum HTTPRequestStatus
    {
        None,
        Start,
        Retry,
        Sent,
        Success,
        Fail
    }

    public delegate void OnConnectFail();
    public delegate void OnDispatchMessage(WebSocketMessage message);
    public delegate void OnForceOffline();
    public delegate void OnGetToken();
    /// <summary>
    /// This is the only delegate here that returns a value, the user id as a string.
    /// </summary>
    public delegate string OnGetUserId();
    public delegate void OnMaintance(int restoreTime);
    public delegate void OnNewAppVersion();
    public delegate void OnResponse(HTTPRequest request, HTTPMessage response);
    /// <summary>
    /// Carries an OnRestart callback, and that callback receives the ServerErrorCode when invoked.
    /// </summary>
    public delegate void OnResponseError(string title, ServerErrorCode errorCode, ErrorPopupType popupType, bool useFloatConfirm, OnRestart action);
    public delegate void OnRestart(ServerErrorCode errorCode);

    public enum ProtocolType
    {
        HTTP,
        WebSocket
    }

    public enum WebSocketStatus
    {
        None,
        Open,
        Opened,
        CheckToken,
        GetToken,
        Establish,
        Close
    }
}
