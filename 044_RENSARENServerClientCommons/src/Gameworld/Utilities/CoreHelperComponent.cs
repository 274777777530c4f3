/*
 * Finds the single-axis grid direction from an attacker toward an opposing team's core. It chooses
 * the cell blocked by that core with the smallest offset and reduces that offset to its dominant
 * axis.
 */
using System;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Utilities;

namespace RENSAREN.ServerClientCommons.Gameworld.Utilities
{
    public class CoreHelperComponent : ICoreHelper
    {
        private readonly IEntitySystem mEntitySystem;

        public CoreHelperComponent(IEntitySystem entitySystem)
        {
            mEntitySystem = entitySystem;
        }

        public IntVector2D GetEnemyCoreDirection(IntVector2D attackerPosition, int teamID)
        {
            // Offsets from the attacker are ordered by their Abs value and the first is kept;
            // First throws if the core blocks no cells.
            var directionToEnemyCenter = GetEnemyCore(teamID).BlockedGridPositions
                .Select(p => p - attackerPosition)
                .OrderByAotCompatible(d => d.Abs())
                .First();
            // Example: offset (3,-5) gives Up times -1; ties such as (4,4) go to the Y axis, and a
            // zero offset gives a multiplier of 0.
            return Math.Abs(directionToEnemyCenter.X) > Math.Abs(directionToEnemyCenter.Y)
                ? IntVector2D.Right * Math.Sign(directionToEnemyCenter.X)
                : IntVector2D.Up * Math.Sign(directionToEnemyCenter.Y);
        }

        private IPositionComponent GetEnemyCore(int teamID)
        {
            var enemyCore = mEntitySystem.GetAgentsWithComponent<CoreComponent>()
                .FirstOrDefaultAotCompatible(c => IsEnemyCore(teamID, c));

            // With no core of another team, the first core that is not an enemy is used instead.
            if (enemyCore == null)
            {
                enemyCore = mEntitySystem.GetAgentsWithComponent<CoreComponent>()
                    .FirstOrDefaultAotCompatible(c => !IsEnemyCore(teamID, c));
            }

            return mEntitySystem.GetComponent<IPositionComponent>(enemyCore);
        }

        private bool IsEnemyCore(int attackerTeam, Agent core)
        {
            var teamComponent = mEntitySystem.GetComponent<TeamComponent>(core);
            // A core with no TeamComponent counts as not an enemy.
            return !(teamComponent == null || teamComponent.TeamID == attackerTeam);
        }
    }
}
