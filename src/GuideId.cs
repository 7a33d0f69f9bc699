/// <summary>
/// Guide id constants; GuideId1 is forced complete on load and is the guide IsGuide1 checks.
/// </summary>
public class GuideId
{
    public const int GuideId1 = 1;
    public const int GuideId3 = 3;
}
