/*
 * Turns every status value change on a world map node into a call to the supplied refresh action,
 * whatever changed; status effect updates do nothing. The action is stored at construction without
 * a null check, so it must be non-null before any change arrives.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using System;
using System.Collections.Generic;

namespace RENSAREN.Client.Mission.State
{
    [SavegameRuntimeAddedComponent]
    public class WorldMapNodeVisualStateComponent : IWorldMapNodeVisualStateComponent
    {
        [IgnoreInSavegame] private readonly Action mUpdateVisualNodeAction;

        public WorldMapNodeVisualStateComponent(Action updateVisualNodeAction)
        {
            mUpdateVisualNodeAction = updateVisualNodeAction;
        }

        public void ApplyStatusValueChange(StatusValueModification statusValueChange)
        {
            mUpdateVisualNodeAction();
        }

        public void UpdateStatusEffects(List<StatusEffectComponent> statusEffects)
        {
        }
    }
}
