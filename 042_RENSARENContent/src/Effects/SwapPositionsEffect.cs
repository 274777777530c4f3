/*
 * Swaps the world positions of the Source and MainTarget game objects in a single step. It then
 * reports itself finished to the timeline and disables itself.
 */
namespace RENSAREN.Content.Effects
{
	using Dalvevio.Unity.Timelines.Interfaces;
	using RENSAREN.UnityCommons.Effects;
	using UnityEngine;

	public class SwapPositionsEffect : MonoBehaviour, IVisualEffect
	{
		public void Execute(ITimeline owningTimeline, object programmingEnvironment)
		{
			var parameters = programmingEnvironment.ToParameters();
			// Source's position is cached first, because the next line overwrites it.
			var pos = parameters.Source.GameObject.transform.position;
			parameters.Source.GameObject.transform.position = parameters.MainTarget.GameObject.transform.position;
			parameters.MainTarget.GameObject.transform.position = pos;

			owningTimeline.EffectFinished(triggeringEffect: this);
			this.enabled = false;
		}

		public void ResetAndDeactivate()
		{
		}
	}
}
