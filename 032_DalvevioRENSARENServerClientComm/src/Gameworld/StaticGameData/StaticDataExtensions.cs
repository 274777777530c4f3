/*
 * Adds a lookup on IStaticData that resolves a skill's configuration, by index, to its trigger
 * activity context, falling back to a shared null context.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData
{
    public static class StaticDataExtensions
    {
        public static ITriggerActivityContext GetSkillConfigurationActivityContext( this IStaticData staticData, int skillId, int skillConfiguration )
        {
            // Starting from the null context means an unknown skill or a bad index yields that
            // instance instead of null.
            ITriggerActivityContext activityContext = NullTriggerActivityContext.Instance;

            SkillDefinition skillDefinition;
            if ( staticData.GameData.Skills.TryGet( skillId, out skillDefinition ) )
            {
                // Valid indices run from 0 to Count - 1: with three configurations, 0 to 2
                // succeed, while -1 or 3 log an error and return the null context.
                if ( skillConfiguration >= 0 && skillConfiguration < skillDefinition.Configurations.Count )
                {
                    activityContext = skillDefinition.Configurations[ skillConfiguration ].ActivityContext;
                }
                else
                {
                    global::RENSAREN.Core.Compatibility.Logging.Logger.Default.Error( $"{nameof( GetSkillConfigurationActivityContext )}(skill: {GameLogicIDs.GetShortPropertyName( skillId )}, skillConfiguration: {skillConfiguration}): Incorrect skillconfiguration {skillConfiguration} for {skillDefinition}" );
                }
            }

            return activityContext;
        }
    }
}
