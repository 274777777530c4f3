using UnityEngine;

namespace RENSAREN.UnityCommons.Effects
{
    using Dalvevio.Core.Compatibility.Annotations.ReSharper;

	/// <summary>
	/// Effect for handling the enabled properties of components.
	/// </summary>
	public class SetEnabledPropertyEffect : AVisualEffect
	{
        #region Public Fields

        /// <summary>
        /// Game object that will have its internal state set to the targeted state
        /// </summary>
        [UsedImplicitly]
		public GameObject GameObject;

        /// <summary>
        /// The enabled state that the game object will be set to.
        /// </summary>
        [UsedImplicitly]
		public bool TargetState;

        #endregion

        #region Methods

        /// <summary>
        /// Method overriden by the child class for custom execution of the timeline data set.
        /// </summary>
        protected override void Execute()
		{
			// The effect finishes in the same call, with no duration.
			GameObject.SetActive(TargetState);

			OwningTimeline.EffectFinished(this);
		}

        #endregion
    }
}
