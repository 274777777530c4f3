/*
 * Flies an object across the play area at intervals. It starts hidden; after a random cooldown it
 * jumps to a random point on a random edge of a rectangle at its placed height, becomes visible,
 * faces and moves straight toward a random point on another random edge, then hides and draws a
 * new cooldown. The rectangle comes from the game camera's extents, enlarged on every side by
 * SpawnLocation.
 */
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.UnityCommons.Effects.Timelines;
using RENSAREN.UnityCommons.Visualization.JANCamera;
using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    [IgnoreForCoverage]
    public class UnidentifiedFlyingObject : MonoBehaviour
    {
        public MinMax CooldownTime;
        Vector3 mEndPosition;
        Vector2 mExtents;
        float mHeight;
        bool mIsMoving;
        /// <summary>
        /// Seconds left before the next flight, drawn between CooldownTime.Min and
        /// CooldownTime.Max.
        /// </summary>
        float mRemaingCooldown;
        public float SpawnLocation;
        public float Speed = 1;

        Vector2 Extents
        {
            // Cached after the first non-zero result; while the camera reports zero extents, each
            // read searches the scene again.
            get { return mExtents != Vector2.zero ? mExtents : mExtents = GetExtentsFromGameCamera(); }
            set { mExtents = value; }
        }

        Vector3 ExtentMin
        {
            // With Extents (10,20) and SpawnLocation 0.1 the minimum is (-1,0,-2).
            get { return new Vector3(-Extents.x * SpawnLocation, 0, -Extents.y * SpawnLocation); }
        }

        Vector3 ExtentMax
        {
            // Same example: the maximum is (11,0,22), so the rectangle spans 0..extent plus a 10%
            // margin on each side.
            get { return new Vector3(Extents.x + Extents.x * SpawnLocation, 0, Extents.y + Extents.y * SpawnLocation); }
        }

        static Vector2 GetExtentsFromGameCamera()
        {
            var gameCameraUnityComponent = FindObjectOfType<GameCameraUnityComponent>();
            return new Vector2(gameCameraUnityComponent.XExtends.y, gameCameraUnityComponent.ZExtends.y);
        }

        // Use this for initialization
        void Start()
        {
            // Flights stay at the height the object was placed at in the scene.
            mHeight = transform.position.y;
            mRemaingCooldown = Random.Range(CooldownTime.Min, CooldownTime.Max);

            SetRenderers(false);
        }

        void SetRenderers(bool visible)
        {
            foreach (var renderer in GetComponentsInChildren<Renderer>(true))
            {
                renderer.enabled = visible;
            }
        }

        void NewPosition()
        {
            // The four sides join the rectangle's corners in order around it, so together they
            // trace its whole outline.
            var sides = new[]
            {
                new Side(new Vector3(ExtentMin.x, mHeight, ExtentMin.z), new Vector3(ExtentMax.x, mHeight, ExtentMin.z)),
                new Side(new Vector3(ExtentMax.x, mHeight, ExtentMin.z), new Vector3(ExtentMax.x, mHeight, ExtentMax.z)),
                new Side(new Vector3(ExtentMax.x, mHeight, ExtentMax.z), new Vector3(ExtentMin.x, mHeight, ExtentMax.z)),
                new Side(new Vector3(ExtentMin.x, mHeight, ExtentMax.z), new Vector3(ExtentMin.x, mHeight, ExtentMin.z))
            };

            // The int overload gives 0..3; start and end side may be the same, so a flight can run
            // along one edge.
            int startSideIndex = Random.Range(0, sides.Length);
            int endSideIndex = Random.Range(0, sides.Length);

            transform.position = sides[startSideIndex].GetRandomPoint();
            mEndPosition = sides[endSideIndex].GetRandomPoint();

            SetRenderers(true);

            mIsMoving = true;
        }

        // Update is called once per frame
        void Update()
        {
            if (mIsMoving)
            {
                UpdatePosition();
                UpdateRotation();

                // Exact equality works because MoveTowards returns the target itself once it is
                // within one step.
                if (transform.position == mEndPosition)
                {
                    mIsMoving = false;
                    mRemaingCooldown = Random.Range(CooldownTime.Min, CooldownTime.Max);

                    SetRenderers(false);
                }
            }
            else
            {
                mRemaingCooldown -= Time.deltaTime;

                if (mRemaingCooldown <= 0)
                {
                    NewPosition();
                }
            }
        }

        void UpdateRotation()
        {
            transform.LookAt(mEndPosition);
        }

        void UpdatePosition()
        {
            // Speed is in units per second, since it is scaled by the frame time.
            transform.position = Vector3.MoveTowards(transform.position, mEndPosition, Speed * Time.deltaTime);
        }

        struct Side
        {
            public readonly Vector3 StartPosition;
            public readonly Vector3 EndPosition;

            public Side(Vector3 startPosition, Vector3 endPosition)
            {
                StartPosition = startPosition;
                EndPosition = endPosition;
            }

            public Vector3 GetRandomPoint()
            {
                // Random.value lies in 0..1, so any point from StartPosition to EndPosition, both
                // ends included, can be picked.
                return Vector3.Lerp(StartPosition, EndPosition, Random.value);
            }
        }
    }
}
