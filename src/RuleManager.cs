using System.Collections.Generic;

/// <summary>
/// Holds the rules of the game scene and passes them the game status changes and the frames, in
/// the order they were added.
/// </summary>
public class RuleManager
{
    public EducationUI.EducationNode mainNode;

    List<Rule> _rules;

    public RuleManager()
    {
        _rules = new List<Rule>();
    }

    public void addRule(Rule rule)
    {
        _rules.Add(rule);
    }

    public void updateStatus(GameStatus status)
    {
        foreach (Rule rule in _rules)
        {
            rule.updateStatus(status);
        }
    }

    public void update(float dt)
    {
        foreach (Rule rule in _rules)
        {
            rule.update(dt);
        }
    }

    /// <summary>
    /// Stops every rule and drops them; the manager is not used after this.
    /// </summary>
    public void stop()
    {
        foreach (Rule rule in _rules)
        {
            rule.stop();
        }
        _rules.Clear();
    }
}
