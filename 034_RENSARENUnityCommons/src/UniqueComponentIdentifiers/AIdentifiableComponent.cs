/*
 * Abstract MonoBehaviour whose serialized string Id takes a fresh GUID when the field is
 * initialized. Execute forwards a named call through Unity's SendMessage to the GameObject's
 * components; DontRequireReceiver makes a missing method no error, and any exception is logged
 * instead of rethrown.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compatibility.Logging;
using UnityEngine;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;

namespace RENSAREN.UnityCommons.UniqueComponentIdentifiers
{
    [IgnoreForCoverage]
    public abstract class AIdentifiableComponent : MonoBehaviour, IIdentifiableComponent
    {
        [SerializeField]
        public string Id = Guid.NewGuid().ToString();

        #region interface implementations

        public void Execute(IIdentifiableComponentFunctionCall functionCall)
        {
            try
            {
                SendMessage(functionCall.Function, functionCall.Value, SendMessageOptions.DontRequireReceiver);
            }
            catch (Exception e)
            {
                Logger.Default.Error("{0}", e);
            }
        }
        #endregion
    }
}
