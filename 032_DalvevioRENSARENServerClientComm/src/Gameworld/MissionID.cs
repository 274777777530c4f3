namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    using System;
    using Dalvevio.Core.Compatibility.AoT;
    using System.Globalization;
    using Entities;

    /// <summary>
    /// Two mission IDs are equal only when their raw long values are equal. ToString uses the
    /// invariant culture so the text form is the same on every machine.
    /// </summary>
    public struct MissionID : IEquatable<MissionID>
    {
        public MissionID(long value)
        {
            mValue = value;
        }

        public long RawValue
        {
            get { return mValue; }
        }

        public bool Equals(MissionID other)
        {
            return mValue.Equals(other.mValue);
        }

        public override int GetHashCode()
        {
            return mValue.GetHashCode();
        }

        public override string ToString()
        {
            return mValue.ToString(CultureInfo.InvariantCulture);
        }

        private readonly long mValue;
    }

    /// <summary>
    /// The counter is static and incremented atomically, so IDs are unique across all generators
    /// and threads in the process. The first ID is 1.
    /// </summary>
    public class MissionIDGenerator
    {
        public MissionID GetNextID()
        {
            return new MissionID(System.Threading.Interlocked.Increment(ref sNextValue));
        }

        private static long sNextValue = default(long);
    }

    /// <summary>
    /// Records the teams and players that won. The sets only grow, so later calls to Track add to
    /// earlier results rather than replace them.
    /// </summary>
    public class MissionOutcomeTrackingSystem : IMissionOutcomeTrackingSystem
    {
        public MissionOutcomeTrackingSystem(Entity environmentEntity)
        {
            mEnvironmentEntity = environmentEntity;
        }

        public bool HasMissionEnded { get; private set; }

        public void Track(MissionEnd.VictoryEvaluationResult victoryEvaluationResult)
        {            
            var playerInfoComponent = mEnvironmentEntity.GetComponent<GameLogic.Components.PlayerInfoComponent>();

            //Storing all players in a victorious team as victorious players to not have
            //incomplete results in the mission statistics and missing authorative player information
            //for information on whether a character died or not. Rebel characters should be irrelevant,
            //as they are forbidden from winning or losing in game.

            foreach (int victoriousTeamID in victoryEvaluationResult.VictoriousTeams)
            {
                mVictoriousTeams.Add(victoriousTeamID);
                
                // Players are looked up from the environment entity's player info at the time of
                // tracking, so a player is stored as a winner if they belong to a victorious team.
                foreach (int playerId in playerInfoComponent.GetPlayersForTeam(victoriousTeamID))
                {
                    mVictoriousPlayers.Add(playerId);
                }
            }

            // This is overwritten on every call, so a later result with MissionEnd set to false
            // clears an earlier end.
            HasMissionEnded = victoryEvaluationResult.MissionEnd;
        }

        public System.Collections.Generic.IEnumerable<int> GetVictoriousPlayers()
        {
            return mVictoriousPlayers;
        }

        public System.Collections.Generic.IEnumerable<int> GetVictoriousTeams()
        {
            return mVictoriousTeams;
        }

        readonly Entity mEnvironmentEntity;

        readonly System.Collections.Generic.HashSet<int> mVictoriousPlayers = new System.Collections.Generic.HashSet<int>(new AotCompatibleComparer<int>());
        readonly System.Collections.Generic.HashSet<int> mVictoriousTeams = new System.Collections.Generic.HashSet<int>(new AotCompatibleComparer<int>());
    }

    public class PlayerLeftMissionEventArgs : EventArgs
    {
        public int PlayerID { get; private set; }
        public bool IsMissionStarted { get; private set; }
        public bool IsMissionStopped { get; private set; }

        public PlayerLeftMissionEventArgs(int playerID, bool isMissionStarted, bool isMissionStopped)
        {
            IsMissionStarted = isMissionStarted;
            IsMissionStopped = isMissionStopped;
            PlayerID = playerID;
        }
    }

    /// <summary>
    /// The four shared instances each set one flag and use IDs 0 to 3, in the same order as All.
    /// </summary>
    public class Relationship
    {
        public static readonly Relationship AllyRelationship = new Relationship { Friendly = true, Id = 0, InternalName = "Ally" };
        public static readonly Relationship EnemyRelationship = new Relationship { Hostile = true, Id = 1, InternalName = "Enemy" };
        public static readonly Relationship IgnoreRelationship = new Relationship { Ignored = true, Id = 2, InternalName = "Ignore" };
        public static readonly Relationship NeutralRelationship = new Relationship { Neutral = true, Id = 3, InternalName = "Neutral" };

        public static readonly Relationship[] All = new Relationship[] { AllyRelationship, EnemyRelationship, IgnoreRelationship, NeutralRelationship };

        public bool Friendly { get; private set; }
        public bool Hostile { get; private set; }
        public bool Neutral { get; private set; }
        public bool Ignored { get; private set; }

        public int Id { get; private set; }
        public string InternalName { get; set; }


        public override string ToString()
        {
            return $"{nameof(Relationship)}('{InternalName}')";
        }
    }


    /// <summary>
    /// Holds the values computed while resolving one action's source side. The multipliers default
    /// to 1 so they leave results unchanged unless they are set.
    /// </summary>
    public class SourceCalculationWorkspace
    {
        const float DEFAULT_RANGE_MULTIPLIER = 1.0f;
        const float DEFAULT_BURST_MULTIPLIER = 1.0f;

        /// <summary>
        /// Set in CheckForSuccess() or KillEffect in case of a GunAttackCommand.
        /// Used in ApplyDamageBehaviour to distribute the damage on the target.
        /// </summary>
        public float? ChanceForSuccess { get; set; }

        /// <summary>
        /// True iff the attacker hits the wrong target with his attack.
        /// </summary>
        public bool PositionalMiss { get; set; }

        /// <summary>
        /// The change of hitting the selected body part which may be affected by positional misses.
        /// </summary>
        public float ModifierMaxCtH { get; set; }

        public float ModifierDamage { get; set; }

        /// <summary>
        /// Determines whether the targeted body parts will receive direct damage, or ablative damage from a miss at a certain probability.
        /// 'Miss' here would miss the target's intended targeting spot, but might hit the next-to-be-next body part up the line of targeting order.
        /// This includes a special case: At medium cover, the face cannot be hit normally and must be deliberately targeted.
        /// When attacking the face at medium cover, a miss is no target is present.
        /// </summary>
        public HitQuality TargetPositionHitQuality { get; set; }

        public float RangeMultiplier { get; set; } = DEFAULT_RANGE_MULTIPLIER;

        public float BurstPenalty { get; set; } = DEFAULT_BURST_MULTIPLIER;

        /// <summary>
        /// Amount of bullets used to deal damage.  Difference of this to 'initial ammo used' is the wasted ammo.  Used to calculate AoE damage distribution.
        /// </summary>
        public float BulletsFired { get; set; } = 1.0f; 

        public Dalvevio.RENSAREN.ServerClientCommons.Pathfinding.IPathResult MovementPath { get; set; } = null;

        /// <summary>
        /// Is set by Trajectory evaluation and compared by GunAttackCommand to calculate success calibration.
        /// </summary>
        public Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.Trajectory.TrajectoryResult TrajectoryResult { get; set; } = null;

        public Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Combat.MeleeResult MeleeResult { get; set; }

        /// <summary>
        /// This value is set during hitting calculation of PartHits.  It is used to calculate the overkill of the next target.
        /// </summary>
        public int AdditionalOverkillBullets { get; set; }

        public int Iterations { get; set; }

        public System.Collections.Generic.List<Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.DamageType> DamageTypes { get; set; } = new System.Collections.Generic.List<Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.DamageType>();

        public Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs.ActionCost ActivityCost { get; set; } = new Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs.ActionCost();

        /// <summary>
        /// This field holds the cost of all previous actions since the last table day reset.
        /// In case a new reset is required this would give the character refund energy for actions he did not use up.
        /// </summary>
        public Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs.ActionCost PreviousActivityCosts { get; set; } = new Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs.ActionCost();

        /// <summary>
        /// This field holds the cost of all previous actions since the last table day reset. Includes movement costs to the potential position.
        /// In case a new reset is required this would give the character refund energy for actions he did not use up.
        /// </summary>
        public Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs.ActionCost CostsAfterMovement { get; set; } = new Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs.ActionCost();

        public System.Collections.Generic.List<Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan.AllocatedItem> RequiredItems { get; set; } = new System.Collections.Generic.List<Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan.AllocatedItem>();

        // Used for replicated lookat positions in gun units
        public global::RENSAREN.Core.Compatibility.Math.IntVector2D? ModifiedSourcePosition { get; set; }
        public global::RENSAREN.Core.Compatibility.Math.IntVector2D? ModifiedLookAtPosition { get; set; }

        public bool UsesLineOfSight { get; set; }

        public Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion.ILocomotionParameters UsedLocomotionParameters { get; set; }

        public bool IsStealthKill { get; set; } = false;

        public Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger.ITriggerActivityContext TriggerActivityContext { get; set; } = Dalvevio.RENSAREN.ServerClientCommons.Trigger.NullTriggerActivityContext.Instance;


        /// <summary>
        /// The set starts empty for each workspace, and adding the same flag twice has no effect.
        /// </summary>
        public System.Collections.Generic.HashSet<int> CalculationFlags { get; } = new System.Collections.Generic.HashSet<int>();
    }
}
