// Stand-in for the in-app billing SDK: no store is reached. A purchase always answers unpaid, and
// PurchaseSuccessful is never called from here.
using UnityEngine;

namespace GSSAndroidInApp
{
    public interface IinAppPurchaseEvents
    {
        void PurchaseSuccessful(string SKU);
    }

    public static class AndroidInAppPurchases
    {
        public static void PurchaseItem(string sku, IinAppPurchaseEvents listener) => Engine.Print("purchase: " + sku + " not paid");
    }
}
