// Stand-in for Unity IAP (billing): no store is reached, so every purchase fails as not paid.
using System;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.Purchasing
{
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

    public class ProductDefinition
    {
        public string id { get; }
        public ProductDefinition(string id) { this.id = id; }
    }

    public class Product
    {
        public ProductDefinition definition { get; }
        public Product(string id) { definition = new ProductDefinition(id); }
    }

    public class CodelessIAPStoreListener
    {
        /// <summary>
        /// Always true here, though no store was initialized.
        /// </summary>
        public static bool initializationComplete => true;
    }

    public class IAPButton : MonoBehaviour
    {
        [Serializable] public class OnPurchaseCompletedEvent : UnityEvent<Product> { }
        [Serializable] public class OnPurchaseFailedEvent : UnityEvent<Product, PurchaseFailureReason> { }

        public string productId = "";
        public OnPurchaseCompletedEvent onPurchaseComplete = new OnPurchaseCompletedEvent();
        public OnPurchaseFailedEvent onPurchaseFailed = new OnPurchaseFailedEvent();

        void Start()
        {
            var button = (Button)gameObject.Get(typeof(Button), false);
            if (button != null) button.onClick.AddListener(PurchaseProduct);
        }

        public void PurchaseProduct() => onPurchaseFailed.Invoke(new Product(productId), PurchaseFailureReason.PaymentDeclined);
    }
}
