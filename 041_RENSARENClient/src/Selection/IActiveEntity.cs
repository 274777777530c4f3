/*
 * Describes the active entity: its gameworld entity, optional position, owning player, visual,
 * active and item skills, reachable ranges and available battle skills. Events report changes of
 * the entity, reachable ranges and selected item. Cost and condition checks and dry runs test a
 * skill against this entity, and skill selection picks one for a target position and entity.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Math;
using System;
using Dalvevio.GameLogic.Framework;

namespace RENSAREN.Client.Selection
{
    public interface IActiveEntity
    {
        Entity Entity { get; }
        /// <summary>
        /// Nullable, so an entity may have no grid position.
        /// </summary>
        IntVector2D? Position { get; }
        int PlayerId { get; }
        IGenericVisualEntity VisualEntity { get; }
        bool IsControlledByMyPlayer { get; }

        IActiveSkill ActiveSkill { get;}
        ISelectedItemSkill SelectedItemSkill { get; }
        
        ReachableRanges ReachableRanges { get; }        

        string Name { get; }
        bool HasRemainingActions { get; }
        
        IActiveBattleContextSkills ActiveBattleContextSkills { get; }

        /// <summary>
        /// Observable form of VisualEntity for data binding.
        /// </summary>
        IObservableValue<IGenericVisualEntity> ObservableVisualEntity { get; }

        event EventHandler OnActiveEntityChanged;
        event EventHandler OnReachableRangesChanged;
        event EventHandler OnSelectedItemChanged;

        BaseCostsAndConditionsEvaluationResult AreBaseCostsAndConditionsAffordable( IActivityCost<ActivityParameters> costs, ICondition<ActivityParameters> conditions, int activityId, int skillConfiguration, ActionCost previousCosts, Entity executingEntity );
        ISkillLoadoutComponent GetCurrentSkillLoadout();

        // Weapon
        bool AreBaseCostsAffordableForSelectedWeapon( IActivityCost<ActivityParameters> costs, int activityId, int skillConfiguration, ActionCost previousCosts );
        /// <summary>
        /// Weapon variants check against the selected weapon and take no executing entity.
        /// </summary>
        bool AreBaseCostsAndConditionsAffordableForSelectedWeapon( IActivityCost<ActivityParameters> costs, ICondition<ActivityParameters> conditions, int activityId, int skillConfiguration, ActionCost previousCosts );

        bool SelectionWithinBounds( IntVector2D target );
        /// <summary>
        /// Dry-runs the skill against visible entities, reporting success only for all of them.
        /// </summary>
        bool DryRunSkillSuccessfulForAllVisibleEntities( int activityId, int skillConfiguration );

        /// <summary>
        /// Returns the first successful evaluation among visible entities.
        /// </summary>
        ActivityEvaluationResult FirstSuccessfullDryRunForAllVisibleEntitiesDetailed( int activityId, int skillConfiguration );

        SkillDefinition SelectSkillFor(IntVector2D position, Entity entity);
        SkillDefinition SelectSkillForAsync(IntVector2D position, Entity entity);

        void SetCurrentDefaultSkill( SkillDefinition skill );
        void InvokeSelectedItemChanged();
    }
}
