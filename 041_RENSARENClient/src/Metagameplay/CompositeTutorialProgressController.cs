/*
 * Forwards each tutorial save point update to the controllers given at construction, passing the
 * same value to each of them through Apply.
 */
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.Client.Metagameplay
{
	public class CompositeTutorialProgressController : ITutorialProgressController
	{
	    private readonly ITutorialProgressController[] mControllers;

	    public CompositeTutorialProgressController(params ITutorialProgressController[] controllers)
	    {
	        mControllers = controllers;
	    }

	    public void UpdateCurrentTutorialSavePoint(long savePoint)
	    {
            mControllers.Apply(c => c.UpdateCurrentTutorialSavePoint(savePoint));
	    }
	}
}
