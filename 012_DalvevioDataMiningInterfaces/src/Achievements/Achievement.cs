using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using Dalvevio.Core.Compatibility.Annotations;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.DataMining.Interfaces.Achievements
{
    /// <summary>
    /// An achievement to be granted.
    /// </summary>
    [DataOnlyObject]
    [PublicAPI]
    public sealed class Achievement
    {
        /// <summary>
        /// The type of the achievement this object represents
        /// </summary>
        public long AchievementType { get; set; }

        /// <summary>
        /// Alias of the AchievementType
        /// </summary>
        public string Alias { get; set; }

        /// <summary>
        /// The counter for the achievement
        /// </summary>
        public long ActualValue { get; set; }

        /// <summary>
        /// The target count of the achievement
        /// </summary>
        public long TargetValue { get; set; }

        /// <summary>
        /// Denotes whether this is a finalized achievement or a progression towards said achievement
        /// </summary>
        public bool IsComplete { get; set; }

        /// <summary>
        /// Last modification time.
        /// </summary>
        public DateTime ModificationTime { get; set; }

        /// <summary>
        /// The order in which the achievement should be displayed (in the achievement window)
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// The category of the achievements, used to organise them
        /// </summary>
        public string Category { get; set; }

        /// <summary>
        /// For dependent achievements, the collection of prerequisite achievements that must be completed before starting
        /// this one.
        /// Note that for non-dependent achievements this collection is empty.
        /// </summary>
        public ReadOnlyCollection<long> ReferencedAchievements { get; internal set; }

        /// <summary>
        /// Custom modifiers for the achievement, that will be passed as they are to the client
        /// </summary>
        [SuppressMessage(
            "Microsoft.Naming",
            "CA1726:UsePreferredTerms",
            MessageId = "Flags",
            Justification = "Flag is domain model term")]
        public ReadOnlyCollection<string> Flags { get; set; }

        /// <summary>
        /// Parameterless constructor for serializers and object initialisers; every property keeps
        /// its default, so ReferencedAchievements and Flags stay null until assigned.
        /// </summary>
        public Achievement() {}

        /// <summary>
        /// Sets only the identity and the progress counters. ModificationTime stays at
        /// DateTime.MinValue, which makes this instance lose every newer-than comparison in
        /// AchievementCache, and ReferencedAchievements and Flags stay null.
        /// </summary>
        public Achievement(long achievementType, string alias, long actualValue, long targetValue)
        {
            AchievementType = achievementType;
            Alias = alias;
            ActualValue = actualValue;
            TargetValue = targetValue;
        }
    }
}
