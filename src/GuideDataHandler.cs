/*
 * Tracks tutorial guides. The guide config is parsed from protobuf and keyed by id, and each guide
 * keeps one saved record in user data under its id string. On load, missing records are created, a
 * guide is marked complete when any of its relevance guides is, guide 1 is forced complete, and
 * live GuideData objects are built for the guides still incomplete, sorted by Order. While a guide
 * runs, CurrentGuideData and IsGuiding describe it. StopGuideData settles its counts into the
 * saved record and then clears both.
 */
using System;
using System.Collections.Generic;

internal sealed class GuideDataHandler : DataHandler<GuideDataHandler>
{
    /// <summary>
    /// Gates PostNotification and UpdateGuideStepStatus; StopGuideData and CleanCacheData reset it
    /// to false.
    /// </summary>
    public bool IsGuiding;
    public GuideData CurrentGuideData;

    public ExtendList<GuideData> GuideDataList { get; private set; }

    private GuideConfigRoot _guideConfigRoot;

    public const string USERNAMEKEY = "<USERNAME>";
    //主要用于放一些东西，如UserInfoView 玩家名称替换或其他。
    public Dictionary<string, object> IconDictionary = new Dictionary<string, object> 
    {
        {USERNAMEKEY, string.Empty}
    };

    /// <summary>
    /// Because &amp;&amp; short-circuits, CurrentGuideData is only read while IsGuiding is true.
    /// </summary>
    public bool IsGuide1
    {
        get
        {
            return (IsGuiding && CurrentGuideData.GuideConfig.Id == GuideId.GuideId1);
        }
    }

    public bool IsGuide8
    {
        get 
        {
            return (IsGuiding && CurrentGuideData.GuideConfig.Id == 8);
        }
    }


    protected override void OnInit()
    {
        _configRelativeURL = "guide.bytes";
        _tableName = "guide";

        GuideDataList = new ExtendList<GuideData>();

        CurrentGuideData = null;

        isProtobuf = true;
    }

    public override void CleanCacheData()
    {
        CurrentGuideData = null;
        IsGuiding = false;
        // Every live guide is stopped before the list and the current-guide state are cleared.
        foreach (GuideData guideData in GuideDataList.ToArray)
        {
            guideData.Stop();
        }
        GuideDataList.Clear();
    }

    protected override void OnLoadConfig(UnityEngine.TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);

        _guideConfigRoot = GuideConfigRoot.Parser.ParseFrom(textAsset.bytes);
    }

    protected override void OnLoadUserData()
    {
        // The order matters: records must exist and be settled before guide 1 is flagged and
        // before InitGuideDataList reads them into live objects.
        CheckReloadLocalAndServerData();

        int firstGuide = GuideId.GuideId1;
        Dictionary<string,object> guideData = GetGuideData(firstGuide);
        if(guideData != null)
        {
            // This flag is set after the save in CheckReloadLocalAndServerData, so it reaches
            // storage with the next save of user data.
            guideData["complete"] = true;
        }

        InitGuideDataList();
    }

    public GuideConfig GetGuideConfig(int guideId)
    {
        // Looks the guide up in the config map by its id.
        return MapFieldConvert.objectValue<int, GuideConfig>(_guideConfigRoot.Config, guideId);
    }

    private void CheckReloadLocalAndServerData()
    {
        // Collects whether any record was created or newly completed, so SaveUserData runs at most
        // once, and only when something changed.
        bool isChange = false;

        var config = _guideConfigRoot.Config;
        foreach (KeyValuePair<int, GuideConfig> pair in config)
        {
            GuideConfig guideConfig = pair.Value;

            // Discarded guides get no record and are never completed here.
            if (guideConfig.Discard)
            {
                continue;
            }

            int guideId = guideConfig.Id;
            Dictionary<string, object> guideData = DictionaryConvert.dictionaryValue<string, object>(_userData, guideId.toString());

            bool isAdd = false;
            if(guideData == null)
            {
                // Default record for a guide never seen before: zero counts, step 0, not complete.
                guideData = new Dictionary<string, object> 
                {
                    {"id",guideId},
                    {"triggerCount",0},
                    {"completeCount",0},
                    {"stepId",0},
                    {"complete",false},
                };

                isAdd = true;
            }

            bool guideDataComplete = DictionaryConvert.boolValue<string, object>(guideData, "complete");
            if (!guideDataComplete)
            {
                // Example: if this guide lists relevance id 2 and guide 2's saved record is
                // complete, this guide is marked complete without ever running.
                if (CheckRelevanceCanComplete(guideConfig))
                {
                    guideData["complete"] = true;
                    isChange = true;
                }

                if (CheckNotSaveCanComplete(guideConfig))
                {
                    guideData["complete"] = true;
                    isChange = true;
                }
            }

            // The record is added after the completion checks, so a new guide can enter user data
            // already complete.
            if (isAdd)
            {
                _userData.Add(guideId.toString(), guideData);
                isChange = true;
            }
        }

        if (isChange)
        {
            SaveUserData();
        }
    }

    private void InitGuideDataList()
    {
        // Rebuilding stops existing live guides first, so a reload does not leave old instances
        // running.
        if (GuideDataList.Count > 0)
        {
            foreach (GuideData guideData in GuideDataList.ToArray)
            {
                guideData.Stop();
            }
            GuideDataList.Clear();
        }

        InitConfig();
    }

    private void InitConfig()
    {
        var config = _guideConfigRoot.Config;
        foreach (KeyValuePair<int, GuideConfig> pair in config)
        {
            GuideConfig guideConfig = pair.Value;

            if (guideConfig.Discard)
            {
                continue;
            }

            int guideId = guideConfig.Id;
            Dictionary<string, object> guideData = GetGuideData(guideId);

            // Each non-discarded guide is rebuilt from its saved record and config; only
            // incomplete ones join the live list.
            GuideData gData = new GuideData();
            gData.ReloadData(guideData);
            gData.UpdateGuideConfig(guideConfig);
            gData.Init();
            if (!gData.Complete)
            {
                GuideDataList.Add(gData);
            }
        }

        GuideDataList.Sort((x, y) =>
        {
            return x.GuideConfig.Order.CompareTo(y.GuideConfig.Order); // 根据Order进行升序排序
        });

        // Conditions are created only after sorting, so they are set up in ascending Order.
        foreach (GuideData gData in GuideDataList.ToArray)
        {
            gData.CreateCondition();
        }
    }

    private bool CheckRelevanceCanComplete(GuideConfig config)
    {
        // Returns true as soon as any relevance id has a saved record marked complete; ids without
        // a record are skipped.
        if (config.RelevanceIds != null)
        {
            foreach (int rid in config.RelevanceIds)
            {
                Dictionary<string, object> guideData = DictionaryConvert.dictionaryValue<string, object>(_userData, rid.toString());
                if (guideData != null && DictionaryConvert.boolValue<string, object>(guideData, "complete"))
                {
                    return true;
                }
            }
        }

        return false;
    }

    private bool CheckNotSaveCanComplete(GuideConfig config)
    {
        if (config == null)
        {
            return false;
        }

        if (config.NotSave)
        {
        }

        return false;
    }

    public void CheckNotSaveCanSave(GuideConfig config)
    {
        if (config == null)
        {
            return;
        }

        if (config.NotSave)
        {
            int guideId = config.Id;
            bool complete = GetGuideComplete(guideId);
            if(complete)
            {
                return;
            }
        }
    }

    /// <summary>
    /// Forces every live guide to complete by adding its CompleteLimit and Trigger.Limit to the
    /// counts, e.g. a completeCount of 0 with limit 1 becomes 1, so complete is true. Each record
    /// is set with SetUserData(..., false), and one SaveUserData runs after the loop.
    /// </summary>
    public void TestCompleteAllGuide()
    {
        foreach (GuideData gData in GuideDataList.ToArray)
        {
            Dictionary<string, object> guideData = DictionaryConvert.dictionaryValue<string, object>(_userData, gData.GuideConfig.Id.toString());
            gData.CompleteCount += gData.GuideConfig.CompleteLimit;
            gData.TriggerCount += gData.GuideConfig.Trigger.Limit;
            gData.Complete = (gData.CompleteCount >= gData.GuideConfig.CompleteLimit);

            guideData["triggerCount"] = gData.TriggerCount;
            guideData["completeCount"] = gData.CompleteCount;
            guideData["complete"] = gData.Complete;
            SetUserData(gData.GuideConfig.Id.toString(), guideData, false);

            gData.ReloadData(guideData);

            gData.Stop();
        }
        SaveUserData();
    }

    /// <summary>
    /// Checks only the live list, which holds the guides incomplete at build time, so an empty list
    /// returns true.
    /// </summary>
    public bool CheckAllGuideComplete()
    {
        bool isAllComplete = true;
        foreach (GuideData gData in GuideDataList.ToArray)
        {
            if (!gData.Complete)
            {
                isAllComplete = false;
                break;
            }
        }
        return isAllComplete;
    }

    public Dictionary<string, object> GetGuideData(int guideId)
    {
        Dictionary<string, object> guideData = DictionaryConvert.dictionaryValue<string, object>(_userData, guideId.toString());
        return guideData;
    }

    /// <summary>
    /// Searches only the live list, so a guide that was complete at load returns null.
    /// </summary>
    public GuideData GetGuideInstanceData(int guideId)
    {
        foreach (GuideData gData in GuideDataList.ToArray)
        {
            if (gData.GuideConfig.Id == guideId)
            {
                return gData;
            }
        }

        return null;
    }

    public bool GetGuideComplete(int guideId)
    {
        // A guide with no saved record counts as not complete.
        Dictionary<string, object> guideData = GetGuideData(guideId);
        if (guideData == null)
        {
            return false;
        }

        return DictionaryConvert.boolValue<string, object>(guideData, "complete");
    }

    public bool HadAreaIntensifyGuide()
    {
        return false;
    }

    public void CheckGuideTrigger(GuideData guideData)
    {
        bool trigger = guideData.CheckGuideTriggere();
        if (trigger)
        {
            // TriggerToSaveData is read from CurrentGuideData, not from the argument, so
            // CurrentGuideData must be set when a trigger succeeds.
            if (CurrentGuideData.GuideConfig.TriggerToSaveData)
            {
                SaveGuideToDataBase();
            }
        }
    }

    public void StopGuideData()
    {
        if (CurrentGuideData == null)
        {
            return;
        }

        Global.Instance.HiddenGuideLayerNode();
        // Counts are saved here unless TriggerToSaveData already saved them at trigger time; with
        // CheckLastStepToSaveData set, they are saved only when the guide stops on its last step.
        if (!CurrentGuideData.GuideConfig.TriggerToSaveData)
        {
            if (!CurrentGuideData.GuideConfig.CheckLastStepToSaveData)
            {
                SaveGuideToDataBase();
            }
            else if (CurrentGuideData.IsLastStep)
            {
                SaveGuideToDataBase();
            }
        }

        Dictionary<string, object> guideData = GetGuideData(CurrentGuideData.GuideConfig.Id);
        // Reloading from the record lets Complete reflect any counts just written before it
        // decides whether to stop the guide.
        CurrentGuideData.ReloadData(guideData);

        if (CurrentGuideData.Complete)
        {
            CurrentGuideData.Stop();
        }

        CheckNotSaveCanSave(CurrentGuideData.GuideConfig);

        // Clearing the current guide last means every earlier step in this method may assume
        // CurrentGuideData is non-null.
        CurrentGuideData = null;
        IsGuiding = false;
    }

    public void EndGuideData()
    {
        // Stops and settles the guide, then returns control to the user and queues the
        // system-unlock animation.
        StopGuideData();

        Global.Instance.controlType = GlobalControlType.User;
        SingletonData<PopupManager>.Instance.AddAnimation(AnimationOption.GuideUnlockSystem);
        SingletonData<PopupManager>.Instance.TriggerAniOption();
    }

    public void SaveCompleteGuideDataWithGuideId(int guideId)
    {
        GuideData guideData = GetGuideInstanceData(guideId);
        if (guideData == null)
        {
            return;
        }
        
        bool isComplete = GetGuideComplete(guideId);
        if (isComplete)
        {
            return;
        }
    }

    public void StepCompleteGuideData(GuideData guideData, int stepId)
    {
        StepCompleteGuideDataById(guideData.GuideConfig.Id, stepId);
    }

    public void StepCompleteGuideDataById(int guideId,int stepId)
    {
        // Guide id 0 and ids without a saved record are ignored.
        if(guideId == 0)
        {
            return;
        }

        Dictionary<string, object> guideData = GetGuideData(guideId);
        if (guideData == null)
        {
            return;
        }

        guideData["stepId"] = stepId;

        // Writing the step also sets isUpload to false before the record is stored with
        // SetUserData(..., true).
        guideData["isUpload"] = false;
        SetUserData(guideId.toString(), guideData, true);
    }

    private void SaveGuideToDataBase()
    {
        // NotSave guides never have their counts written. Otherwise each call adds one completion
        // and one trigger; with CompleteLimit 2, the first call leaves complete false and the
        // second makes it true.
        if (!CurrentGuideData.GuideConfig.NotSave)
        {
            Dictionary<string, object> guideData = DictionaryConvert.dictionaryValue<string, object>(_userData, CurrentGuideData.GuideConfig.Id.toString());
            CurrentGuideData.CompleteCount++;
            CurrentGuideData.TriggerCount++;
            CurrentGuideData.Complete = (CurrentGuideData.CompleteCount >= CurrentGuideData.GuideConfig.CompleteLimit);

            guideData["triggerCount"] = CurrentGuideData.TriggerCount;
            guideData["completeCount"] = CurrentGuideData.CompleteCount;
            guideData["complete"] = CurrentGuideData.Complete;
            SetUserData(CurrentGuideData.GuideConfig.Id.toString(), guideData, true);
        }
    }

    public void UpdateGuideStepStatus()
    {
        // Does nothing while no guide is running, even if CurrentGuideData is set.
        if (!IsGuiding)
        {
            return;
        }

        if (CurrentGuideData != null)
        {
            CurrentGuideData.UpdateStatus();
        }
    }

    public static void PostNotification(string notificationName, object source = null, object userInfo = null)
    {
        // Notifications are delivered only while a guide is running; posts made at any other time
        // are dropped.
        if (DataHandler<GuideDataHandler>.Instance.IsGuiding)
        {
            GameLib.NotificationCenter.NotificationCenter.Default.Post(notificationName, source, userInfo, false);
        }
    }
}
