/// <summary>
/// A game rule run by RuleManager: EducationNode creates each one by its type name through
/// DataUtils and adds it; the rule then follows the game status and the frames.
/// </summary>
public class Rule
{
    public virtual void updateStatus(GameStatus status)
    {
    }

    public virtual void update(float dt)
    {
    }

    public virtual void stop()
    {
    }
}
