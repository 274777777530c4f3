/*
 * Spawns a copy of the Weapon prefab under a hand anchor found by name on the target, or under the
 * target's root when ParentToRootFallback is set. It can also copy one recoil setting onto the
 * target's Recoil component. Execute stores the target in mTarget before calling AnchorGameobject,
 * because that method reads it for the Recoil and CharacterController lookups. The result is true
 * only when a weapon copy was created, so a chain stops when there is no anchor or no Weapon.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters;
using RootMotion.FinalIK;
using UnityEngine;
using CharacterController = RENSAREN.UnityCommons.CharacterControls.CharacterController;

namespace RENSAREN.UnityCommons.TechArt.FinalIKExtensions
{
    public class EquipWeaponInHandTest : ASetFinalIkParameterBehaviour
    {
        public string WeaponAnchor = "_anchor_handR";
        public GameObject Weapon;
        public RecoilSettingIds RecoilSetting = 0;
        public bool ParentToRootFallback;

        private GameObject mTarget;

        public override bool Execute(GameObject target)
        {
            mTarget = target;
            // Matches by substring, so any transform whose name contains the anchor text
            // qualifies; the first in hierarchy order wins, the target itself included.
            var anchor = target.GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name.Contains(WeaponAnchor));
            if (anchor != null)
            {
                if (AnchorGameobject(anchor))
                {
                    return true;
                }
            }
            else
            {
                // default to root if no special anchor exists
                if (ParentToRootFallback && AnchorGameobject(target.transform))
                {
                    return true;
                }
            }

            return false;
        }

        private bool AnchorGameobject(Transform anchor)
        {
            if (Weapon != null)
            {
                var wpn = Instantiate(Weapon);
                // Passing false keeps the prefab's local position, rotation and scale relative to
                // the anchor. Each call adds another copy; RemoveChildrenOfTransformTest can clear
                // the anchor first.
                wpn.transform.SetParent(anchor, false);

                // The zero value means no recoil override; the weapon stays attached either way.
                if (RecoilSetting != default(RecoilSettingIds))
                {
                    var recoil = mTarget.GetComponent<Recoil>();
                    if (recoil != null)
                    {
                        var cc = mTarget.GetComponent<CharacterController>();

                        if (cc != null)
                        {
                            // A Stance animator float above zero selects the standing set; zero or
                            // below selects the prone set.
                            var settings = cc.GetComponent<Animator>().GetFloat(AnimatorParameters.Stance.Name) > 0
                                ? cc.RecoilSettings
                                : cc.ProneRecoilSettings;
                            var setting = settings.RecoilSettings.FirstOrDefault(s => s.RecoilSettingId == RecoilSetting);
                            if (setting != null)
                            {
                                recoil.recoilWeight = setting.RecoilWeight;
                                recoil.magnitudeRandom = setting.MagnitudeRandom;
                                recoil.rotationRandom = setting.RotationRandom;
                                recoil.handRotationOffset = setting.HandRotationOffset;
                                recoil.blendTime = setting.BlendTime;
                                recoil.offsets = setting.Offsets;
                            }
                        }
                    }
                }

                return true;
            }

            return false;
        }
    }
}
