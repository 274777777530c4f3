/*
 * Creates runtime skill data for an activity id. Each result combines the extracted skill data,
 * the activity's presentation entry, the shared dry-runner and a serial number taken from this
 * factory. Its own DataExtractors is built from the same static data.
 */
#region

using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;

#endregion

namespace RENSAREN.ServerClientCommons.VisualGameworld
{
    /// <summary>
    /// Factory to create RuntimeSkillData.
    /// </summary>
    public class RuntimeSkillDataFactory : IRuntimeSkillDataFactory
    {
        private readonly IStaticData mStaticData;
        private readonly DataExtractors mDataExtractors;
        /// <summary>
        /// Counter for serial ids; it starts at 0 and is only incremented.
        /// </summary>
        private int mNextSerialID;

        public RuntimeSkillDataFactory(IStaticData staticData, IActivityDryrunner dryRunner)
        {
            mStaticData = staticData;
            ActivityDryrunner = dryRunner;
            mDataExtractors = new DataExtractors(staticData);
            mNextSerialID = 0;
        }

        private IActivityDryrunner ActivityDryrunner { get; set; }
        public RuntimeSkillData CreateRuntimeSkillData(ulong activityId)
        {
            var skillData = mDataExtractors.SkillDataExtractor.Extract(activityId);
            // The presentation entry is looked up by the activity id cast to int.
            var activityPresentation = mStaticData.PresentationData.Activities((int)activityId);
            // The prefix increment happens before the call, so the first object gets serial 1, the
            // next 2, and so on.
            return new RuntimeSkillData(skillData, activityPresentation, ActivityDryrunner, ++mNextSerialID);

        }
    }
}
