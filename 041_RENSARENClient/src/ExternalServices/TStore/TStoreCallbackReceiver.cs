/*
 * Unity component that receives T-store callback strings and forwards them unchanged to the
 * actions its owner assigns, only logging when an action is unset; the actions can be set from
 * outside but read only inside.
 */
using System;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Core.Unity.Interfaces;
using RENSAREN.Core.Compability.Logging;
using UnityEngine;

namespace RENSAREN.Client.ExternalServices.TStore {
    
    public class TStoreCallbackReceiver : MonoBehaviour, ITstoreCallbackReceiver
    {
        public Action<string> CommandCompleteAction { private get; set; }

        public Action<string> PaymentCompleteAction { private get; set; }

        public void CommandComplete(string strParam)
        {
            Logger.Info("TStoreCallbackReceiver.CommandComplete(): {0}", strParam);
            if (CommandCompleteAction != null) CommandCompleteAction(strParam);
        }

        public void PurchaseComplete(string strParam)
        {
            Logger.Info("TStoreCallbackReceiver.PurchaseComplete(): {0}", strParam);
            if (PaymentCompleteAction != null) PaymentCompleteAction(strParam);
        }

        private void Awake()
        {
            // Keeps the receiver alive across scene loads so later callbacks still reach it.
            DontDestroyOnLoad(gameObject);
        }
    }
}
