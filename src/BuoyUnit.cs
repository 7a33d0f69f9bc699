using EducationUI;
using FairyGUI;
using UnityEngine;

/// <summary>
/// One unlocked blade: a BuoyNode in worldNode that shears by itself once every
/// FishData.speed / multipleSpeed / BuoyData.speed seconds (the boosted wool time), so without a
/// boost it earns BuoyData.speed sheep outputs per FishData.speed seconds, as
/// EducationData.getOfflineOutputByTime counts it.
/// </summary>
public class BuoyUnit : UnitNode
{
    public BuoyData data { get; private set; }
    public BuoyNode node { get; private set; }

    double _currentDelay;

    public BuoyUnit(UnitManager unitMgr, BuoyData data, BuoyNode node)
    {
        this.unitMgr = unitMgr;
        this.data = data;
        this.node = node;
    }

    public void start(Vector2 xy)
    {
        node.SetPivot(0.5f, 0.5f, true);
        node.xy = xy;
        _currentDelay = 0;
    }

    /// <summary>
    /// The interval follows the current levels. Several shears that fall in one frame are paid
    /// together: interval 0.01 s and a 0.05 s frame give 5.
    /// </summary>
    public override void update(float dt)
    {
        double interval = unitMgr.mainData.fishData.speed / unitMgr.mainData.multipleSpeed / data.speed;
        _currentDelay += dt;
        int count = (int)(_currentDelay / interval);
        if (count <= 0)
        {
            return;
        }
        _currentDelay -= count * interval;
        unitMgr.buoyCutFish(this, count);
    }

    public override void stop()
    {
        node.Dispose();
        node = null;
        unitMgr = null;
    }
}
