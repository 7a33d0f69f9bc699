/*
 * Shop constants: product type strings, two product ids and the notification name for a purchase
 * result. These classes define no shop logic.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using UnityEngine;

public class ShopProductType
{
    public const string vip = "vip";

    public const string gem = "resourceGem";

    public const string removeAds = "removeAds";

    public const string giftPack = "giftPack";

    public const string piggyBank = "piggyBank";
}

public class ShopProductId
{
    public const int Subscription = 1;
    public const int RemoveAds = 2;
}

public class ShopNotification
{
    public const string BuyProductResult = "BuyProductResult";
}
