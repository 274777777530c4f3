/*
 * Turns static activity definitions into ISkillData for display. An activity is looked up by id in
 * the static globals and its presentation data is fetched. A SkillDataBuilder seeded from both is
 * then passed to the activity's precalculation, cost, calculation and effect parts before Build
 * returns the result.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.GameLogic;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.ServerClientCommons.VisualGameworld
{
    public class DefaultSkillDataExtractor : ISkillDataExtractor
    {
        private readonly IStaticData mStaticData;

        public DefaultSkillDataExtractor(IStaticData staticData)
        {            
            mStaticData = staticData;
        }
        
        public ISkillData Extract(ulong activityId)
        {
            EnyActivity activity = mStaticData.Globals.Activities[activityId];
            return Extract(activity);
        }

        public IEnumerable<ISkillData> ExtractAetherShells()
        {
            // Select is deferred, so every enumeration of the result looks up and rebuilds the
            // data of each aether shell anew.
            return mStaticData.Globals.Activities.AetherShells.Select(Extract);
        }

        private ISkillData Extract(EnyActivity activity)
        {
            ActivityPresentationData presentationData =
                mStaticData.PresentationData.Activities((int)activity.Id);

            var builder = new SkillDataBuilder(presentationData, activity.IsAetherShell);

            // Order matters: when two parts write the same builder field, such as AetherCosts or
            // AttackPattern, the later call's value is kept.
            activity.PreCalculation.ExtractData(builder);
            activity.Cost.ExtractData(builder);
            activity.Calculation.ExtractData(builder);
            activity.Effect.ExtractData(builder);

            return builder.Build();
        }
    }
}
