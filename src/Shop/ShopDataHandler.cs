using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The store products (shop.bytes) and how often the player bought each (table "shop", one entry
/// per product id).
/// </summary>
/// <remarks>
/// Lives in Shop/ because src/ShopDataHandler.cs already holds the shop constants
/// (ShopProductType, ShopProductId, ShopNotification).
/// </remarks>
public sealed class ShopDataHandler : DataHandler<ShopDataHandler>
{
    private ShopConfigRoot _configRoot;

    /// <summary>
    /// The player's product records by product id, one for every configured product.
    /// </summary>
    public Dictionary<int, ShopProductData> shopProductDatas { get; private set; }

    protected override void OnInit()
    {
        isProtobuf = true;
        _configRelativeURL = "shop.bytes";
        _tableName = "shop";

        shopProductDatas = new Dictionary<int, ShopProductData>();
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);

        _configRoot = ShopConfigRoot.Parser.ParseFrom(textAsset.bytes);
    }

    protected override void OnLoadUserData()
    {
        base.OnLoadUserData();

        shopProductDatas.Clear();
        foreach (ShopProductConfig config in _configRoot.Products)
        {
            ShopProductData productData = new ShopProductData();
            Dictionary<string, object> saved = _userData.dictionaryValue(config.ProductId.ToString());
            productData.currentCount = saved.intValue("currentCount");
            shopProductDatas[config.ProductId] = productData;
        }
    }

    public override void SaveCacheData()
    {
        foreach (KeyValuePair<int, ShopProductData> pair in shopProductDatas)
        {
            _userData[pair.Key.ToString()] = new Dictionary<string, object>
            {
                {"currentCount", pair.Value.currentCount}
            };
        }
        base.SaveCacheData();
    }

    /// <summary>
    /// True once a "removeAds" product was bought.
    /// </summary>
    public bool adsRemoved
    {
        get
        {
            ShopProductConfig config = GetShopProductConfig(ShopProductType.removeAds);
            return shopProductDatas[config.ProductId].currentCount > 0;
        }
    }

    /// <summary>
    /// The products the store sells, for IAPManager.Initialize.
    /// </summary>
    public List<ShopProductConfig> IAPProductConfigs
    {
        get { return _configRoot.Products.toList(); }
    }

    /// <summary>
    /// The product with that product id, or null.
    /// </summary>
    public ShopProductConfig GetConfigData(int productId)
    {
        foreach (ShopProductConfig config in _configRoot.Products)
        {
            if (config.ProductId == productId)
            {
                return config;
            }
        }
        return null;
    }

    /// <summary>
    /// The first product of that type (ShopProductType), or null.
    /// </summary>
    public ShopProductConfig GetShopProductConfig(string type)
    {
        foreach (ShopProductConfig config in _configRoot.Products)
        {
            if (config.Type == type)
            {
                return config;
            }
        }
        return null;
    }
}
