using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Interface allowing the user to process in-app purchase events in their own way.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// Processes an in-app purchase event.
        /// </summary>
        /// <param name="purchase">In-app purchase event object.</param>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
