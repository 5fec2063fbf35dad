using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Interface for the in-app purchase processor. The processing logic for in-app purchase events 
    /// should implemented here.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// Processes the given In App Purchase result (could be success / failure)
        /// Caller has to call IInAppPurchaseResult.FinishPurchase after the processing is done!
        /// </summary>
        /// <param name="result">an InAppPurchaseResult object identifying the transaction</param>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        /// Returns true if this purchase is a valid purchase
        /// </summary>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// Android only. Application public key.
        /// </summary>
        string AndroidPublicKey { get; }
    }
}
