/*
 * Declares the states of an in-app purchase and its verification.
 */
namespace GamePurchasing
{
    public enum IAPStatus
    {
        None,
        Purchased,
        Verifying,
        Verified,
        VerifyFailed,
        Unknown
    }
}
