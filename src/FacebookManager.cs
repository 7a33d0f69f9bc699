using System;

/// <summary>
/// Facebook sign-in. The game signs in no one here, so LoginFailEvent is never raised; the game
/// only subscribes to it.
/// </summary>
public sealed class FacebookManager : DataHandler<FacebookManager>
{
    public event Action LoginFailEvent;
}
