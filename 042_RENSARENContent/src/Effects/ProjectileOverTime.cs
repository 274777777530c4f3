/*
 * Moves a projectile transform from a source anchor toward a target point at constant velocity for
 * a fixed Duration, then hides it and reports completion. EffectExecute computes the start and end
 * points from the base effect's anchors and environment and shows the projectile. Update advances
 * it each frame while bActive is set.
 */
using RENSAREN.Content.TechArt;
using RENSAREN.UnityCommons.Interfaces.Visualization;
using UnityEngine;


namespace RENSAREN.Content.Effects
{
    public class ProjectileOverTime : BaseEffect
    {
        public Transform Projectile;
        public string SourceAnchor;
        public Vector3 StartPositionOffset;
        public string TargetAnchor;
        public Vector3 EndPositionOffset;
        public float Speed;
        public float Duration;
        public bool ForceCoreCheck;

        private Vector3 StartPosition;
        private Vector3 EndPosition;
        private float mTimeAccum;
        private Vector3 mDirection;

        protected override void EffectExecute()
        {
            // Without source anchors nothing is placed or shown.
            if( SourceAnchors == null )
                return;

            StartPosition = SourceAnchors.FindAnchor( SourceAnchor ).position + StartPositionOffset;
            // An empty TargetAnchor aims at the environment's target world position instead of a
            // target anchor.
            EndPosition = TargetAnchor != string.Empty ? TargetAnchors.FindAnchor( TargetAnchor ).position : Environment.TargetWorldPosition.ToVector3();
            // With ForceCoreCheck, a main target flagged as core is aimed at the world position,
            // overriding the anchor.
            if( ForceCoreCheck && MainTarget != null && MainTarget.IsCore )
                EndPosition = Environment.TargetWorldPosition.ToVector3();
            EndPosition += EndPositionOffset;
            // Not normalized: velocity is the whole start-to-end vector times Speed, so the full
            // path is covered in 1/Speed seconds.
            mDirection = ( EndPosition - StartPosition );
            Projectile.position = StartPosition;
            Projectile.gameObject.SetActive( true );
        }

        private void Update()
        {
            if( !bActive )
                return;

            var dt = Time.deltaTime;
            mTimeAccum += dt;
            Projectile.position += ( mDirection * Speed ) * dt;

            // Only Duration ends the flight; for example, Speed 2 with Duration 0.5 stops exactly
            // at the end point, while a longer Duration carries the projectile past it.
            if( mTimeAccum >= Duration )
            {
                bActive = false;
                mTimeAccum = 0f;
                Projectile.gameObject.SetActive( false );
                OwningTimeline.EffectFinished( this );
            }
        }
    }
}
