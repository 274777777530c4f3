/*
 * Carries the static game data to verifications, such as the skill table that SkillTagVerification
 * looks up; it is fixed at construction.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing.Verification
{
    public class VerificationContext
    {
        public VerificationContext(IStaticData staticData)
        {
            StaticData = staticData;
        }

        public IStaticData StaticData { get; }
    }
}
