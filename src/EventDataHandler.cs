/*
 * Loads event definitions from a protobuf bytes table and builds one EventData per configured
 * event. Each EventData comes from the saved "list" entry when one exists, or from the config
 * alone when none does. The merged entries are sorted by config Order into allEventDataList, which
 * the offline-time methods walk. Offline time takes two calls: updateLastOfflineTime stamps the
 * current NTP time on an unlocked event, and a later updateOfflineDuration adds the elapsed gap
 * and clears the stamp. Both offline methods save right away.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public sealed class EventDataHandler : DataHandler<EventDataHandler>
{
    /// <summary>
    /// Keyed by EventData.id; saved entries are added first, then config-only entries for ids the
    /// save lacked.
    /// </summary>
    private Dictionary<int, EventData> _eventDatas;

    public EventConfigRoot configRoot { get; private set; }
    public EventData[] allEventDataList { get; private set; }

    /// <summary>
    /// The bytes path and isProtobuf flag go together with OnLoadConfig, which parses the asset
    /// with the protobuf parser.
    /// </summary>
    protected override void OnInit()
    {
        _configRelativeURL = "event.bytes";
        _tableName = "event";
        isProtobuf = true;

        _eventDatas = new Dictionary<int, EventData>();
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);
        
        // configRoot must be set before OnLoadUserData, which reads configRoot.Events to filter
        // and fill entries.
        configRoot = EventConfigRoot.Parser.ParseFrom(textAsset.bytes);
    }

    protected override void OnLoadUserData()
    {
        base.OnLoadUserData();
        
        // 有数据
        List<object> list = _userData.listValue("list");
        // A saved entry whose id matches no configured event is skipped, so events removed from
        // config drop out of the data; if two saved entries share an id, the later one wins.
        if (list != null)
        {
            foreach (var i in list)
            {
                var dictionary = i.toDictionary();
                int id = dictionary.intValue("id");
                bool isExistConfig = false;
                foreach (var config in configRoot.Events)
                {
                    if (id != config.Id)
                    {
                        continue;
                    }
                    isExistConfig = true;
                    break;
                }
                // 没有该活动配置，跳过
                if (isExistConfig == false)
                {
                    continue;
                }
                EventData eventData = new EventData();
                eventData.reloadData(dictionary, configRoot);
                _eventDatas[eventData.id] = eventData;
            }
        }

        // Adds a fresh entry for every configured event that had no saved one, so afterwards each
        // configured id has exactly one entry.
        foreach (var config in configRoot.Events)
        {
            EventData eventData = null;
            if (_eventDatas.TryGetValue(config.Id, out eventData))
            {
                continue;
            }
            eventData = new EventData();
            eventData.reloadDataByConfig(config);
            _eventDatas[eventData.id] = eventData;
        }

        List<EventData> list2 = _eventDatas.getValuesList<int, EventData>();
        // Ascending by config Order, e.g. entries with Order 3, 1, 2 end up as 1, 2, 3.
        list2.Sort((x, y) =>
        {
            return x.config.Order.CompareTo(y.config.Order); // 根据Order进行升序排序
        });
        allEventDataList = list2.ToArray();

        // 更新离线时长
        EventData ed = DataHandler<EventDataHandler>.Instance.getEventData(SingletonData<SettingManager>.Instance.currentSceneName);
        if (ed != null)
        {
            updateOfflineDuration(ed);
        }        
        // Rewrites _userData["list"] from the merged dictionary, so dropped and newly created
        // entries are reflected in the next save.
        cacheUserData();
    }

    public override void CleanCacheData()
    {
        _eventDatas.Clear();
    }

    /// <summary>
    /// Calls toDictionary on every entry and ignores the result, then lets the base class save;
    /// cacheUserData is what actually puts the dictionaries into _userData.
    /// </summary>
    public override void SaveCacheData()
    {
        foreach (var data in _eventDatas)
        {
            data.Value.toDictionary();
        }
        base.SaveCacheData();
    }

    public void cacheUserData()
    {
        List<object> list = new List<object>();
        foreach (var data in _eventDatas)
        {
            list.Add(data.Value.toDictionary());
        }
        _userData["list"] = list;
    }

    public bool unlockEventById(int id)
    {
        // Indexes the dictionary directly, so an unknown id throws KeyNotFoundException instead of
        // returning false.
        return unlockEvent(_eventDatas[id]);
    }

    public bool unlockEvent(EventData eventData)
    {
        // Only status 1 moves to 2; any other status, including one already at 2, returns false
        // and changes nothing.
        if (eventData.status != 1)
        {
            return false;
        }

        // 锁住的解锁
        eventData.status = 2;

        return true;
    }

    public EventData getEventData(string key)
    {
        // Linear scan by config Key that returns the first match in dictionary order, or null when
        // no event has that key.
        foreach (var data in _eventDatas)
        {
            if (data.Value.config.Key == key)
            {
                return data.Value;
            }
        }
        return null;
    }

    public void cleanUIData()
    {
        foreach (var data in _eventDatas)
        {
            data.Value.uiData = null;
        }
    }

    // 刷新下线离线时长
    public void updateOfflineDuration(EventData ed)
    {
        // allEventDataList is only built in OnLoadUserData, so calls made before that do nothing
        // and save nothing.
        if (allEventDataList == null)
        {
            return;
        }

        int time = NTPManger.Instance.time;
        foreach (var data in allEventDataList)
        {
            // Only the entry that is the same reference as ed is updated; an ed not in the list
            // changes nothing, though the save below still runs.
            if (data != ed)
            {
                continue;
            }
            Debug.Log("EventDataHandler.checkPopupOffline eventData id " + data.id);
            Debug.Log("EventDataHandler.checkPopupOffline eventData status" + data.status);
            if (data.status == 2)
            {
                int lastOfflineTime = data.lastOfflineTime;
                if (lastOfflineTime == 0)
                {
                    // 游戏未正常关闭，下次登陆直接用当前时间
                    lastOfflineTime = time;
                }
                // Example: a stamp of 1000 and a current time of 1600 add 600 seconds. A zero
                // stamp is replaced by the current time above, so it adds 0.
                data.offlineDuration += time - lastOfflineTime;
                Debug.Log("EventDataHandler.checkPopupOffline eventData offlineDuration" + data.offlineDuration);

                // 使用后清除这个时间
                data.lastOfflineTime = 0;
            } 
            else
            {
                // 未开始不能取得离线时长
                data.offlineDuration = 0;
                // Both values are reset for an event that is not unlocked, so time spent before
                // unlocking never counts.
                data.lastOfflineTime = 0;
            }
            
            Debug.LogFormat("EventDataHandler.updateOfflineDuration:event.{0}, offlineDuration.{1}, lastOfflineTime.{2}",
                data.config.Key, data.offlineDuration, data.lastOfflineTime);
        }
        // Saves on every call made after load, even when ed was not in the list.
        SaveCacheData();
    }

    // 刷新离线时长
    public void updateLastOfflineTime(EventData ed)
    {
        if (allEventDataList == null)
        {
            return;
        }

        int time = NTPManger.Instance.time;
        foreach (var data in allEventDataList)
        {
            if (data != ed)
            {
                continue;
            }
            // Only an unlocked event records a stamp; any other status clears it, so the next
            // updateOfflineDuration adds nothing for it.
            if (data.status == 2)
            {
                data.lastOfflineTime = time;
            }
            else
            {
                // 未开始不能取得离线时长
                data.lastOfflineTime = 0;
            }

            Debug.LogFormat("EventDataHandler.updateLastOfflineTime:event.{0}, offlineDuration.{1}, lastOfflineTime.{2}",
                data.config.Key, data.offlineDuration, data.lastOfflineTime);
        }
        SaveCacheData();
    }
}
