/// <summary>
/// Shared audio ids.
/// </summary>
public static class CommonDefine
{
    public const string ShopBGMSFX = "ShopBGMSFX";
}
