/*
 * Loads the cost table from the protobuf-encoded "cost.bytes" into a CostConfigRoot and looks up
 * cost entries by id. The entries can be returned whole, as the first cost, as the repeated field,
 * or as a List.
 */
using System.Collections.Generic;
using UnityEngine;

public sealed class CostDataHandler : ConfigHandler<CostDataHandler>
{
    CostConfigRoot _configRoot;
    protected override void OnInit()
    {
        isProtobuf = true;
        _configRelativeURL = "cost.bytes";
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);

        _configRoot = CostConfigRoot.Parser.ParseFrom (textAsset.bytes);

    }

    public CostConfig GetCostConfig(int costId)
    {
        // Every getter goes through this lookup, so each needs OnLoadConfig to have run first;
        // until then _configRoot is null.
        return _configRoot.Config[costId];
    }

    public ObjectKeyCount GetFirstCost(int costId)
    {
        return GetCostConfig(costId).FirstCost;
    }

    public Google.Protobuf.Collections.RepeatedField<ObjectKeyCount> GetCostRepeatField(int costId)
    {
        return GetCostConfig(costId).List;
    }

    public List<ObjectKeyCount> GetCostList(int costId)
    {
        return GetCostRepeatField(costId).toList();
    }
}
