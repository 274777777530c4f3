/*
 * Increments its single-step achievement whenever a player-controlled attacker kills an
 * AI-controlled entity with a weapon whose template reference is GameLogicIDs.Items.Spoon. Every
 * matching death calls IncrementAchievement, with no memory of earlier kills. The class keeps no
 * state, so Dispose is empty and no snapshot is customized.
 */
using Dalvevio.Events;
using Dalvevio.Multiplayer;
using Dalvevio.Platform;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using RENSAREN.Client.Mission;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace RENSAREN.Client.Achievements
{
    public class ItsDullYouTwitAchievement : AnAchievement, IEventListener<EntityDiedEvent>
    {
        public override int MaxCount 
        { 
            get { return 1; }
        }

        public override int SteamAchievementId
        {
            get { return 14; }
        }

        public override string SteamStatName
        {
            get { return ""; }
        }

        public override int Ps4AchievementId
        {
            get { return 12; }
        }

        public override int XboxOneAchievementId
        {
            get { return 19; }
        }

        public ItsDullYouTwitAchievement(IAchievementStorage achievementStorage, IMissionController missionController, IMultiplayerManager multiplayerManager, IGameData gameData)
            : base(achievementStorage, missionController, multiplayerManager, gameData)
        {
        }

        public override void Dispose()
        {
        }

        /// <summary>
        /// The checks run in order, and each one stops processing on failure. First the victim must
        /// exist and carry a LastAttackedByComponent with a recorded weapon. The weapon must then
        /// have a TemplateReferenceComponent. Finally the attacker must exist, the weapon's
        /// reference must be the spoon, and the attacker must have a ControlComponent that is not
        /// AI controlled.
        /// </summary>
        public void On(EntityDiedEvent eventData)
        {
            LastAttackedByComponent lastAttackedBy;

            if (eventData.Entity != null 
                && eventData.Entity.TryGetComponent(out lastAttackedBy)
                && lastAttackedBy.LastAttackersWeapon != null)
            {
                TemplateReferenceComponent templateReference;

                // A weapon without a template reference cannot be identified, so its kills never
                // count.
                if (lastAttackedBy.LastAttackersWeapon.TryGetComponent(out templateReference))
                {
                    ControlComponent componentControl;

                    // The null check on LastAttacker comes first, so TryGetComponent is never
                    // called on a missing attacker.
                    if (lastAttackedBy.LastAttacker != null
                        && templateReference.Reference == GameLogicIDs.Items.Spoon
                        && lastAttackedBy.LastAttacker.TryGetComponent(out componentControl)
                        && componentControl.IsAIControlled == false)
                    {
                        ControlComponent componentVictimControl;

                        // The victim must carry a ControlComponent that reports AI control.
                        // Player-controlled victims, and victims without the component, do not
                        // count.
                        if (eventData.Entity.TryGetComponent(out componentVictimControl)
                            && componentVictimControl.IsAIControlled)
                        {
                            // Example: a player kills an AI guard with the spoon, so every check
                            // passes and the achievement is incremented. The same kill with any
                            // other weapon, or made by an AI attacker, stops at the check above.
                            mAchievementStorage.IncrementAchievement(this);
                        }
                    }
                }
            }
        }

        public override string ToString()
        {
            return "It's Dull, you twit";
        }
    }
}
