using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reward lists by reward id (reward.bytes).
/// </summary>
public sealed class RewardDataHandler : ConfigHandler<RewardDataHandler>
{
    private RewardConfigRoot _configRoot;

    protected override void OnInit()
    {
        isProtobuf = true;
        _configRelativeURL = "reward.bytes";
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);

        _configRoot = RewardConfigRoot.Parser.ParseFrom(textAsset.bytes);
    }

    /// <summary>
    /// A new list of the reward's items; empty for an unknown id.
    /// </summary>
    public List<ObjectKeyCount> GetRewardList(int rewardId)
    {
        RewardConfig config = MapFieldConvert.objectValue<int, RewardConfig>(_configRoot.Config, rewardId);
        if (config == null)
        {
            return new List<ObjectKeyCount>();
        }
        return config.List.toList();
    }
}
