using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compatibility.Coverage;

namespace RENSAREN.Client.Commands
{
    /// <summary>
    ///     Activates the SlayMyFoes-Skill for the current active entity.
    /// </summary>
    [UsedImplicitly]
    [IgnoreForCoverage]
    public class SlayMyFoesCommand : ActivityCheat
    {
        /// <summary>
        /// Activity id sent to ActivateActiveSkill by the base class.
        /// </summary>
        protected override int Actvity => 90038;

        public override string GetUsage()
        {
            return "Usage: SlayMyFoes";
        }
    }
}
