/*
 * Extends the visual-effect floating texts contract with a ShowFloatingText method and an event
 * that carries FloatingTextParameters.
 */
using RENSAREN.UnityCommons.Visualization.FloatingTexts;
using System;

namespace RENSAREN.Client.Visualization.FloatingTexts
{
	public interface IFloatingTextManager : IVisualEffectFloatingTexts
	{
		void ShowFloatingText( FloatingTextParameters floatingText );
		event Action<FloatingTextParameters> NewFloatingTextReceived;
	}
}
