namespace GamePurchasing
{
    /// <summary>
    /// One store transaction: productId is the shop's product id (ShopProductConfig.ProductId) as
    /// text, storeProductId the store's identifier of the product.
    /// </summary>
    public class IAPData
    {
        public string productId;
        public string storeProductId;
        public string transactionId;
        public string receipt;
        public IAPStatus status;
    }
}
