/*
 * A scene entity in a timeline with a GameObject, an animation manager, an id, a team and a
 * faction, and a settable world position. It offers calls for applying damage, applying aether
 * gain and showing floating text.
 */
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.UnityCommons.Interfaces.Animation;
using RENSAREN.UnityCommons.Interfaces.Visualization.Utilities;
using UnityEngine;

namespace RENSAREN.UnityCommons.Interfaces.Visualization
{
    public interface ITimelineEntity
    {
        GameObject GameObject { get; }
        IMecanimManager MecanimManager { get; }

        int ID { get; }
        bool IsCore { get; }
        Vector2D WorldPosition { get; set; }
        int TeamID { get; }
        /// <summary>
        /// Faction and game logic ids are ulong, which is wider than the int ID and TeamID.
        /// </summary>
        ulong FactionID { get; }
        ulong GameLogicId { get; }

        void ApplyDamage(int damage);

        void ApplyAetherGain(int aetherGainToApply);

        void ShowFloatingText(FloatingTextData data);
    }
}
