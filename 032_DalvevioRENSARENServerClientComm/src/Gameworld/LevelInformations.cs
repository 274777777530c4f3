/*
 * Plain data describing a level: whether it is the world map, its name, its autosave rule and the
 * spawn managers that can be found by id and tags.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    using System;
    using global::RENSAREN.Core.Compatibility.Math;

    public class LevelInformations
    {
        public bool IsWorldMap { get; set; }

        public string Name { get; set; }

        public bool DisallowAutosave { get; set; }

        public SpawnmanagerInfo[] IdentifiableSpawnManagers { get; set; }

        public class SpawnmanagerInfo
        {
            public string Id { get; set; }

            public int[] Tags { get; set; }

            public Vector2D CenterOfGravity { get; set; }

            public bool HasTag(int tag)
            {
                // Null Tags means no tag matches.
                return this.Tags != null && Array.IndexOf(this.Tags, tag) != -1;
            }
        }
    }
}
