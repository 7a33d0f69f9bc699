/// <summary>
/// The shape of a polygon fixture, handed to BodyUnit.createFixture: how many paths its
/// collider has (the fixture's owner then sets their points).
/// </summary>
public class PolygonCollider2DShape
{
    public int pathCount = 1;
}
