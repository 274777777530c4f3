/*
 * Adds or removes start skill IDs on a target entity when the result is applied. For removal, each
 * ID is stripped from the Skills list of every StartSkillsComponent on the target. For adding, a
 * new component is attached instead.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.MetaGameplay
{
    using System.Collections.Generic;
    using RENSAREN.ServerClientCommons.Gameworld.Entities;
    using RENSAREN.ServerClientCommons.Gameworld;
    using RENSAREN.ServerClientCommons.GameLogic.Components;
    using Core.Compatibility.Functional;

    public class ModifySkillOnRebelSquadCalculationResult : ACalculationResult
    {
        private readonly bool mRemove;
        /// <summary>
        /// This list is shared with the caller, since the calculation passes the same filtered list
        /// to every result it creates. Removal only reads it.
        /// </summary>
        private readonly List<int> mSkillIDs;

        public ModifySkillOnRebelSquadCalculationResult(Entity entity, List<int> skillIDs, bool remove) : base(entity)
        {
            mSkillIDs = skillIDs;
            mRemove = remove;
        }

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            if (mRemove)
            {
                foreach (var startSkillsComponent in Target.GetComponents<StartSkillsComponent>())
                {
                    // Remove drops only the first occurrence of each ID, so an ID listed twice in
                    // a component survives one removal. IDs that a component lacks leave it
                    // unchanged.
                    mSkillIDs.Apply(a => startSkillsComponent.Skills.Remove(a));
                }
            }
            else
            {
                // Adding always creates a further component rather than merging into an existing
                // one, and it gives that component its own copy of the caller's list.
                Target.AddComponent(new StartSkillsComponent
                {
                    Skills = new List<int>(mSkillIDs)
                });
            }

            return LogicStateResult.Continue;
        }

    }
}
