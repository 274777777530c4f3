using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations.TimelineContext;
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Audio;
using RENSAREN.UnityCommons.Effects;
using RENSAREN.UnityCommons.Utilities;
using RENSAREN.UnityCommons.Visualization.JANCamera;

namespace RENSAREN.Client.Visualization.Campaign
{
	/// <summary>
	/// Campaign twin of the online TimelineController: keeps one container per id from the timeline
	/// factory and hands each timeline its effects' parameters, with the target cells placed on the
	/// scene's grid and the scene's floating texts.
	/// </summary>
	public class TimelineController : ITimelineController
	{
		private readonly ITimelineFactory mTimelineFactory;
		private readonly IScene mScene;
		private readonly IBattleAudioManager mAudioManager;
		private readonly Dictionary<Guid, ITimelineContainer> mTimelineContainers = new Dictionary<Guid, ITimelineContainer>(new AotCompatibleComparer<Guid>());

		public TimelineController(ITimelineFactory timelineFactory, IScene scene, IBattleAudioManager audioManager)
		{
			mTimelineFactory = timelineFactory;
			mScene = scene;
			mAudioManager = audioManager;
		}

		public ITimeline CreateTimeline(Guid id, IVisualEntity source, IVisualEntity target, IntVector2D targetPosition, IntVector2D originalTargetPosition,
			string timelinePrefab, IGameCamera activeCamera, Action callback, ITimelineCalculationContext context)
		{
			// Creating under an unknown id makes its container on the fly.
			ITimelineContainer container;
			if (!mTimelineContainers.TryGetValue(id, out container))
			{
				container = mTimelineFactory.CreateContainer();
				mTimelineContainers.Add(id, container);
			}

			// A timeline without a source or target (a tile effect, an object transition) gets null
			// controllers.
			var parameters = new VisualEffectParametersBuilder()
				.WithSource(source != null ? source.CharacterController : null)
				.WithTarget(target != null ? target.CharacterController : null)
				.WithTargetPosition(targetPosition, mScene.MapCellToWorldCoordinates(targetPosition).ToVector3())
				.WithOriginalTargetPosition(originalTargetPosition, mScene.MapCellToWorldCoordinates(originalTargetPosition).ToVector3())
				.WithActiveCamera(activeCamera)
				.WithContext(context)
				.WithFinishCallback(callback)
				.WithFloatingTextManager(mScene.FloatingTextManager)
				.WithAudioManager(mAudioManager)
				.Build();

			// The container learns of the timeline's end, so DestroyTimelineContainer can wait for it;
			// the factory's promise is read at once with Value.
			var timeline = mTimelineFactory.Create(timelinePrefab, parameters, finished => container.OnTimelineFinish()).Value;
			container.Add(timeline);
			return timeline;
		}

		public void DestroyTimelineContainer(Guid id)
		{
			ITimelineContainer container;
			if (!mTimelineContainers.TryGetValue(id, out container)) return;
			container.DestroyAll();
			// Drops every container that is ready, not only the one for this id.
			foreach (var key in mTimelineContainers.Where(c => c.Value.ReadyForRemoval).Select(c => c.Key).ToList()) mTimelineContainers.Remove(key);
		}
	}
}
