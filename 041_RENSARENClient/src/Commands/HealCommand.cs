namespace RENSAREN.Client.Commands
{
    /// <summary>
    /// Heal reuses ActivityCheat and only supplies the activity id it triggers.
    /// </summary>
    public class HealCommand : ActivityCheat
    {
        protected override int Actvity => 1377267;

        public override string GetUsage()
        {
            return "Usage: Heal";
        }
    }
}
