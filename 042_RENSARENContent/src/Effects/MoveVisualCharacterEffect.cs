/*
 * Snaps target onto the source's current position, then parents the source under target so it
 * follows wherever target moves next.
 */
using RENSAREN.UnityCommons.Effects;
using UnityEngine;

namespace RENSAREN.Content.Effects
{
    public class MoveVisualCharacterEffect : BaseEffect {

		public Transform target;
		Vector3 startPosition;

		protected override void EffectExecute () {
			startPosition = Source.transform.position;
			target.position = startPosition;
			Source.transform.parent = target;
		}
	}
}
