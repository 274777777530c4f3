/*
 * Stops the particle systems found under a named anchor on the source, the main target or every
 * target. It reports the effect as finished within Execute itself, so no per-frame work follows.
 */
namespace RENSAREN.Content.Effects
{
	using Dalvevio.Core.Compatibility.AoT;
	using Dalvevio.Core.Compatibility.Functional;
	using Dalvevio.Unity.Timelines.Interfaces;
	using RENSAREN.Content.TechArt;
	using RENSAREN.UnityCommons.Effects;
	using RENSAREN.UnityCommons.Interfaces.Visualization;
	using UnityEngine;

	using Object = UnityEngine.Object;

	public class StopAnchoredParticleSystemEffect : MonoBehaviour, IVisualEffect
	{
		public enum AgentFilter
		{
			Source,
			MainTarget,
			AllTargets
		}

		/// <summary>
		/// Anchor name passed to CharacterAnchorPoints.FindAnchor on each chosen entity.
		/// </summary>
		public string TargetAnchor;
		public AgentFilter Agent;
		private ITimeline mOwningTimeline;

		#region IVisualEffect implementation

		public void Execute(ITimeline owningTimeline, object programmingEnvironment)
		{
			this.mOwningTimeline = owningTimeline;
			var agents = new System.Collections.Generic.List<ITimelineEntity>();
			var parameters = programmingEnvironment.ToParameters();

			switch (this.Agent)
			{
				case AgentFilter.Source:
					agents.Add(item: parameters.Source);
					break;
				case AgentFilter.MainTarget:
					agents.Add(item: parameters.MainTarget);
					break;
				case AgentFilter.AllTargets:
					agents.AddRange(collection: parameters.Targets);
					break;
			}

			agents.Apply(action: this.StopParticleSystem);
			// The finish is reported at once; the particles' own fade-out is not awaited.
			this.mOwningTimeline.EffectFinished(triggeringEffect: this);
		}

		private void StopParticleSystem(ITimelineEntity target)
		{
			// Searches the whole hierarchy, including inactive objects, but uses only the first
			// CharacterAnchorPoints found.
			var anchors = target.GameObject.GetComponentsInChildren<CharacterAnchorPoints>(includeInactive: true);
			var anchorPoints = anchors.FirstOrDefaultAotCompatible();
	
			var anchor = anchorPoints.FindAnchor(search: this.TargetAnchor);
			// Unity's GetComponentsInChildren also includes a system on the anchor object itself.
			var childSystems = anchor.GetComponentsInChildren<ParticleSystem>(includeInactive: true);

			if (childSystems != null)
			{
				childSystems.Apply(action: p =>
				{
					// Stopping with children covers nested systems; emission is also turned off on
					// each one.
					p.Stop(withChildren: true);
					p.enableEmission = false;
				});
			}
		}

		public void ResetAndDeactivate()
		{
		}

		#endregion
	}
}
