/*
 * Wraps Billing for three products. The ad removal reports its result through AdStatusRecieved.
 * The cash and coin packs each credit 100 of their currency on success and then raise
 * CashPurchased with that amount, even for coins.
 */
using System;

/// <summary>
/// The game's purchases, through the app store's billing.
/// </summary>
public class InAppHandler
{
    public const string AD_REMOVAL = "remove_ads";
    public const string CASH_PACK = "cash_pack";
    public const string COIN_PACK = "coin_pack";
    public const int CASH_IN_PACK = 100;
    public const int COINS_IN_PACK = 100;

    public static event Action<bool> AdStatusRecieved;
    public static event Action<int> CashPurchased;

    // The store's billing needs no setup before a purchase.
    public static void initialize()
    {
    }

    public static void Purchase_AdRemoval()
    {
        bool paid = Billing.Purchase(AD_REMOVAL);
        if (AdStatusRecieved != null)
            AdStatusRecieved(paid);
    }

    public static void RestorePurchases()
    {
        // Only an owned ad removal is reported. When it isn't owned, no event is raised.
        if (Billing.IsOwned(AD_REMOVAL) && AdStatusRecieved != null)
            AdStatusRecieved(true);
    }

    public static void Purchase_Cash()
    {
        PurchasePack(CASH_PACK, CASH_IN_PACK, ServerPreference.AddCash);
    }

    public static void Purchase_Coins()
    {
        PurchasePack(COIN_PACK, COINS_IN_PACK, ServerPreference.AddGold);
    }

    static void PurchasePack(string product, int amount, Action<int> credit)
    {
        // When Billing returns false, nothing is credited and no event is raised.
        if (!Billing.Purchase(product))
            return;
        // The credit comes before the event, so listeners read the new balance.
        credit(amount);
        if (CashPurchased != null)
            CashPurchased(amount);
    }
}
