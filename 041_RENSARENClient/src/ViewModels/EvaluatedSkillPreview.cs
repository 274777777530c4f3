namespace RENSAREN.Client.ViewModels
{
    using System;

    /// <summary>
    /// Stores information about the result of a skill preview.
    /// </summary>
    public class EvaluatedSkillPreview: IEquatable<EvaluatedSkillPreview>
    {       
        /// <summary>
        /// Id of the cover.
        /// </summary>
        public int CoverId { get; }

        /// <summary>
        /// success status of the attack.
        /// </summary>
        public float? ChanceForSuccess { get; }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="coverId">Id of the cover.</param>
        /// <param name="chanceForSuccess">Nullable float representing the chance this skill's attack will succeed.</param>
        public EvaluatedSkillPreview(
            int coverId,
            float? chanceForSuccess)
        {    
            CoverId = coverId;
            ChanceForSuccess = chanceForSuccess;
        }

        /// <summary>
        /// Equality comparison method. Compares the CoverId and the ChanceForSuccess.
        /// </summary>
        /// <param name="other">Object instance to compare this instance with.</param>
        /// <returns>True if equal.</returns>
        public bool Equals(EvaluatedSkillPreview other)
        {
            // Nullable floats compare equal when both are null, or when both hold the same value.
            return other != null && ChanceForSuccess == other.ChanceForSuccess && CoverId == other.CoverId;
        }

        /// <summary>
        /// overrides default equality check. Checks the coverId and chance for success. 
        /// </summary>
        /// <param name="obj">Object instance to compare.</param>
        /// <returns>True if equal.</returns>
        public override bool Equals(object obj)
        {
            if (obj is EvaluatedSkillPreview other)
                return Equals(other);

            // Falls back to reference equality for any other type, which is false for non-preview
            // objects.
            return base.Equals(obj);
        }

        /// <summary>
        ///  Overrides default hashcode generation by combining the Id and the chance for sucess and hashing them.
        /// </summary>
        /// <returns>The combined hash code.</returns>
        public override int GetHashCode()
        {
            // Multiplication binds tighter than XOR; for example cover 2 gives 794 XORed with the
            // chance hash.
            return CoverId * 397 ^ ChanceForSuccess.GetHashCode();
        }

        /// <summary>
        /// Overrides default ToString method by outputting the instance as a tupel of coverId and success chance.
        /// </summary>
        /// <returns>The string representation.</returns>
        public override string ToString()
        {
            return $"{nameof(EvaluatedSkillPreview)}(coverId: {CoverId}, cfs: {ChanceForSuccess})";
        }
    }
}
