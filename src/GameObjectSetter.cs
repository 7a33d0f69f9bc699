using UnityEngine;

/// <summary>
/// Places GameObjects in world space.
/// </summary>
public static class GameObjectSetter
{
    /// <summary>
    /// Moves the object to x/y in world space and keeps its z.
    /// </summary>
    public static void setPosition(GameObject gameObject, Vector2 position)
    {
        Transform transform = gameObject.transform;
        transform.position = new Vector3(position.x, position.y, transform.position.z);
    }
}
