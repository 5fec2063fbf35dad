using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Result of a completed in-app purchase.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// The product ID of the purchased product.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Finishes the purchase once processing is done.
        /// </summary>
        void FinishPurchase();
    }
}
