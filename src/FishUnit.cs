using EducationUI;
using FairyGUI;
using UnityEngine;

/// <summary>
/// One sheep: a FishNode walking to and fro on its lane of worldNode. Its wool goes Stay (woolly,
/// can be sheared) → Cut → ResumeStay (shorn, regrowing for FishData.speed / multipleSpeed
/// seconds) → Resume (wool coming back) → Stay.
/// </summary>
public class FishUnit : UnitNode
{
    public FishNode node { get; private set; }
    public FishLocusStatus status { get; private set; }

    /// <summary>
    /// 1 walking right, -1 walking left.
    /// </summary>
    float _direction = 1;
    /// <summary>
    /// Seconds left of the cut or resume animation.
    /// </summary>
    float _delay;
    /// <summary>
    /// Regrowth done, in seconds at multipleSpeed 1; the wool is back at FishData.speed.
    /// </summary>
    float _growTime;

    public FishUnit(UnitManager unitMgr, FishNode node)
    {
        this.unitMgr = unitMgr;
        this.node = node;
        status = FishLocusStatus.None;
    }

    public bool canCut
    {
        get
        {
            return status == FishLocusStatus.Stay;
        }
    }

    /// <summary>
    /// The sheep's box in worldNode space, centred on its position.
    /// </summary>
    public Rect rect
    {
        get
        {
            return new Rect(node.xy - node.size * 0.5f, node.size);
        }
    }

    /// <summary>
    /// A sheep from the pool already plays its hold animation, so it starts woolly.
    /// </summary>
    public void start(Vector2 xy, float direction)
    {
        node.SetPivot(0.5f, 0.5f, true);
        node.xy = xy;
        _direction = direction;
        node.scaleX = _direction;
        status = FishLocusStatus.Stay;
    }

    /// <summary>
    /// Shears the sheep: it stands still for the cut animation while its wool drops.
    /// </summary>
    public void cut()
    {
        status = FishLocusStatus.Cut;
        _delay = node.playCutAni();
        node.playDropAni();
    }

    public override void update(float dt)
    {
        EducationData mainData = unitMgr.mainData;
        if (status == FishLocusStatus.Stay)
        {
            walk(dt);
        }
        else if (status == FishLocusStatus.Cut)
        {
            _delay -= dt;
            if (_delay <= 0)
            {
                status = FishLocusStatus.ResumeStay;
                _growTime = 0;
                node.playGrowHoldAni();
            }
        }
        else if (status == FishLocusStatus.ResumeStay)
        {
            walk(dt);
            // The speedup boost makes the wool grow faster: at multipleSpeed 2 a FishData.speed
            // of 10 takes 5 s.
            _growTime += dt * mainData.multipleSpeed;
            if (_growTime >= mainData.fishData.speed)
            {
                status = FishLocusStatus.Resume;
                _delay = node.playGrowAni();
            }
        }
        else if (status == FishLocusStatus.Resume)
        {
            // The grow animation turns into the hold animation by itself when it ends.
            _delay -= dt;
            if (_delay <= 0)
            {
                status = FishLocusStatus.Stay;
            }
        }
    }

    /// <summary>
    /// FishConfig.moveSpeed is in UI units a second (at 120 a sheep crosses the 600 wide field in 5 s);
    /// the sheep turns round at either end of the field.
    /// </summary>
    void walk(float dt)
    {
        float x = node.x + _direction * unitMgr.mainData.fishConfig.moveSpeed * dt;
        if (x <= unitMgr.fieldLeft)
        {
            x = unitMgr.fieldLeft;
            _direction = 1;
        }
        else if (x >= unitMgr.fieldRight)
        {
            x = unitMgr.fieldRight;
            _direction = -1;
        }
        node.x = x;
        node.scaleX = _direction;
    }

    /// <summary>
    /// The FishNode goes back to EducationNode's pool.
    /// </summary>
    public override void stop()
    {
        status = FishLocusStatus.None;
        node.RemoveFromParent();
        unitMgr.mainNode.pushFishNode(node);
        node = null;
        unitMgr = null;
    }
}
