/*
 * Makes a clickable map feature appear and disappear over time by switching its collider and
 * button on and off. Start makes a spawn roll. After a successful roll the whale stays up for
 * SurfaceTime seconds and then hides. Update then counts past RespawnTime before rolling again,
 * and a failed roll restarts that wait.
 */
using UnityEngine;

namespace RENSAREN.Content.TechArt.GameGUI
{
    public class WorldMapWhale : MonoBehaviour
    {
        public bool DebugMode = false;

        public float SpawnProbability = 1;
        public float RespawnTime  = 20;
        public float SurfaceTime  = 10;
        public BoxCollider boxCollider;
        public Dalvevio.Unity.NGUI.Interaction.UIButton button;

        private float mTimeAccum;
        private float mSurfaceTimeAccum;
        private bool mSpawned;


        void Start()
        {
            SpawnCheck();
        }

        void SpawnCheck()
        {
            var spawnRnd = Random.Range(0.0f, 1.0f);
            if (DebugMode) Debug.Log(string.Format("SpawnCheck() | spawnRnd: {0}, SpawnProbability: {1}", spawnRnd, SpawnProbability));
            // A roll from 0 to 1 that is at or below SpawnProbability spawns, so 1 always spawns
            // and 0.25 spawns about a quarter of the time.
            if (spawnRnd <= SpawnProbability)
            {
                Spawn();
            }
            else
            {
                if (DebugMode) Debug.Log(string.Format("not spawning yet"));
                mTimeAccum = 0;
                HideWhale();
            }
        }
        
        void Spawn()
        {
            if (DebugMode) Debug.Log(string.Format("Spawn()"));
            mTimeAccum = 0;
            mSurfaceTimeAccum = 0;

            ShowWhale();
        }

        void Update()
        {
            if (mSpawned)
            {
                mSurfaceTimeAccum += Time.deltaTime;
                // Fraction of the surfacing time used; with SurfaceTime 10 it reaches 1 after ten
                // seconds.
                float progress = 1.0f / SurfaceTime * mSurfaceTimeAccum;
                if (progress >= 1.0f)
                {
                    // Hiding clears mSpawned, so later frames count toward RespawnTime from the
                    // zero that was set at spawn.
                    HideWhale();
                }
            }
            else
            {
                if (mTimeAccum <= RespawnTime)
                    mTimeAccum += Time.deltaTime;
                else
                    SpawnCheck();
            }
        }

        void ShowWhale()
        {
            if (DebugMode) Debug.Log(string.Format("ShowWhale()"));
            boxCollider.enabled = true;
            button.isEnabled = true;
            mSpawned = true;
        }

        void HideWhale()
        {
            if (DebugMode) Debug.Log(string.Format("HideWhale()"));
            boxCollider.enabled = false;
            button.isEnabled = false;
            mSpawned = false;
        }
    }
}
