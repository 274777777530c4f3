/*
 * Groups predefined Tag instances into static nested classes, one per category, where each tag's
 * Type string matches its class name. Each nested class forwards GetTagFromString and GetAllTags
 * to the outer helpers with its own Type. Those helpers use reflection over the class's public
 * fields, so a new public static Tag field is found by both lookups without further registration.
 * Because Tag equality ignores Type, same-named tags in different classes, such as INVALID or
 * Civilian, compare equal.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Core.Compatibility.Functional;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags
{
    public static class Tags
    {
        public static class AgentAction
        {
            /// <summary>
            /// Matches the field name, not Tag.Name, ignoring case; every field name here equals
            /// its tag's Name, so "sprint" returns Sprint.
            /// </summary>
            public static Tag GetTagFromString(string name)
            {
                return Tags.GetTagFromString(name, typeof(AgentAction));
            }

            /// <summary>
            /// Returns a new list on each call, so callers may change it without touching the
            /// static tags.
            /// </summary>
            public static List<Tag> GetAllTags()
            {
                return Tags.GetAllTags(typeof(AgentAction));
            }

            /// <summary>
            /// Field names must stay equal to their Name strings, since string lookup goes by field
            /// name while equality goes by Name.
            /// </summary>
            public static readonly Tag DummyAction = new Tag("DummyAction", "AgentAction");
            public static readonly Tag Flee = new Tag("Flee", "AgentAction");
            public static readonly Tag BoredomeReduction = new Tag("BoredomeReduction", "AgentAction");
            public static readonly Tag Look = new Tag("Look", "AgentAction");
            public static readonly Tag AlarmOwnTeam = new Tag("AlarmOwnTeam", "AgentAction");
            public static readonly Tag AlarmAuthorities = new Tag("AlarmAuthorities", "AgentAction");
            public static readonly Tag Move = new Tag("Move", "AgentAction");
            public static readonly Tag Sprint = new Tag("Sprint", "AgentAction");
            public static readonly Tag Shoot = new Tag("Shoot", "AgentAction");
            public static readonly Tag Overwatch = new Tag("Overwatch", "AgentAction");
            public static readonly Tag Disarm = new Tag("Disarm", "AgentAction");
            public static readonly Tag Melee = new Tag("Melee", "AgentAction");
            public static readonly Tag ClearPointOfInterest = new Tag("ClearPointOfInterest", "AgentAction");
            public static readonly Tag ClearLastKnownPosition = new Tag("ClearLastKnownPosition", "AgentAction");
            public static readonly Tag Burst = new Tag("Burst", "AgentAction");
            public static readonly Tag Reload = new Tag("Reload", "AgentAction");
            public static readonly Tag UnequipWeapon = new Tag("UnequipWeapon", "AgentAction");

            public static readonly Tag ExecutePatrolPointActivity = new Tag("ExecutePatrolPointActivity", "AgentAction");

            public static readonly Tag ExecuteGuardPointActivity = new Tag("ExecuteGuardPointActivity", "AgentAction");

            public static readonly Tag EndTurnActive = new Tag("EndTurnActive", "AgentAction");

            public static readonly Tag EndTurnPassive = new Tag("EndTurnPassive", "AgentAction");
        }

        /// <summary>
        /// Lookups are limited to this class, so AreaOfInterest.GetTagFromString("Guard") returns
        /// null even though GuardPoint has a Guard tag.
        /// </summary>
        public static class AreaOfInterest
        {
            public static Tag GetTagFromString(string name)
            {
                return Tags.GetTagFromString(name, typeof(AreaOfInterest));
            }

            public static List<Tag> GetAllTags()
            {
                return Tags.GetAllTags(typeof(AreaOfInterest));
            }
            /// <summary>
            /// INVALID is an ordinary field like the others, so GetAllTags includes it in the
            /// result.
            /// </summary>
            public static readonly Tag INVALID = new Tag("INVALID", "AreaOfInterest");
            public static readonly Tag Ignored = new Tag("Ignored", "AreaOfInterest");
            public static readonly Tag PlayerSpawn = new Tag("PlayerSpawn", "AreaOfInterest");
            public static readonly Tag OuterPerimeter = new Tag("OuterPerimeter", "AreaOfInterest");
            public static readonly Tag InnerPerimeter = new Tag("InnerPerimeter", "AreaOfInterest");
            public static readonly Tag SpecialLocation = new Tag("SpecialLocation", "AreaOfInterest");
            public static readonly Tag HQ = new Tag("HQ", "AreaOfInterest");
            public static readonly Tag DefaultAttackArea = new Tag("DefaultAttackArea", "AreaOfInterest");
            public static readonly Tag DefaultDefendArea = new Tag("DefaultDefendArea", "AreaOfInterest");
        }

        /// <summary>
        /// PatrolRoute.Civilian and GuardPoint.Civilian differ only in Type, so they are Equal,
        /// hash alike and collide as dictionary keys.
        /// </summary>
        public static class PatrolRoute
        {
            public static Tag GetTagFromString(string name)
            {
                return Tags.GetTagFromString(name, typeof(PatrolRoute));
            }

            public static List<Tag> GetAllTags()
            {
                return Tags.GetAllTags(typeof(PatrolRoute));
            }
            public static readonly Tag INVALID = new Tag("INVALID", "PatrolRoute");
            public static readonly Tag Civilian = new Tag("Civilian", "PatrolRoute");
            public static readonly Tag Guard = new Tag("Guard", "PatrolRoute");
        }

        public static class GuardPoint
        {
            public static Tag GetTagFromString(string name)
            {
                return Tags.GetTagFromString(name, typeof(GuardPoint));
            }

            public static List<Tag> GetAllTags()
            {
                return Tags.GetAllTags(typeof(GuardPoint));
            }
            public static readonly Tag INVALID = new Tag("INVALID", "GuardPoint");
            public static readonly Tag Ignored = new Tag("Ignored", "GuardPoint");
            public static readonly Tag Guard = new Tag("Guard", "GuardPoint");
            public static readonly Tag Defend = new Tag("Defend", "GuardPoint");
            public static readonly Tag Civilian = new Tag("Civilian", "GuardPoint");
            /// <summary>
            /// The underscore is part of both the field name and the Name, so lookup needs
            /// "Civilian_Pacified" with the underscore, in any letter case.
            /// </summary>
            public static readonly Tag Civilian_Pacified = new Tag("Civilian_Pacified", "GuardPoint");
            public static readonly Tag Commander = new Tag("Commander", "GuardPoint");
            public static readonly Tag DefendAttacker = new Tag("DefendAttacker", "GuardPoint");
        }

        public static class SquadTags
        {
            public static Tag GetTagFromString(string name)
            {
                return Tags.GetTagFromString(name, typeof(SquadTags));
            }

            public static List<Tag> GetAllTags()
            {
                return Tags.GetAllTags(typeof(SquadTags));
            }

            /// <summary>
            /// The Type string here is "SquadTags", so ToString yields e.g. SquadTagsTag [Scout].
            /// </summary>
            public static readonly Tag INVALID = new Tag("INVALID", "SquadTags");
            public static readonly Tag Basic = new Tag("Basic", "SquadTags");
            public static readonly Tag Special = new Tag("Special", "SquadTags");
            public static readonly Tag Respawn = new Tag("Respawn", "SquadTags");
            public static readonly Tag Scout = new Tag("Scout", "SquadTags");
            public static readonly Tag Commander = new Tag("Commander", "SquadTags");
            public static readonly Tag Defender = new Tag("Defender", "SquadTags");
            public static readonly Tag Attacker = new Tag("Attacker", "SquadTags");
            public static readonly Tag Reinforcements = new Tag("Reinforcements", "SquadTags");
            public static readonly Tag Inactive = new Tag("Inactive", "SquadTags");
            public static readonly Tag IgnoreWhenAlarmed = new Tag("IgnoreWhenAlarmed", "SquadTags");
        }

        /// <summary>
        /// Type.GetFields() returns public fields only, and this takes the first whose name equals
        /// name, ignoring case; a null name matches nothing. Returns null when no field matches or
        /// the field does not hold a Tag, and GetValue(null) reads the field as static.
        /// </summary>
        public static Tag GetTagFromString(string name, Type type)
        {
            var field = type.GetFields().FirstOrDefault(a => string.Equals(name, a.Name, StringComparison.OrdinalIgnoreCase));
            if (field == null)
            {
                return null;
            }
            return field.GetValue(null) as Tag;
        }

        /// <summary>
        /// Reads every public field of the class and keeps the values that are Tags; the list
        /// follows reflection's field order, which .NET does not guarantee, so callers should not
        /// depend on it.
        /// </summary>
        public static List<Tag> GetAllTags(Type type)
        {
            return type.GetFields().Select(a => a.GetValue(null) as Tag).NotNull().ToList();
        }
    }
}
