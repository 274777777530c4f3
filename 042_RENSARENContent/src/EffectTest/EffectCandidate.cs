/*
 * Gives the Animator on this object a starting pose from the Inspector's AnimationState choice,
 * once in Awake: Running sets MovementType to 1, HalfCover sets CoverType to 1, FullCover sets
 * CoverType to 2. Idle leaves both parameters at their controller defaults.
 */
using UnityEngine;

namespace RENSAREN.Content.EffectTest
{
    public class EffectCandidate : MonoBehaviour
    {        
        public AnimationState Animation;
    
        private Animator mAnimator;
    
        public void Awake()
        {
            mAnimator = gameObject.GetComponent<Animator>();
            switch(Animation)
            {
            case AnimationState.Idle:
                break;
            case AnimationState.Running:
                mAnimator.SetInteger("MovementType", 1);
                break;
            case AnimationState.HalfCover:
                mAnimator.SetInteger("CoverType", 1);
                break;
            case AnimationState.FullCover:
                mAnimator.SetInteger("CoverType", 2);
                break;
                
            }
        }
    
        public void Update()
        {
        
        }
    }
}
