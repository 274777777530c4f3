/*
 * Asset holding recoil presets for Final IK's Recoil component, each keyed by a RecoilSettingIds
 * value. A preset can be filled from another preset with SetRecoilSettings, or from the Recoil
 * component on a character with CopyRecoilSettingsFromCharacter. Neither copy changes
 * RecoilSettingId.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using RootMotion.FinalIK;
using UnityEngine;
using UnityEngine.Serialization;

namespace RENSAREN.UnityCommons.TechArt.FinalIKExtensions.RecoilsSettings
{
    [CreateAssetMenu(menuName = "JAN/Character/Recoil Settings")]
    public class RecoilSettingsBehaviour : ScriptableObject
    {
        public RecoilSetting[] RecoilSettings;

        [System.Serializable]
        public class RecoilSetting
        {
            public RecoilSettingIds RecoilSettingId;
            public AnimationCurve RecoilWeight;
            public float MagnitudeRandom;
            public Vector3 RotationRandom;
            public Vector3 HandRotationOffset;
            public float BlendTime;
            public Recoil.RecoilOffset[] Offsets;
        
            /// <summary>
            /// The curve is assigned by reference, so both presets share one AnimationCurve object.
            /// ToArray gives this preset its own offsets array.
            /// </summary>
            public void SetRecoilSettings(RecoilSetting setting)
            {
                RecoilWeight = setting.RecoilWeight;
                MagnitudeRandom = setting.MagnitudeRandom;
                RotationRandom = setting.RotationRandom;
                HandRotationOffset = setting.HandRotationOffset;
                BlendTime = setting.BlendTime;
                Offsets = setting.Offsets.ToArray();
            }

            public void CopyRecoilSettingsFromCharacter(GameObject character)
            {
                // Looks only on the given object, not its children; without a Recoil component the
                // preset is left unchanged.
                var recoilComponent = character.GetComponent<Recoil>();
                if (recoilComponent != null)
                {
                    RecoilWeight            = recoilComponent.recoilWeight;
                    MagnitudeRandom         = recoilComponent.magnitudeRandom;
                    RotationRandom          = recoilComponent.rotationRandom;
                    HandRotationOffset      = recoilComponent.handRotationOffset;
                    BlendTime               = recoilComponent.blendTime;
                    Offsets                 = recoilComponent.offsets.ToArray();
                }
            }
        }
    }
}
