/*
 * Draws one or more jagged lightning lines from a source anchor to a target anchor, or to a point
 * beside the target when Miss is set, and can also sweep a thin capsule collider along that path.
 * Execute picks the endpoints, builds one LightningArc per line from the prefab and may spawn the
 * collider. Update then grows the collider, and every UpdateInterval seconds it regenerates each
 * arc's offset points and redraws the vertices, until Duration has passed. Each LightningArc owns
 * one LineRenderer instance and reads VerticesPerArcPoint and ArcOffsetLength from the effect on
 * every rebuild.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects
{
    [UsedImplicitly]
    internal class LightninArcEffect : AVisualEffect
    {
        /// <summary>
        /// The collider's front end advances at this many world units per second while its rear end
        /// stays in place.
        /// </summary>
        private const float BULLET_SPEED = 30f;

        /// <summary>
        /// Number of LineRenderer copies to build; zero builds none, and only the timer and
        /// collider run.
        /// </summary>
        [UsedImplicitly]
        public int ArcCount;

        [UsedImplicitly]
        public float ArcOffsetLength;

        [UsedImplicitly]
        public float Duration;

        /// <summary>
        /// When set, the miss angle's sign comes from the source object's instance ID, and the
        /// first miss ray tests only CollisionLayerMask.
        /// </summary>
        [UsedImplicitly]
        public bool FixedSide;

        [UsedImplicitly]
        public LayerMask CollisionLayerMask;

        [UsedImplicitly]
        public LineRenderer LightningArcPrefab;

        private LightningArc[] mArcs;

        /// <summary>
        /// Length of the miss rays, and the distance of the miss point when the ray hits nothing.
        /// </summary>
        [UsedImplicitly]
        public float MaxDistance;

        private CapsuleCollider mCollider;

        [Header("Miss")]
        [UsedImplicitly]
        public bool Miss;

        [UsedImplicitly]
        public ParticleSystem MissParticleSystem;

        /// <summary>
        /// Radius of the random jitter added to each vertex on every redraw.
        /// </summary>
        [UsedImplicitly]
        public float OffsetLength;

        [UsedImplicitly]
        public bool RandomPosition;

        private Vector3 mSourcePos;
        [UsedImplicitly]
        public string sourceAnchorName = "muzzle";
        private bool mStarted;
        private Vector3 mTargetPos;
        private float mTimer;
        [UsedImplicitly]
        public float UpdateInterval;

        private float mUpdateTimer;
        /// <summary>
        /// Number of line vertices that share one arc offset point; LightningArc divides by it, so
        /// zero throws DivideByZeroException.
        /// </summary>
        [Header("Arc")]
        [UsedImplicitly]
        public int VerticesPerArcPoint;

        /// <summary>
        /// Line vertices per world unit of source-to-target distance, fixed when the arcs are
        /// built.
        /// </summary>
        [Header("Lightning")]
        [UsedImplicitly]
        public int VerticesPerUnit;

        [Header("Collider")]
        [UsedImplicitly]
        public bool WithCollider;

        protected override void Execute()
        {
            if (RandomPosition)
            {
                // This scales the serialized Duration field itself, and GetRandomTarget's destroy
                // delay reads the scaled value.
                Duration *= Random.Range(0.75f, 1.25f);
            }
            // Both timers start now, so the first redraw waits one UpdateInterval and the draw
            // made by each constructor stays visible until then.
            mUpdateTimer = Time.time;
            mTimer = Time.time;
            mStarted = true;
            mArcs = new LightningArc[ArcCount];
            // A null or empty anchor name falls back to "muzzle".
            var sourceAnchorNameTemp = string.IsNullOrEmpty(sourceAnchorName) ? "muzzle": sourceAnchorName;
            Transform source = VisualEffectParameters.Source.Anchors.Get(sourceAnchorNameTemp);
            Transform target = RandomPosition ? GetRandomTarget(source) : VisualEffectParameters.Target.Anchors.Get("body");
            var missPos = Vector3.zero;
            if (Miss)
            {
                // In miss mode the arcs aim at a computed world point; setting target to null
                // makes every arc use that fixed point instead of a moving Transform.
                missPos = GetMissPosition(source.position, target.position);
                target = null;
            }
            for (var i = 0; i < ArcCount; i++)
            {
                LineRenderer lineRenderer = Instantiate(LightningArcPrefab);
                lineRenderer.gameObject.name = "Lightning Arc";
                mArcs[i] = new LightningArc(this, lineRenderer, source, target, missPos, VerticesPerUnit, OffsetLength);
            }
            if (WithCollider)
            {
                // LookAt points the object's local z axis at the end point, and direction 2 lays
                // the capsule along that axis; the kinematic, gravity-free Rigidbody lets the
                // physics engine track the object while Update moves it directly.
                GameObject colliderGO = new GameObject("ProjectileCollider");
                colliderGO.layer = LayerMask.NameToLayer("FXCollider");
                colliderGO.transform.position = source.position;
                Vector3 targetPos = Miss ? missPos : target.position;
                colliderGO.transform.LookAt(targetPos);
                mCollider = colliderGO.AddComponent<CapsuleCollider>();
                mCollider.radius = 0.05f;
                mCollider.direction = 2;
                mCollider.height = 0.5f;
                Rigidbody rigidBody = colliderGO.AddComponent<Rigidbody>();
                rigidBody.isKinematic = true;
                rigidBody.useGravity = false;
                // The endpoints are frozen here, so the collider ignores any later movement of the
                // source or target.
                mSourcePos = source.position;
                mTargetPos = targetPos;
            }
        }

        /// <summary>
        /// Creates a temporary target one unit from the source in a random horizontal direction,
        /// and destroys it after 1.1 times Duration.
        /// </summary>
        private Transform GetRandomTarget(Transform source)
        {
            GameObject target = new GameObject("ArcTarget")
            {
                transform =
                {
                    position =
                        source.position +
                        Quaternion.AngleAxis(Random.value * 360, Vector3.up) * Vector3.forward
                }
            };
            Destroy(target, Duration*1.1f);
            return target.transform;
        }

        [UsedImplicitly]
        private void Update()
        {
            if (!mStarted)
            {
                return;
            }
            if (mCollider != null)
            {
                // Each frame the center moves half a step toward the target while the height grows
                // by a full step, so the rear end stays put and the front end advances at
                // BULLET_SPEED. Growth stops once the center reaches the midpoint. For a 10-unit
                // path the center covers 5 units at 15 units per second, which takes about 0.33 s.
                Vector3 halfWay = (mSourcePos + mTargetPos) * 0.5f;
                if (Vector3.Distance(mCollider.transform.position, mTargetPos) > Vector3.Distance(halfWay, mTargetPos))
                {
                    float step = BULLET_SPEED*Time.deltaTime;
                    mCollider.transform.position = Vector3.MoveTowards(mCollider.transform.position, mTargetPos, step*0.5f);
                    mCollider.height += step;
                }
                else
                {
                    Destroy(mCollider.gameObject);
                    mCollider = null;
                }
            }
            // Expiry is checked before redrawing, so the last frame destroys the arcs without
            // redrawing them.
            if (mTimer + Duration < Time.time)
            {
                DestroyArcs();
                mStarted = false;
                OwningTimeline.EffectFinished(this);
            }
            else if (mUpdateTimer + UpdateInterval < Time.time)
            {
                mUpdateTimer = Time.time;
                // Every arc's points are regenerated before any line is redrawn. Each
                // UpdateArcPoints call reseeds UnityEngine.Random with the frame count, so arcs of
                // equal length get identical offsets within a frame and differ only through the
                // per-vertex jitter.
                foreach (LightningArc arc in mArcs)
                {
                    arc.UpdateArcPoints();
                }
                foreach (LightningArc arc in mArcs)
                {
                    arc.UpdateLightning();
                }
            }
        }

        private void DestroyArcs()
        {
            foreach (LightningArc arc in mArcs)
            {
                arc.Destroy();
            }
            // A null array marks the arcs as gone; ResetAndDeactivate checks for it.
            mArcs = null;
        }

        /// <summary>
        /// Returns a point beside the line of fire and moves the miss particles there. The yaw
        /// angle has a size of 5 to 10 degrees: Random.value 0.8 gives offset 3 and side 8, and an
        /// offset of exactly 0 gives side 5 because Mathf.Sign(0) is 1.
        /// </summary>
        private Vector3 GetMissPosition(Vector3 sourcePos, Vector3 targetPos)
        {
            if (MissParticleSystem != null)
            {
                MissParticleSystem.gameObject.SetActive(true);
            }
            var direction = (targetPos - sourcePos).normalized;
            float offset = (Random.value - 0.5f)*10;
            float side = offset + Mathf.Sign(offset)*5;
            if (FixedSide)
            {
                side = Mathf.Abs(side);
                int id = VisualEffectParameters.Source.GameObject.GetInstanceID();
                // id % 2 is 1 only for positive odd IDs; negative odd IDs give -1, so the angle
                // stays positive.
                if (id%2 > 0)
                {
                    side *= -1;
                }
            }
            Vector3 missPos;
            RaycastHit hit;
            var hitLayer = -1;
            var missDir = Quaternion.AngleAxis(side, Vector3.up)*direction;
            int hitMask = FixedSide ? CollisionLayerMask.value : -1;
            if (Physics.Raycast(sourcePos, missDir, out hit, MaxDistance, hitMask))
            {
                hitLayer = hit.collider.gameObject.layer;
                missPos = hit.point;
                if (MissParticleSystem != null)
                {
                    MissParticleSystem.transform.position = missPos;
                    MissParticleSystem.transform.forward = hit.normal;
                }
            }
            else
            {
                // When nothing is hit, the point lies MaxDistance along the miss direction at the
                // source object's height, and the particles face up.
                missPos = sourcePos + missDir*MaxDistance;
                missPos.y = VisualEffectParameters.Source.GameObject.transform.position.y;
                if (MissParticleSystem != null)
                {
                    MissParticleSystem.transform.position = missPos;
                    MissParticleSystem.transform.forward = Vector3.up;
                }
            }
            // If the first ray struck an object on the Outline or Weapons layer, or on Pickable
            // while FixedSide is off, the angle is mirrored to the other side and the ray is cast
            // again against CollisionLayerMask only; that result replaces the first.
            if ((!FixedSide && hitLayer == LayerMask.NameToLayer("Pickable")) || hitLayer == LayerMask.NameToLayer("Outline") || hitLayer == LayerMask.NameToLayer("Weapons"))
            {
                missDir = Quaternion.AngleAxis(-side, Vector3.up) * direction;
                int layerMask = (int) CollisionLayerMask;

                if (Physics.Raycast(sourcePos, missDir, out hit, MaxDistance, layerMask))
                {
                    missPos = hit.point;
                    if (MissParticleSystem != null)
                    {
                        MissParticleSystem.transform.position = missPos;
                        MissParticleSystem.transform.forward = hit.normal;
                    }
                }
                else
                {
                    missPos = sourcePos + missDir * MaxDistance;
                    missPos.y = VisualEffectParameters.Source.GameObject.transform.position.y;
                    if (MissParticleSystem != null)
                    {
                        MissParticleSystem.transform.position = missPos;
                        MissParticleSystem.transform.forward = Vector3.up;
                    }
                }
            }
            return missPos;
        }

        public override void ResetAndDeactivate()
        {
            // Stops Update and removes the miss particles, the collider and any arcs that Update
            // has not already destroyed.
            mStarted = false;
            if (MissParticleSystem != null)
            {
                MissParticleSystem.gameObject.SetActive(false);
            }
            if (mCollider != null)
            {
                Destroy(mCollider.gameObject);
            }
            if (mArcs != null)
            {
                DestroyArcs();
            }
        }
    }

    /// <summary>
    /// One jagged line from a source Transform to either a live target Transform or a fixed point;
    /// the vertex and arc-point counts come from the distance at construction time, but the
    /// endpoint positions are read again on every redraw.
    /// </summary>
    internal class LightningArc
    {
        private readonly Vector3[] mArcPoints;
        private readonly LightninArcEffect mEffect;
        private readonly Vector3 mFixedTarget;
        private readonly LineRenderer mLineRenderer;
        private readonly float mOffsetLength;
        private readonly Vector3[] mPositions;
        private readonly Transform mSource;

        private readonly Transform mTarget;

        public LightningArc(LightninArcEffect effect, LineRenderer lineRenderer, Transform source, Transform target,
            Vector3 fixedTarget, float verticesPerUnit, float offsetLength)
        {
            mEffect = effect;
            mLineRenderer = lineRenderer;
            mOffsetLength = offsetLength;
            mSource = source;
            mTarget = target;
            mFixedTarget = fixedTarget;
            Vector3 targetPos = (mTarget != null) ? mTarget.position : mFixedTarget;
            // The vertex count is distance times verticesPerUnit, truncated, and never below 2.
            // For example, 4.5 units at 10 per unit gives 45 vertices, and with
            // VerticesPerArcPoint set to 5 that makes 9 arc points.
            var vertices = Mathf.Max(2, (int) (Vector3.Distance(mSource.position, targetPos)*verticesPerUnit));
            mPositions = new Vector3[vertices];
            mArcPoints = new Vector3[vertices/mEffect.VerticesPerArcPoint];
            mLineRenderer.positionCount = vertices;
            // This first draw runs before UpdateArcPoints, so the arc offsets are still zero and
            // only the jitter bends the line.
            UpdateLightning();
        }

        public void UpdateLightning()
        {
            Vector3 targetPos = (mTarget != null) ? mTarget.position : mFixedTarget;
            float distance = Vector3.Distance(mSource.position, targetPos);
            Vector3 direction = (targetPos - mSource.position).normalized;
            float space = distance/(mPositions.Length - 1);
            for (int i = 0; i < mPositions.Length; i++)
            {
                mPositions[i] = mSource.position + direction*space*i;
                // Vertex i belongs to group j and blends from the previous arc point toward point
                // j with weight (i mod k + 1)/k. For k = 5, vertices 5 to 9 move from point 0
                // toward point 1 with weights 0.2 to 1.0. Group 0 starts from zero, and vertices
                // past the last arc point get no arc offset.
                int j = i/mEffect.VerticesPerArcPoint;
                Vector3 arc1 = j > 0 && j < mArcPoints.Length ? mArcPoints[j - 1] : Vector3.zero;
                Vector3 arc2 = j >= 0 && j < mArcPoints.Length ? mArcPoints[j] : Vector3.zero;
                float lerp = ((i%mEffect.VerticesPerArcPoint) + 1)/(float) mEffect.VerticesPerArcPoint;
                Vector3 lerpedArc = Vector3.Lerp(arc1, arc2, lerp);
                Vector3 deliFactor = Random.insideUnitSphere*mOffsetLength;
                mLineRenderer.SetPosition(i, mPositions[i] + lerpedArc + deliFactor);
            }
            // Pins both ends back to the exact source and target positions so the jitter never
            // moves them.
            mLineRenderer.SetPosition(0, mPositions[0]);
            mLineRenderer.SetPosition(mPositions.Length - 1, mPositions[mPositions.Length - 1]);
        }

        public void UpdateArcPoints()
        {
            // Seeding the shared UnityEngine.Random state with the frame count makes every later
            // random value in this frame depend only on that count.
            Random.InitState(Time.frameCount);
            for (int i = 0; i < mArcPoints.Length; i++)
            {
                mArcPoints[i] = Random.insideUnitSphere*mEffect.ArcOffsetLength;
            }
        }

        public void Destroy()
        {
            Object.Destroy(mLineRenderer.gameObject);
        }
    }
}
