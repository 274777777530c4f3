/*
 * Pairs the workspace an activity ran with and the feedback it produced, both fixed at
 * construction.
 */
using Dalvevio.Core.Compatibility;
using Dalvevio.GameLogic.Framework;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
	public class ActivityResult
	{
		public ActivityFeedback<ActivityParameters> Feedback { get; private set; }
		public IComposite Workspace { get; private set; }

        public ActivityResult(IComposite workspace, ActivityFeedback<ActivityParameters> activityFeedback)
		{
			Workspace = workspace;
            Feedback = activityFeedback;
		}
	}
}
