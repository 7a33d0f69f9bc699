/// <summary>
/// Lower-case names that code compares against, such as the user data that
/// SkeletonPartFixture.getBodyUserData gives a Spine part.
/// </summary>
public class Lowercase
{
    public const string Body = "body";
    public const string Other = "other";
}
