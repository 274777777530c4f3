/*
 * Builds the next chained activity's parameters by keeping everything from the input, including
 * its chain workspace, and replacing only the activity id with this step's id.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.ServerClientCommons.Gameworld
{
   public class SubsequentActivity : ASubsequentActivity
   {
       public SubsequentActivity(ulong activityId) : base(activityId)
       {
       }

       public override ActivityParameters TransformActivityParameters(ActivityParameters input)
       {
           return new ActivityParametersBuilder(input)
               .WithActivityChainWorkspace(input.ActivityChainWorkspace)
               .WithActivityId(ActivityID)
               .Build();
       }
   }
}
