/*
 * Enumerates three IAPType kinds, Entitlement, Consumable and Subscription, numbered 0 to 2.
 */
namespace Paris.Engine
{
    public enum IAPType
    {
        Entitlement,
        Consumable,
        Subscription,
    }
}
