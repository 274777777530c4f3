/*
 * Base for visual state components, which accept single status value modifications and a list of
 * status effect components.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.Core.Compatibility.Components;
using System.Collections.Generic;

namespace RENSAREN.Client.Mission.State
{
    public interface IVisualStateComponent : IComponent
    {
        void ApplyStatusValueChange( StatusValueModification statusValueChange );
        void UpdateStatusEffects( List<StatusEffectComponent> statusEffects );
    }
}
