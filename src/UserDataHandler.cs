/// <summary>
/// The player's level and experience (table "user"); user.json holds the level table and the
/// starting values (initData).
/// </summary>
public sealed class UserDataHandler : DataHandler<UserDataHandler>
{
    public GameUserData GameUserData { get; private set; }

    protected override void OnInit()
    {
        _configRelativeURL = "user.json";
        _tableName = "user";
    }

    protected override void OnLoadUserData()
    {
        base.OnLoadUserData();

        GameUserData = new GameUserData();
        GameUserData.ReloadConfig(_config);
        GameUserData.ReloadData(_userData);
    }

    public override void SaveCacheData()
    {
        _userData.addEntriesFromDictionary(GameUserData.toDictionary());
        base.SaveCacheData();
    }
}
