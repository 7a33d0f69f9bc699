using CommonUI;
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

/// <summary>
/// A pooled jumping number of LocusAnimationNode: "+N" (or "-N") with the object's icon rises from
/// where it is put and fades out; isDone turns true at the end and Stop hands it back to its pool.
/// </summary>
public class IncomeCountNode : GComponent
{
    /// <summary>
    /// Several numbers made at once start one after another: index 2 starts 0.2 s after index 0.
    /// </summary>
    const float IndexDelay = 0.1f;
    const float MoveTime = 0.8f;
    const float MoveHeight = 80f;

    public IObjectPool objectPool;
    public bool isAdd = true;
    public bool isDone { get; private set; }

    float _delay;
    float _currentDelay;
    Vector2 _startXY;

    public GTextField countLabel;
    public GLoader iconNode;
    public const string URL = "ui://qplaitbvnge3tah7";

    /// <summary>
    /// Shows product (its icon from ObjectDataHandler and its count) at the current position.
    /// mantoId names the item that earned it; this view does not use it.
    /// </summary>
    public void Reload(ObjectKeyCount product, int index, float scale, int mantoId)
    {
        countLabel.text = (isAdd ? "+" : "-") + product.Count.toMPString();
        iconNode.url = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(product.Key).FullUrl;
        SetScale(scale, scale);
        alpha = 1;
        _startXY = xy;
        _delay = index * IndexDelay;
        _currentDelay = 0;
        isDone = false;
    }

    /// <summary>
    /// After its delay the number rises MoveHeight over MoveTime, fading out over the second half.
    /// </summary>
    protected override void OnUpdate()
    {
        base.OnUpdate();
        if (isDone)
        {
            return;
        }
        _currentDelay += Time.deltaTime;
        float t = (_currentDelay - _delay) / MoveTime;
        if (t < 0)
        {
            return;
        }
        if (t >= 1)
        {
            t = 1;
            isDone = true;
        }
        xy = _startXY - new Vector2(0, MoveHeight * t);
        alpha = t < 0.5f ? 1 : (1 - t) * 2;
    }

    /// <summary>
    /// isDone stays true, which is how LocusAnimationNode drops the node from its list.
    /// </summary>
    public void Stop()
    {
        RemoveFromParent();
        objectPool.ReturnToPool(this);
    }

    public override void ConstructFromXML(XML xml)
    {
        base.ConstructFromXML(xml);

        // Child 0 must be the count text and child 1 the icon loader.
        countLabel = (GTextField)GetChildAt(0);
        iconNode = (GLoader)GetChildAt(1);
    }
}
