using UnityEngine;

public enum InAppPurchaseState
{
        Purchased,
        Failed,
        /// <summary>
        /// Deferred is neither success nor failure; the purchase may still resolve later.
        /// </summary>
        Deferred,        // iOS Ask to Buy feature (parental control)
        Restored,
    }
