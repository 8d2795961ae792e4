/*
 * Two purchase kinds, Gold and Silver, implicitly numbered 0 and 1.
 */
namespace Assets.Scripts.Utils.StoreKit
{
    public enum PurchaseType { Gold, Silver };
}
