using System.Collections.Generic;
using EducationUI;
using FairyGUI;
using UnityEngine;

/// <summary>
/// The units of the game scene, all in EducationNode's worldNode: the sheep (FishConfig.moveCount
/// FishNodes from the node's pool, each walking its lane) and one blade per unlocked buoy. A
/// sheared sheep pays FishData.output × multipleOutput gold through outputAddGold, shown by
/// TopNode's flying number, which raises the displayed gold when it lands.
/// </summary>
public class UnitManager
{
    /// <summary>
    /// The sheep lanes fill a band this high, so one 240 high swipe box across its middle reaches
    /// every lane.
    /// </summary>
    const float FishBandHeight = 180f;
    /// <summary>
    /// The blades wait on a row this far below the middle of the sheep band.
    /// </summary>
    const float BuoyRowOffset = 170f;
    const int BuoyRowCount = 5;

    public EducationNode mainNode;

    List<UnitNode> _units;
    List<FishUnit> _fishUnits;
    List<BuoyUnit> _buoyUnits;

    public UnitManager()
    {
        _units = new List<UnitNode>();
        _fishUnits = new List<FishUnit>();
        _buoyUnits = new List<BuoyUnit>();
    }

    public EducationData mainData
    {
        get
        {
            return mainNode.mainData;
        }
    }

    /// <summary>
    /// The sheep walk between fieldLeft and fieldRight, half a meter in from the sides.
    /// </summary>
    public float fieldLeft
    {
        get
        {
            return mainNode.meter * 0.5f;
        }
    }

    public float fieldRight
    {
        get
        {
            return mainNode.width - mainNode.meter * 0.5f;
        }
    }

    /// <summary>
    /// Between the top bar and the menu: 0.4 of EducationNode's height (533.6 of 1334).
    /// </summary>
    float fieldCenterY
    {
        get
        {
            return mainNode.height * 0.4f;
        }
    }

    /// <summary>
    /// Places the sheep spread over the field on their lanes, every other one walking left, then a
    /// blade for each buoy already unlocked.
    /// </summary>
    public void preloadUnit()
    {
        int count = Mathf.RoundToInt(mainData.fishConfig.moveCount);
        for (int i = 0; i < count; i++)
        {
            FishNode node = mainNode.popFishNode(mainData.fishUIData);
            node.name = "sheep" + (i + 1);
            mainNode.worldNode.AddChild(node);

            float laneY = count > 1 ? FishBandHeight * i / (count - 1) - FishBandHeight * 0.5f : 0;
            float x = fieldLeft + (fieldRight - fieldLeft) * (i + 0.5f) / count;
            FishUnit unit = new FishUnit(this, node);
            unit.start(new Vector2(x, fieldCenterY + laneY), i % 2 == 0 ? 1 : -1);
            _fishUnits.Add(unit);
            _units.Add(unit);
        }

        foreach (BuoyData buoyData in mainData.unlockBuoyDatas)
        {
            createBuoy(buoyData);
        }
    }

    /// <summary>
    /// Adds the blade of an unlocked buoy; a buoy that already has one is skipped.
    /// </summary>
    public void createBuoy(BuoyData buoyData)
    {
        if (_buoyUnits.Exists(x => x.data.id == buoyData.id))
        {
            return;
        }
        BuoyNode node = BuoyNode.CreateInstance();
        node.name = "buoy" + buoyData.id;
        mainNode.worldNode.AddChild(node);

        int index = _buoyUnits.Count % BuoyRowCount;
        float x = fieldLeft + (fieldRight - fieldLeft) * (index + 0.5f) / BuoyRowCount;
        BuoyUnit unit = new BuoyUnit(this, buoyData, node);
        unit.start(new Vector2(x, fieldCenterY + BuoyRowOffset));
        _buoyUnits.Add(unit);
        _units.Add(unit);
    }

    /// <summary>
    /// The swipe box (worldNode space) shears every woolly sheep it touches.
    /// </summary>
    public void checkCollisonFish(Rect box)
    {
        double gold = 0;
        foreach (FishUnit unit in _fishUnits)
        {
            if (unit.canCut && box.Overlaps(unit.rect))
            {
                unit.cut();
                gold += fishOutput;
            }
        }
        if (gold > 0)
        {
            addOutputGold(gold);
        }
    }

    /// <summary>
    /// A blade's shears are paid whether or not a sheep is woolly, so the blades earn at the
    /// offline rate; the nearest woolly sheep, if any, is shorn and the blade goes to it.
    /// </summary>
    public void buoyCutFish(BuoyUnit buoyUnit, int count)
    {
        FishUnit target = null;
        float distance = 0;
        foreach (FishUnit unit in _fishUnits)
        {
            if (!unit.canCut)
            {
                continue;
            }
            float d = Vector2.Distance(unit.node.xy, buoyUnit.node.xy);
            if (target == null || d < distance)
            {
                target = unit;
                distance = d;
            }
        }
        if (target != null)
        {
            target.cut();
            buoyUnit.node.xy = target.node.xy;
        }
        buoyUnit.node.ani.Play();

        addOutputGold(fishOutput * count);
    }

    /// <summary>
    /// Gold of one shorn sheep: output 10 at multipleOutput 2 gives 20.
    /// </summary>
    double fishOutput
    {
        get
        {
            return mainData.fishData.output * mainData.multipleOutput;
        }
    }

    /// <summary>
    /// The stored gold (and the exp) rise now; the displayed gold rises when the flying number
    /// lands.
    /// </summary>
    void addOutputGold(double gold)
    {
        mainData.outputAddGold(gold, false, false);
        mainNode.topNode.playDropGoldAni(gold);
    }

    public void update(float dt)
    {
        foreach (UnitNode unit in _units)
        {
            unit.update(dt);
        }
    }

    /// <summary>
    /// The sheep go back to EducationNode's pool and the blades are disposed.
    /// </summary>
    public void stop()
    {
        foreach (UnitNode unit in _units)
        {
            unit.stop();
        }
        _units.Clear();
        _fishUnits.Clear();
        _buoyUnits.Clear();
        mainNode = null;
    }
}
