// Stand-in for Unity IAP (UnityEngine.Purchasing), the billing service: no store is reached, and
// this one always answers unpaid, so a click on an IAPButton ends in onPurchaseFailed. Only a
// test's own call reports a purchase (by invoking onPurchaseComplete).
using UnityEngine.Events;

namespace UnityEngine.Purchasing
{
    public class Product { }

    public enum PurchaseFailureReason { PaymentDeclined }

    public class IAPButton : MonoBehaviour
    {
        public string productId;
        public UnityEvent<Product> onPurchaseComplete = new UnityEvent<Product>();
        public UnityEvent<Product, PurchaseFailureReason> onPurchaseFailed = new UnityEvent<Product, PurchaseFailureReason>();

        void OnMouseUpAsButton()
        {
            Debug.Log("Purchasing: the store answers unpaid for " + productId);
            onPurchaseFailed.Invoke(new Product(), PurchaseFailureReason.PaymentDeclined);
        }
    }
}
