/*
 * Reinforcement trigger whose condition ignores the allied value and reports only the Armed flag.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public class CallReinforcementsWhenUnderFireComponent : ACallReinforcementsComponent
    {
        public override object Instantiate()
        {
            return new CallReinforcementsWhenUnderFireComponent();
        }

        public override bool CheckCondition(float allies)
        {
            // Returns Armed as it stands, so arming has to be done outside this method.
            return Armed;
        }

        public override void ResetPause()
        {
            Pause = 2; // reinforcements arrive not in next but the one after
        }
    }
}
