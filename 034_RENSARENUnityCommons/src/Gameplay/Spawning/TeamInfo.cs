/*
 * Fixed table of eight teams, each with a numeric id, a caption and an editor color. Helpers list
 * captions and ids, look up a caption or color by index and filter teams by a maximum id. Lookups
 * index the array directly, which works because each id equals its position.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Spawning
{
    public static class TeamInfo
    {
        private static readonly TeamDefinition[] sAllTeamDefinitions = new[]
        {
            new TeamDefinition(0, "Team Zero", Color.cyan),
            new TeamDefinition(1, "Team One", Color.red),
            new TeamDefinition(2, "Team Two", Color.green),
            new TeamDefinition(3, "Team Three", Color.yellow),
            new TeamDefinition(4, "Team Four", Color.gray),
            new TeamDefinition(5, "Team Five", Color.white),
            new TeamDefinition(6, "Team Six", Color.blue),
            new TeamDefinition(7, "Team Seven", Color.magenta)
        };

        public static string[] AllCaptions
        {
            get
            {
                // Builds a new array on each access.
                return sAllTeamDefinitions.Select(t => t.Caption).ToArray();
            }
        }

        public static int[] TeamIDs
        {
            get
            {
                return sAllTeamDefinitions.Select(t => t.Id).ToArray();
            }
        }

        public static int MaxTeams
        {
            get
            {
                return sAllTeamDefinitions.Length;
            }
        }

        /// <summary>
        /// Returns the caption, not an id. The index must be 0 to 7, or the array access throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static string ResolveTeamId(int index)
        {
            return sAllTeamDefinitions[index].Caption;
        }

        public static Color ResolveColor(int index)
        {
            return sAllTeamDefinitions[index].Color;
        }

        public static IEnumerable<TeamDefinition> GetAllTeams()
        {
            return sAllTeamDefinitions;
        }

        public static IEnumerable<TeamDefinition> GetAvailableTeams(int maxTeam)
        {
            // The bound is inclusive: maxTeam 2 yields teams 0, 1 and 2; a negative value yields
            // none, and 7 or more yields all eight.
            return sAllTeamDefinitions.Where(t => t.Id <= maxTeam);
        }

        public static string[] GetAvailableCaptions(int maxTeam)
        {
            return GetAvailableTeams(maxTeam).Select(t => t.Caption).ToArray();
        }

        public class TeamDefinition
        {
            public int Id { get; private set; }

            public string Caption { get; private set; }

            public Color Color { get; private set; }

            public TeamDefinition(int id, string caption, Color color)
            {
                this.Id = id;
                this.Caption = caption;
                this.Color = color;
            }
        }
    }
}
