namespace Dalvevio.DataMining.Interfaces.Scores
{
    using System.Globalization;

    using Dalvevio.Core.Compatibility.Annotations;
    using Dalvevio.Core.Compatibility.Annotations.ReSharper;

    /// <summary>
    /// Represents a user score on the scoring ladder.
    /// </summary>
    [DataOnlyObject]
    [PublicAPI]
    public sealed class Score
    {
        /// <summary>
        /// Empty constructor for serialization.
        /// </summary>
        public Score()
        {
        }

        /// <summary>
        /// Initialize a new instance of the <see cref="Score"/> class.
        /// </summary>
        /// <param name="scoreType">The type of the score</param>
        /// <param name="entityId">The identifier of the entity.</param>
        /// <param name="value">The value of the score.</param>
        /// <param name="rank">The rank of the score.</param>
        /// <param name="alias">Alias of the score.</param>
        public Score(long scoreType, string entityId, float value, int rank, string alias)
        {
            ScoreType = scoreType;
            EntityId = entityId;
            Value = value;
            Rank = rank;
            Alias = alias;
        }

        /// <summary>
        /// The id of the score type.
        /// </summary>
        public long ScoreType { get; set; }

        /// <summary>
        /// The score owner entity identifier.
        /// </summary>
        public string EntityId { get; set; }

        /// <summary>
        /// The alias of the <see cref="ScoreType"/>.
        /// </summary>
        public string Alias { get; set; }

        /// <summary>
        /// Value of the score.
        /// </summary>
        public float Value { get; set; }

        /// <summary>
        /// Rank in the score ladder.
        /// </summary>
        public int Rank { get; set; }

        /// <summary>
        /// Returns a <see cref="String"/> that represents the current object.
        /// </summary>
        /// <returns>
        /// A <see cref="String"/> that represents the current object.
        /// </returns>
        public override string ToString()
        {
            // Formats as "[alias(type)] #rank entity (value)", for example "[Gold(7)] #3 abc
            // (12.5)", using the invariant culture.
            return string.Format(
                CultureInfo.InvariantCulture,
                "[{0}({1})] #{2} {3} ({4})",
                Alias,
                ScoreType, 
                Rank, 
                EntityId, 
                Value);
        }
    }
}
