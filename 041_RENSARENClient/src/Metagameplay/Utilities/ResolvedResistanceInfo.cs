
/*
 * Holds three resistance values, physical, technical and magical, as settable integers with no
 * checks on their range.
 */
namespace RENSAREN.Client.Metagameplay.Utilities
{
    public class ResolvedResistanceInfo : IResolvedResistanceInfo
    {
        #region Properties

        public int Physical { get; set; }

        public int Technical { get; set; }

        public int Magical { get; set; }

        #endregion
    }
}
