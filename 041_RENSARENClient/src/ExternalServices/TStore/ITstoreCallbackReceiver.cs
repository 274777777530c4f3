using System;
using UnityEngine;

namespace RENSAREN.Client.ExternalServices.TStore
{
    /// <summary>
    /// Used to receive data from TStore. TStore needs callbacks named
    /// "CommandComplete" and "PurchaseComplete" with string parameters.
    /// </summary>
    public interface ITstoreCallbackReceiver
    {
        /// <summary>
        /// Only setters exist; the receiver forwards incoming strings to these actions.
        /// </summary>
        Action<string> CommandCompleteAction{set;}
        Action<string> PaymentCompleteAction{set;}
        /// <summary>
        /// Method names must stay as they are because the store calls them by name.
        /// </summary>
        void CommandComplete(String strParam);
        void PurchaseComplete(String strParam);
    }
}
