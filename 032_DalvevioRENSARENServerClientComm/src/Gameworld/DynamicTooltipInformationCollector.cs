/*
 * Supplies text placeholder replacements from an entity's tooltip info component. Update must run
 * first: it finds or creates that component on the source entity, keeps it as the active one and
 * refreshes it from the given parameters. TryGet then looks keys up in the active component, and
 * it throws while no component has been set.
 */
using System;
using RENSAREN.Core.Compatibility.TextProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    public class DynamicTooltipInformationCollector : IDynamicTooltipInformationCollector, ITextValueReplacements
    {
        private TooltipInfoComponent mActiveInfoComponent;
        #region Implementation of ITextValueReplacements

        public bool TryGet(string key, out string replacement)
        {
            if (mActiveInfoComponent == null)
            {
                throw new InvalidOperationException("No Source Entity set!");
            }

            if(mActiveInfoComponent.HasKey(key))
            {
                replacement = mActiveInfoComponent[key];
                return true;
            }

            // On a miss the key itself comes back as the replacement rather than null, alongside
            // the false result.
            replacement = key;
            return false;
        }
        #endregion
        #region Implementation of IDynamicTooltipInformationCollector
        public void Update(ITooltipCollectorParameters tooltipParamters)
        {
            var entity = tooltipParamters.Source;
            if (!tooltipParamters.EntitySystem.TryGetComponent(entity, out mActiveInfoComponent))
            {
                mActiveInfoComponent = new TooltipInfoComponent();
                tooltipParamters.EntitySystem.AddComponent(entity, mActiveInfoComponent);
            }
            mActiveInfoComponent = tooltipParamters.EntitySystem.GetComponent<TooltipInfoComponent>(entity);
            mActiveInfoComponent.Update(tooltipParamters);
        }
        #endregion
    }
}
