/// <summary>
/// The player's record of one store product: how many times it was bought.
/// </summary>
public class ShopProductData
{
    public int currentCount;
}
