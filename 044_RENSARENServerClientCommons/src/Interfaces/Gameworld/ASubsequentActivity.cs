/*
 * Base for a chained activity step: it stores the step's activity id, and subclasses build the
 * step's parameters from the incoming ones.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    public abstract class ASubsequentActivity
    {
        protected ASubsequentActivity(ulong activityID)
        {
            ActivityID = activityID;
        }
        public ulong ActivityID { get; private set; }

        public abstract ActivityParameters TransformActivityParameters(ActivityParameters activityParameters);
    }
}
