/*
 * Holds one event's saved progress (status and offline timing) together with values derived from
 * its config. It is filled either from a saved dictionary or from the config alone, and
 * toDictionary writes the saved fields into a reused dictionary.
 */
using System.Collections.Generic;
using System.Linq;

public class EventData
{
	public int status;

	public EventUIData uiData;

	public int lastOfflineTime;

	public int offlineDuration;

	public EventData()
	{
	}
	
	public int id { get; private set; }
	public EventConfig config { get; private set; }

	public int goldKey { get; private set; }
	public string goldObjectKey { get; private set; }

	public bool updateUnlockSystem { get; private set; }
	public void reloadData(Dictionary<string, object> parameters, EventConfigRoot configRoot)
	{
		id = DictionaryConvert.intValue(parameters, "id", 0);
		status = DictionaryConvert.intValue(parameters, "status", 0);
		lastOfflineTime = DictionaryConvert.intValue(parameters, "lastOfflineTime", 0);
		offlineDuration = DictionaryConvert.intValue(parameters, "offlineDuration", 0);
		
		// First throws if no config has the saved id.
		config = configRoot.Events.First(x => x.Id == id);
		
		updateValue();
	}

	public void reloadDataByConfig(EventConfig config)
	{
		this.config = config;

		id = this.config.Id;
		// Config id 0 gets status 2; every other id gets 1.
		status = (this.config.Id == 0) ? 2 : 1;

		updateValue();
	}
	
	private void updateValue()
	{
		if (config.Id >= 1)
		{
			// Ids of 1 or more get their own gold key, 2 + id, so id 1 gives 3; id 0 uses the
			// shared gold resource.
			goldKey = 2 + id;
			goldObjectKey = config.Key + "resourceGold";
			updateUnlockSystem = true;
		}
		else
		{
			goldKey = ResourceData.IdGold;
			goldObjectKey = "resourceGold";
			updateUnlockSystem = true;
		}

		objectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig("event", config.Id);
		
		// Recreated on every reload; until then, each toDictionary call returns the same instance.
		cacheData = new Dictionary<string, object>();
	}
	
	private Dictionary<string, object> cacheData;
	public ObjectConfig objectConfig;
	
	public Dictionary<string, object> toDictionary()
	{
		cacheData["status"] = status;
		cacheData["id"] = id;
		cacheData["lastOfflineTime"] = lastOfflineTime;
		cacheData["offlineDuration"] = offlineDuration;

		return cacheData;
	}
}
