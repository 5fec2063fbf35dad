using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Resolution of an in-app purchase.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// Values are explicit, so reordering members keeps each resolution's number.
        /// </summary>
        Failure = 0,
        Success = 1,
        Cancelled = 2,
        InvalidProduct = 3
    }
}
