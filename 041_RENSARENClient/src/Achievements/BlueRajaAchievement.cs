/*
 * Collects kills made with kitchen utensils and increments its single-step achievement once every
 * utensil template known to the game data has been used at least once. The full set of template
 * ids is read once in the constructor, and the set already used grows with each qualifying
 * EntityDiedEvent. The used set is carried across sessions through a custom snapshot type that
 * extends the base counter snapshot.
 */
using System;
using Dalvevio.Events;
using Dalvevio.Multiplayer;
using Dalvevio.Platform;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using RENSAREN.Client.Mission;
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace RENSAREN.Client.Achievements
{
    public class BlueRajaAchievement : AnAchievement, IEventListener<EntityDiedEvent>
    {
        /// <summary>
        /// Ids of every kitchen utensil template, fixed at construction from mGameData.
        /// </summary>
        private readonly List<int> mAllKitchenUtensils;
        /// <summary>
        /// Utensil template ids already used for a qualifying kill; each id is added at most once.
        /// ApplySnapshot replaces this list with the saved one.
        /// </summary>
        private List<int> mUsedKitchenUtensils;

        public override int MaxCount 
        { 
            get { return 1; }
        }

        public override int SteamAchievementId
        {
            get { return 6; }
        }

        public override string SteamStatName
        {
            get { return ""; }
        }

        public override int Ps4AchievementId
        {
            get { return 13; }
        }

        public override int XboxOneAchievementId
        {
            get { return 20; }
        }

        public BlueRajaAchievement(IAchievementStorage achievementStorage, IMissionController missionController, IMultiplayerManager multiplayerManager, IGameData gameData)
            : base(achievementStorage, missionController, multiplayerManager, gameData)
        {
            mAllKitchenUtensils = new List<int>();
            mUsedKitchenUtensils = new List<int>();

            // If the game data lists no utensil templates, this list stays empty; the Contains
            // check below then never passes and the achievement cannot progress.
            foreach (EntityTemplate template in mGameData.EntityDefinitions.GetKitchenUtensilTemplates())
            {
                mAllKitchenUtensils.Add(template.Id);
            }
        }

        public override void Dispose()
        {
        }

        public void On(EntityDiedEvent eventData)
        {
            LastAttackedByComponent lastAttackedBy;

            // Only deaths with a recorded last attacker's weapon can count.
            if (eventData.Entity != null && eventData.Entity.TryGetComponent(out lastAttackedBy)
                && lastAttackedBy.LastAttackersWeapon != null)
            {
                TemplateReferenceComponent templateReference;

                // The weapon's template reference must be a known utensil that has not been used
                // yet, and the attacker must be present. This makes a second kill with the same
                // utensil a no-op.
                if (lastAttackedBy.LastAttackersWeapon.TryGetComponent(out templateReference)
                    && lastAttackedBy.LastAttacker != null
                    && !mUsedKitchenUtensils.Contains(templateReference.Reference)
                    && mAllKitchenUtensils.Contains(templateReference.Reference))
                {
                    ControlComponent componentControl;

                    // The attacker must have a ControlComponent and not be AI controlled.
                    if (lastAttackedBy.LastAttacker.TryGetComponent(out componentControl)
                        && componentControl.IsAIControlled == false)
                    {
                        ControlComponent componentVictimControl;

                        // The victim must be AI controlled; victims without a ControlComponent do
                        // not count.
                        if (eventData.Entity.TryGetComponent(out componentVictimControl)
                            && componentVictimControl.IsAIControlled)
                        {
                            // The utensil is recorded before the completion check, so partial
                            // progress is kept even when the loop below returns early.
                            mUsedKitchenUtensils.Add(templateReference.Reference);

                            // Example: with utensils {A, B, C}, kills with A and then B both
                            // return here because C is unused; a later kill with C finds all three
                            // used and falls through to the increment.
                            foreach (int utensil in mAllKitchenUtensils)
                            {
                                if (!mUsedKitchenUtensils.Contains(utensil))
                                {
                                    return;
                                }
                            }

                            mAchievementStorage.IncrementAchievement(this);
                        }
                    }
                }
            }
        }

        public override string ToString()
        {
            return "Blue Raja";
        }

        /// <summary>
        /// The snapshot holds mUsedKitchenUtensils itself, not a new list, together with
        /// CurrentCount.
        /// </summary>
        public override IAchievementSnapshot GetSnapshot()
        {
            return new BlueRajaAchievementSnapshot
            {
                CurrentCount = CurrentCount,
                UsedKitchenUtensils = mUsedKitchenUtensils
            };
        }

        /// <summary>
        /// Passes the snapshot to the base implementation first, then restores the used-utensil
        /// list from the saved BlueRajaAchievementSnapshot.
        /// </summary>
        public override void ApplySnapshot(IAchievementSnapshot snapshot)
        {
            base.ApplySnapshot(snapshot);
            BlueRajaAchievementSnapshot snap = snapshot as BlueRajaAchievementSnapshot;
            mUsedKitchenUtensils = snap.UsedKitchenUtensils;
        }

        /// <summary>
        /// Base snapshot extended with the used utensil ids, so progress toward the full set
        /// survives a save and reload.
        /// </summary>
        private class BlueRajaAchievementSnapshot : AnAchievementSnapshot
        {
            public List<int> UsedKitchenUtensils;
        }
    }
}
