/*
 * Attaches a bag prop loaded from Resources to a named carry anchor on an animated character. It
 * hides the bag and zeroes an arm override layer while the character lies down, then restores both
 * once the character stands again. Start checks for the animator, the resource and the anchor in
 * that order, and on the first one missing it logs and removes itself. Update reads the animator's
 * Stance float and Dead bool every frame, and death destroys both the bag and this component.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters;
using UnityEngine;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    public class DrugCarrierBehaviour : MonoBehaviour
    {
        private const string DRUG_BAG_PATH = "Prefabs/Props/DrugBag_01";
        private const string CARRY_ANCHOR_NAME = "_anchor_carry_male";

        private Animator mAnimator;
        /// <summary>
        /// Acts as a latch so each transition runs once: a Stance between -0.01 and 0.9 keeps
        /// whichever state was last entered.
        /// </summary>
        private bool mWasCharacterFallen = false;
        private int mUnarmedOverrideLayerIndex;

        private GameObject mDrugBag;

        private void Start()
        {
            this.mAnimator = this.GetComponent<Animator>();
            if(mAnimator == null)
            {
                Debug.LogError($"{nameof(DrugCarrierBehaviour)}: No animator found on '{gameObject}'!");
                Destroy(this);
                return;
            }

            GameObject drugBagRes = Resources.Load<GameObject>(DRUG_BAG_PATH);
            if (drugBagRes == null)
            {
                Debug.LogError($"{nameof(DrugCarrierBehaviour)}: Could not load resource at path {DRUG_BAG_PATH}.");
                Destroy(this);
                return;
            }

            // Inactive children are searched too, and the first transform with the exact anchor
            // name wins.
            Transform drugBagAnchor =
                this.gameObject.GetComponentsInChildren<Transform>(true).FirstOrDefault(t => t.name == CARRY_ANCHOR_NAME);
            if (drugBagAnchor == null)
            {
                Debug.LogError($"{nameof(DrugCarrierBehaviour)}: Could not find anchor {CARRY_ANCHOR_NAME}.");
                Destroy(this);
                return;
            }

            mUnarmedOverrideLayerIndex = mAnimator.GetLayerIndex(AnimatorLayers.ArmOverrideLayer.Name);
            // The bag is parented without keeping its world position, so the prefab's local
            // offsets apply relative to the anchor.
            this.mDrugBag = Instantiate(drugBagRes, drugBagAnchor, false);

            this.mWasCharacterFallen = false;
        }

        private void Update()
        {
            // Example: Stance -0.5 sets weight 0 and hides the bag, a later 0.5 changes nothing,
            // and 1.0 sets weight 1 and shows the bag again.
            if (!mWasCharacterFallen && IsCharacterFallen())
            {
                mWasCharacterFallen = true;
                mAnimator.SetLayerWeight(mUnarmedOverrideLayerIndex, 0f);
                mDrugBag.SetActive(false);
            }
            else if(mWasCharacterFallen && IsCharacterStanding())
            {
                mWasCharacterFallen = false;
                mAnimator.SetLayerWeight(mUnarmedOverrideLayerIndex, 1f);
                mDrugBag.SetActive(true);
            }


            // This check runs every frame regardless of the fall state, so a set Dead bool removes
            // the bag even while it is hidden.
            if (IsCharacterDead())
                OnDestroy();
        }

        /// <summary>
        /// Unity also calls this when the component is destroyed, so the spawned bag never outlives
        /// its carrier.
        /// </summary>
        private void OnDestroy()
        {
            Destroy(this.mDrugBag);
            Destroy(this);
        }

        private bool IsCharacterFallen()
        {
            // The threshold sits just below zero, so a Stance of exactly 0 does not count as
            // fallen.
            return this.mAnimator.GetFloat(AnimatorParameters.Stance.Name) < -0.01f;
        }
        private bool IsCharacterStanding()
        {
            return this.mAnimator.GetFloat(AnimatorParameters.Stance.Name) > 0.9f;
        }

        private bool IsCharacterDead()
        {
            return this.mAnimator.GetBool(AnimatorParameters.Dead.Name);
        }
    }
}
