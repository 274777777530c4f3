/*
 * Drives a character's animator. It reads layer weights and float parameters, and sets bools,
 * speed, IK position weight and enablement. It applies IAnimatorChange objects one at a time or as
 * a batch. GetParametersAsChanges returns parameters as a list of IAnimatorChange, the same type
 * that ApplyChanges accepts, so the result can be passed back in.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters;

namespace RENSAREN.UnityCommons.Animation {
    public interface ICharacterAnimatorController : IAnimatorChangeExecutor {
        float GetLayerWeight(AnimatorLayer layer);
        float GetValue(AnimatorParameterFloat parameter);
        void SetBool(string variable, bool value);
        void Enable(bool enable);
        void SetIKPositionWeight(int layerIndex);
        void SetSpeed(float speed);
        void ApplyChanges(IEnumerable<IAnimatorChange> changes);
        void ApplyChange(IAnimatorChange change);
        /// <summary>
        /// Links a layer to a list of derived layers; RemoveDerivedLayer takes only the layer.
        /// </summary>
        void AddDerivedLayer(AnimatorLayer layer, List<AnimatorLayer> derivedLayers);
        void RemoveDerivedLayer(AnimatorLayer animatorLayer);
        /// <summary>
        /// PushSpeed pairs with PopSpeed, which takes no argument, so a pop is matched to a push by
        /// order rather than by value.
        /// </summary>
        void PushSpeed(float speed);
        void PopSpeed();
        List<IAnimatorChange> GetParametersAsChanges();
    }
}
