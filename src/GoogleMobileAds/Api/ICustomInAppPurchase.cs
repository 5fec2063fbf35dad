using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Interface allowing the user to specify the pricing information in their own way.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// The product ID of the desired product.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Records the resolution type given for the purchase by the user. If the resolution is 
        /// Success that means the user should be granted access to the purchased content.
        /// </summary>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
