/// <summary>
/// A unit of the game world in EducationNode's worldNode (a sheep or a blade), moved on by its
/// UnitManager each frame until stopped.
/// </summary>
public class UnitNode
{
    public UnitManager unitMgr;

    public virtual void update(float dt)
    {
    }

    /// <summary>
    /// Takes the unit's view out of the world; the unit is not updated after this.
    /// </summary>
    public virtual void stop()
    {
    }
}
