/// <summary>
/// The client's build environment; saved with the player profile by name.
/// </summary>
public enum ClientEnv
{
    Release
}
