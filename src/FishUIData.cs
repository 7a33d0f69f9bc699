
/// <summary>
/// Wraps a FishData for display and always looks up the object config for "fish1", since id is
/// fixed at 1. It takes the localized title and description from that config.
/// </summary>
public class FishUIData
{
    EducationData mainData;

    public FishData data;

    // 第几条鱼
    int id;

    public string idString;

    public string name;
    public string desc;

    public ObjectConfig objectConfig;

    public FishUIData(FishData data, EducationData mainData)
    {
        this.mainData = mainData;
        this.data = data;

        id = 1;
        idString = id.ToString();
        string objectName = "fish" + id;
        objectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(objectName);
        name = Common.LocalizedStringForKey(objectConfig.Title, true);
        desc = Common.LocalizedStringForKey(objectConfig.Desc, true);
    }
}
