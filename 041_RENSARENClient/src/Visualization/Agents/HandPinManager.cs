/*
 * Decides whether a character's left hand should be held on its equipped weapon, and applies that
 * through FinalIK full body biped IK. Callers only assign aiming, health and stance values and the
 * equipped weapon, and these feed observables. A binding repository combines them in two steps:
 * first into a pin decision, then, together with the weapon, into a call that pins or unpins.
 * Pinning finds a left-hand effector transform inside the weapon and points the solver's left hand
 * and elbow bend goal at it, while unpinning sets those weights to zero. Dispose releases the
 * bindings.
 */
using System;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.Unity.NGUI.DataBinding;
using RootMotion.FinalIK;
using RENSAREN.UnityCommons.Animation;
using RENSAREN.UnityCommons.TechArt.FinalIKExtensions;
using UnityEngine;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;

namespace RENSAREN.Client.Visualization.Agents
{
    internal class HandPinManager : IHandPinManager, IDisposable
    {
        /// <summary>
        /// Default child names for the weapon's left-hand effector and the character's left elbow
        /// bend goal.
        /// </summary>
        private const string EFFECTOR_HANDL = "effector_handL";
        private const string BENDGOAL_ELLBOWL = "bendGoal_ellbowL";

        private readonly IUnityEntityController mCharacterController;
        private readonly BodyTypeComponent mBodyType;
        /// <summary>
        /// Holds both bindings set up in the constructor; disposing it releases them.
        /// </summary>
        private readonly BindingRepository mBindingRepository = new BindingRepository();
        private readonly ObservableBool mIsAiming = new ObservableBool();
        private readonly ObservableInt mHealthState = new ObservableInt();
        private readonly ObservableInt mStanceState = new ObservableInt();
        /// <summary>
        /// The output of the first binding and an input of the second, linking the pin decision to
        /// the IK update.
        /// </summary>
        private readonly ObservableVariable<bool> mShouldHandBePinned = new ObservableVariable<bool>();
        private readonly ObservableVariable<CharacterWeapon> mCurrentEquippedItem = new ObservableVariable<CharacterWeapon>();
        
        public HandPinManager(IUnityEntityController characterController, BodyTypeComponent bodyTypeComponent)
        {
            mCharacterController = characterController;
            mBodyType = bodyTypeComponent;
            // Any change to aiming, health or stance recomputes whether the hand should be
            // pinned (the weapon takes no part in that decision).
            mBindingRepository.MultiValue<bool, int, int>(mIsAiming, mHealthState, mStanceState, (aiming, health, stance) => UpdateIsHandPinned(aiming, health, stance, mCurrentEquippedItem.Value));
            // Any change to the pin decision or to the equipped weapon re-runs the graphical
            // update.
            mBindingRepository.MultiValue<bool, CharacterWeapon>(mShouldHandBePinned, mCurrentEquippedItem, UpdateGraphicalPinState);

            // Called only after both bindings have been registered.
            mBindingRepository.Initialize();
        }

        private void UpdateGraphicalPinState(bool isPinned, CharacterWeapon characterWeapon)
        {
            // Pins only when the decision is true, a weapon is equipped and that weapon asks for a
            // pinned left hand. Every other case, including unequipping, unpins.
            if(isPinned && characterWeapon != null && characterWeapon.ShouldLeftHandBePinned)
            {
                PinLeftHandToWeapon();
            }
            else
            {
                UnpinLeftHandFromWeapon();
            }
        }

        /// <summary>
        /// These write-only setters forward into the observables, so assigning them is all a caller
        /// does to trigger the bindings.
        /// </summary>
        public int HealthState
        {
            set
            {
                mHealthState.Value = value;
            }
        }

        public bool IsAiming
        {
            set
            {
                mIsAiming.Value = value;
            }
        }

        public int StanceState
        {
            set
            {
                mStanceState.Value = value;
            }
        }

        public void SetCurrentEquippedItem(CharacterWeapon item)
        {
            mCurrentEquippedItem.Value = item;
        }

        public void Dispose()
        {
            mBindingRepository.Dispose();
        }

        private void UpdateIsHandPinned(bool isAiming, int healthState, int stanceState, CharacterWeapon characterWeapon)
        {
            mShouldHandBePinned.Value = CanBePinned(isAiming, healthState, stanceState);
        }

        /// <summary>
        /// True when any one of these holds: the character is healthy, it is aiming, or the stance
        /// equals the one listed value. A health value from the list of four, no aiming and any
        /// other stance gives false.
        /// </summary>
        private static bool CanBePinned(bool isAiming, int healthState, int stanceState)
        {
            bool isHealthy = IsHealthy(healthState);

            if (isHealthy || isAiming || stanceState == 1441993)
            {
                 return true;
            }

            return false;
        }

        /// <summary>
        /// Healthy means the value is none of the four listed states, so any other number counts as
        /// healthy.
        /// </summary>
        private static bool IsHealthy(int healthState)
        {
            return healthState != 1441905 &&
                   healthState != 1441904 &&
                   healthState != 1441903 &&
                   healthState != 1441901;
        }

        private void PinLeftHandToWeapon()
        {
            var character = mCurrentEquippedItem.Value;
            if(character == null)
            {
                Debug.LogError(string.Format("{0} | {1}: No weapon is set as equipped weapon.", "HandPinManager", "PinLeftHandToWeapon"));
                return;
            }
            
            // Uses the body type's effector name when a body type exists. If no child with that
            // name is found on the weapon, the default name is tried.
            string effectorName = mBodyType != null ? mBodyType.EffectorHandL : EFFECTOR_HANDL;
            var effector = character.GameObject.transform.GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name == effectorName);
            if (effector == null)
            {
                effector = character.GameObject.transform.GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name == EFFECTOR_HANDL);
            }

            if (effector != null)
            {
                // Looked up here with GetComponent, while UnpinLeftHandFromWeapon reads it through
                // the controller's Components.
                var updateFinalIKComponents = mCharacterController.GameObject.GetComponent<UpdateFinalIKComponents>();

                if (updateFinalIKComponents == null)
                {
                    Logger.Default.Error(String.Format("{0}, {1}: Could not find {2} on {3}", "HandPinManager", "UnpinLeftHandFromWeapon", "UpdateFinalIKComponents", mCharacterController.GameObject), mCharacterController.GameObject);
                    return;
                }

                FullBodyBipedIK fullBodyBipedIk = updateFinalIKComponents.FullBodyBipedIK;

                if (fullBodyBipedIk != null)
                {
                    //Set weapon left hand effector to weapons left hand grip
                    updateFinalIKComponents.LeftHandEffectorTarget = effector;
                    // Full position and rotation weights make the solver hold the hand on the
                    // effector target.
                    fullBodyBipedIk.solver.leftHandEffector.positionWeight = 1f;
                    fullBodyBipedIk.solver.leftHandEffector.rotationWeight = 1f;
                    // Every pin adds a new tween component to the character. The arm mapping
                    // weight is not set directly here, whereas unpinning sets it to 0 at once.
                    mCharacterController.GameObject.AddComponent<TweenLeftArmMappingWeight>().Initialize(1f, 0.1f);

                    // chain[1] is the left arm chain of the FinalIK full body biped solver.
                    var leftElbowBendGoal = fullBodyBipedIk.solver.chain[1].bendConstraint.bendGoal;

                    // If no bend goal is assigned, the character hierarchy is searched for the
                    // default one. A goal found this way stays assigned for later pins.
                    if (leftElbowBendGoal == null)
                    {
                        var newBendGoal = mCharacterController.GameObject.transform.GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name == BENDGOAL_ELLBOWL);
                        if (newBendGoal != null)
                        {
                            fullBodyBipedIk.solver.chain[1].bendConstraint.bendGoal = newBendGoal;
                            leftElbowBendGoal = newBendGoal;
                        }
                    }

                    // Uses the current bend goal, including one found just above.
                    fullBodyBipedIk.solver.chain[1].bendConstraint.weight = leftElbowBendGoal != null ? 1f : 0f;
                }
                else
                {
                    Logger.Default.Error(String.Format("{0} | {1}: Could not find 'FullBodyBipedIK' on {2}", "HandPinManager", "PinLeftHandToWeapon", this.mCharacterController.GameObject), this.mCharacterController.GameObject);
                }
            }
        }

        private void UnpinLeftHandFromWeapon()
        {
            var unpack = mCharacterController.Components;
            var updateFinalIKComponents = unpack.UpdateFinalIkComponent;
            if (updateFinalIKComponents == null)
            {
                Logger.Default.Error(String.Format("{0}, {1}: Could not find {2} on {3}", "HandPinManager", "UnpinLeftHandFromWeapon", "UpdateFinalIKComponents", mCharacterController.GameObject), mCharacterController.GameObject);
                return;
            }

            FullBodyBipedIK fullBodyBipedIk = updateFinalIKComponents.FullBodyBipedIK;
            if (fullBodyBipedIk != null)
            {
                updateFinalIKComponents.LeftHandEffectorTarget = null;
                // With every weight at zero and no target, the solver stops pulling the left arm,
                // elbow or arm mapping.
                fullBodyBipedIk.solver.leftHandEffector.positionWeight = 0.0f;
                fullBodyBipedIk.solver.leftHandEffector.rotationWeight = 0.0f;
                fullBodyBipedIk.solver.leftArmMapping.weight = 0f;
                fullBodyBipedIk.solver.chain[1].bendConstraint.weight = 0f;
            }
            else
            {
                Logger.Default.Error(String.Format("{0} | {1}: Could not find 'FullBodyBipedIK' on {2}", "HandPinManager", "UnpinLeftHandFromWeapon", this.mCharacterController.GameObject), this.mCharacterController.GameObject);
            }
        }
    }
}
