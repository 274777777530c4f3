/*
 * ScriptableObject asset, created from the asset menu, holding an icon sprite and icon and text
 * color ids marked ColorManagerId, each paired with a bool flag. The plain Color fields are
 * private and hidden from the inspector.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.MissionEnd
{


    [CreateAssetMenu(menuName = "JAN/Battle Objectives/Style")]
    public class BattleObjectiveStyle : ScriptableObject
    {
        [Header("Icon")]
        public Sprite IconSprite;
        [HideInInspector]
        [SerializeField]
        private Color IconColor = Color.white;

        [ColorManagerId]
        public string IconColorId = string.Empty ;
        public bool SetIconColor;

        [HideInInspector]
        [SerializeField]
        private Color TextColor = Color.white;

        [Header("Text")]
        [ColorManagerId]
        public string TextColorId = string.Empty;
        public bool SetTextColor;
    }
}
