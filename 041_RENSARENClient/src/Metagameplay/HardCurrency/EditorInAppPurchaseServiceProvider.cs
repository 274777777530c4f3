/*
 * Supplies a new editor purchase service on each read of Service when running inside the Unity
 * editor, and null anywhere else.
 */
using Dalvevio.AccountSystem.Client;
using RENSAREN.Client.Interfaces.Metagameplay.HardCurrency;
using UnityEngine;

namespace RENSAREN.Client.Metagameplay.HardCurrency
{
    public class EditorInAppPurchaseServiceProvider : IInAppPurchaseServiceProvider
    {
        public IInAppPurchaseService Service
        {
            get 
            {
                if (Application.isEditor) return new EditorInAppPurchaseService();
                
                return null;
            }
        }
    }
}
