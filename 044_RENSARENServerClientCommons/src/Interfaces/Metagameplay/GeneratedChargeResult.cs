namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    /// <summary>
    /// How many charges have been generated since the start of a generation period.
    /// </summary>
    public class GeneratedChargeResult
    {
        public GeneratedChargeResult(int numberOfCharges)
        {
            NumberOfCharges = numberOfCharges;
        }

        public int NumberOfCharges { get; private set; }
    }
}
