/*
 * Serves global data from two composites. VersioningInfo comes straight from the global composite
 * on every access. Activities is built once on first access: it takes the ActivityData component
 * and adds, in place, each SkillDefinition's activity from the game data that it lacks.
 */
using System.Linq;
using Dalvevio.Core.Compatibility;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData
{
    internal class StaticGlobalData : IGlobalData
    {
        #region StaticGlobalData

        private readonly IComposite mGameDataComposite;

        private readonly IComposite mGlobalDataComposite;
        /// <summary>
        /// Null until Activities is first read; after that, the same merged instance is returned.
        /// </summary>
        private ActivityData mActivityData;

        public StaticGlobalData(IComposite globalDataComposite, IComposite gameDataComposite)
        {
            mGlobalDataComposite = globalDataComposite;
            mGameDataComposite = gameDataComposite;
        }

        #endregion

        #region Implementation of IGlobalData
        /// <summary>
        /// Not cached: each read queries the global composite again.
        /// </summary>
        public VersioningInfo VersioningInfo
        {
            get { return mGlobalDataComposite.SingleComponent<VersioningInfo>(); }
        }

        public ActivityData Activities
        {
            get { if (mActivityData == null)
                      InitializeActivityData();
                return mActivityData ; }
        }

        /// <summary>
        /// Changes the ActivityData component held by the global composite rather than a copy of
        /// it. If several skills share an activity, it is added once.
        /// </summary>
        private void InitializeActivityData()
        {
            mActivityData = mGlobalDataComposite.SingleComponent<ActivityData>();
            // ToArray takes a snapshot of the skill definitions before the loop starts adding to
            // the activity list.
            foreach (var activityData in mGameDataComposite.GetComponents<SkillDefinition>().ToArray())
            {
                // The membership test is the IEnumerable<Activity> Contains extension, which
                // compares activities with their default equality.
                if (!mActivityData.Contains(activityData.Activity))
                    mActivityData.Add(activityData.Activity);
            }
        }

        #endregion
    }
}
