/// <summary>
/// Two integer constants for transition kinds: Scene is 0 and Window is 1.
/// </summary>
public class TransitionType
{
    public const int Scene = 0;
    public const int Window = 1;
}
