/*
 * Highlights every target an area-of-effect skill can hit by fading in a colored shader effect on
 * their materials. Visualize first fades out and forgets the previous highlights. It then collects
 * the BaseMaterialEffect components under each available target's game object and fades them in.
 * Clear fades them out again.
 */
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using Shader = UnityEngine.Shader;
using Color = UnityEngine.Color;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.UnityCommons.Effects;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.UnityCommons;
using RENSAREN.UnityCommons.Interfaces.Visualization;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Core.Compability.Logging;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Picker
{
	public class AreaOfEffectAgentVisualization : IAoESkillSelectionVisualizationPart
	{
		private readonly Color mColor;
		private readonly Shader mShader;
		private readonly float mDuration;

		private List<BaseMaterialEffect> mRenderComponents = new List<BaseMaterialEffect>();

		public AreaOfEffectAgentVisualization(Color color, string shader, float duration)
		{
			mColor = color;
			// Shader.Find returns null for an unknown name. The error is only logged and
			// construction still completes.
			mShader = Shader.Find(shader);
			mDuration = duration;

			if (mShader == null)
				Logger.Error("Could not find shader : {0}", shader);
		}

		public void Dispose()
		{
		}

		public void Visualize(AoESkillSelectionVisualizationParameters visualizationParameters)
		{
			Clear();

			mRenderComponents = visualizationParameters.SkillEvaluationResult.AvailableTargets
				.SelectMany(t => t.GameObject.GetComponentsInChildren<BaseMaterialEffect>())
				.ToList();
			mRenderComponents.Apply(ActivateAgentHighlight);
		}

		public void Clear()
		{
			mRenderComponents.Apply(DeactivateAgentHighlight);
			// Emptying the list makes a second Clear a no-op.
			mRenderComponents.Clear();
		}

		private void ActivateAgentHighlight(BaseMaterialEffect effect)
		{
			// Each highlight is prepared with the configured shader, duration and color before
			// fading in.
			effect.EffectPrepare(mShader, mDuration, mColor, false, new AnimationCurve());
			effect.FadeIn();
		}

		private void DeactivateAgentHighlight(BaseMaterialEffect effect)
		{
			effect.FadeOut();
		}
	}
}
