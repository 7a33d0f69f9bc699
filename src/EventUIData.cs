/// <summary>
/// Wraps one EventData for display. The constructor caches the id and its string form, finds the
/// object config by the event's config key, localizes its title, and builds a shadow icon URL from
/// the id. It then stores itself back on the EventData.
/// </summary>
public class EventUIData
{
	public const string EventTypeNameMain = "main";
	public const string EventTypeNameParis = "paris";

	public EventUIData(EventData eventData, EducationData mainData)
	{
		this.mainData = mainData;

		this.eventData = eventData;
		
		id = eventData.id;
		idString = id.ToString();
		
		objectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(this.eventData.config.Key);

		//Title
		name = Common.LocalizedStringForKey(objectConfig.Title, true);

		this.eventData.uiData = this;

		shadowUrl = FairyGUI.UIPackage.NormalizeURL($"ui://CommonUI/City{id}ShadowIcon");
	}

	private EducationData mainData;
	public EventData eventData;
	private int id;
	public string idString;
	public string name;
	public ObjectConfig objectConfig;
	public string shadowUrl;

	public void updateValue()
	{
		
	}
}
