/// <summary>
/// Scene name keys for the main scene and four event scenes.
/// </summary>
public class EduScene
{
    public const string Main = "main";
    public const string Event1 = "event1";
    public const string Event2 = "event2";
    public const string Event3 = "event3";
    public const string Event4 = "event4";
}
