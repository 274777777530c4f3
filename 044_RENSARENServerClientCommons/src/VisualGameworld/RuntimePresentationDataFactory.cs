/*
 * Builds its own RuntimeSkillDataFactory from the given static data and dry-runner and forwards
 * runtime skill-data creation to it.
 */
#region

using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;

#endregion

namespace RENSAREN.ServerClientCommons.VisualGameworld
{
    /// <summary>
    /// Factory for runtime presentation data.
    /// </summary>
    public class RuntimePresentationDataFactory : IRuntimePresentationDataFactory
    {
        private readonly IRuntimeSkillDataFactory mRuntimeSkillDataFactory;
        private readonly IPresentationData mPresentationData;

        public RuntimePresentationDataFactory(IStaticData staticData, IActivityDryrunner dryRunner)
        {
            mRuntimeSkillDataFactory = new RuntimeSkillDataFactory(staticData, dryRunner);
            mPresentationData = staticData.PresentationData;
        }

        /// <summary>
        /// Every call goes through the single inner factory, so serial ids keep rising across all
        /// calls made on this instance.
        /// </summary>
        public RuntimeSkillData CreateRuntimeSkillData(ulong activityId)
        {
            return mRuntimeSkillDataFactory.CreateRuntimeSkillData(activityId);
        }
    }
}
