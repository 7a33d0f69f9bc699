using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A unit with a 2D physics body: its GameObject carries one PolygonCollider2D per fixture, each
/// with the user data it was made with (e.g. "body" or "other").
/// </summary>
public class BodyUnit
{
    Dictionary<PolygonCollider2D, string> _fixtures;

    public BodyUnit(GameObject gameObject)
    {
        this.gameObject = gameObject;
        _fixtures = new Dictionary<PolygonCollider2D, string>();
    }

    public GameObject gameObject { get; private set; }

    public PolygonCollider2D createFixture(PolygonCollider2DShape shape, string userData)
    {
        PolygonCollider2D collider = gameObject.AddComponent<PolygonCollider2D>();
        collider.pathCount = shape.pathCount;
        _fixtures[collider] = userData;
        return collider;
    }

    /// <summary>
    /// The user data of a fixture of this body, or null.
    /// </summary>
    public string getFixtureUserData(PolygonCollider2D collider)
    {
        string userData;
        return _fixtures.TryGetValue(collider, out userData) ? userData : null;
    }

    /// <summary>
    /// Forgets the fixture; the caller destroys the collider itself.
    /// </summary>
    public void deleteFixture(PolygonCollider2D collider)
    {
        _fixtures.Remove(collider);
    }
}
