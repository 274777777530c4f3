/*
 * Spawns prefab instances as children of this object. Each instance travels from a random start
 * point to a different random end point. Awake can turn the spawner by a random angle about its
 * own up axis. It then flattens the weighted Inspector lists into arrays, where each entry is
 * repeated Amount times, and draws the first spawn interval. Update spawns once per frame while
 * burst spawns remain, and otherwise when the accumulated time reaches the current random
 * interval. Each spawn hands start, end and the burst flag to the prefab's WorldMapPopulation
 * component, then draws a new interval.
 */
using RENSAREN.Content.TechArt;
using Dalvevio.Core.Compatibility.AoT;
using UnityEngine;
using System;

namespace RENSAREN.Content.TechArt.GameGUI
{
    public class SpawnWorldMapPopulation : MonoBehaviour
    {
        [System.Serializable]
        public class TransformElement
        {
            public Transform PositionTransform;
            public Vector3 Offset;
            public int Amount;
        }

        [System.Serializable]
        public class SpawnElement
        {
            public GameObject Element;
            public int Amount;
        }


        public float SpawnIntervalMin = 1f;
        public float SpawnIntervalMax = 10f;
        public int BurstSpawn;
        public bool InitialRotate;
        public float InitialRotateMin;
        public float InitialRotateMax;
        public TransformElement[] StartPoints;
        public TransformElement[] EndPoints;
        public SpawnElement[] SpawnElements;

        public bool ShowDebugMessages;

        private bool mIsInitialized;
        private float mTimeAccum;
        private float mSpawnTime;

        private Vector3[] mStartPositions;
        private Vector3[] mEndPositions;
        private GameObject[] mSpawnElements;
        private int mBurstSpawn;

        private void Awake()
        {
            if (InitialRotate)
                transform.RotateAround(transform.position, Vector3.up, UnityEngine.Random.Range(InitialRotateMin, InitialRotateMax));

            InitializeArrays();
            ResetRuntimeParameters();
            mBurstSpawn = BurstSpawn;
            mIsInitialized = true;
        }

        private void InitializeArrays()
        {
            mStartPositions = InitializePositionArray(StartPoints);
            mEndPositions = InitializePositionArray(EndPoints);
            mSpawnElements = InitializeSpawnElementArray(SpawnElements);
        }

        private Vector3[] InitializePositionArray(TransformElement[] points)
        {
            // The array is sized by SumAotCompatible over the Amount fields, and the loop below
            // fills one slot per unit of Amount.
            int amount = points.SumAotCompatible(sp => sp.Amount);
            Vector3[] positions = new Vector3[amount];
            int index = 0;

            // Repeating an entry makes it more likely to be drawn. With A at Amount 2 and B at
            // Amount 1 the array is [A, A, B], so A is drawn two times in three. Positions are
            // local positions plus Offset, in the same space the spawned child uses for its
            // localPosition.
            foreach(TransformElement element in points)
            {
                Vector3 pos = element.PositionTransform.localPosition + element.Offset;
                for(int i = 0; i < element.Amount; i++)
                {
                    positions[index] = pos;
                    index++;
                }
            }

            if (ShowDebugMessages)
                DebugPositionArray(amount, positions);

            return positions;
        }

        private GameObject[] InitializeSpawnElementArray(SpawnElement[] elements)
        {
            int amount = elements.SumAotCompatible(sp => sp.Amount);
            GameObject[] spawnElements = new GameObject[amount];
            int index = 0;

            foreach(SpawnElement element in elements)
            {
                GameObject prefab = element.Element;
                for(int i = 0; i < element.Amount; i++)
                {
                    spawnElements[index] = prefab;
                    index++;
                }
            }

            if (ShowDebugMessages)
                DebugSpawnElementArray(amount, spawnElements);

            return spawnElements;
        }

        private void DebugSpawnElementArray(int amount, GameObject[] spawnElements)
        {
            Debug.Log("DebugSpawnElementArray");
            Debug.Log("SUM(Amount): " + amount);
            for (int i = 0; i < spawnElements.Length; i++)
            {
                Debug.Log(spawnElements[i].name);
            }

        }
        
        private void DebugPositionArray(int amount, Vector3[] pos)
        {
            Debug.Log("DebugPositionArray");
            Debug.Log("SUM(Amount): " + amount);
            for (int i = 0; i < pos.Length; i++)
            {
                Debug.Log(pos[i]);
            }
 
        }

        private void ResetRuntimeParameters()
        {
            // Picks a new random wait between SpawnIntervalMin and SpawnIntervalMax and restarts
            // the timer.
            mSpawnTime = UnityEngine.Random.Range(SpawnIntervalMin, SpawnIntervalMax);
            mTimeAccum = 0;

            if (ShowDebugMessages)
            {
                Debug.Log("SpawnWorldMapPopulation | ResetRuntimeParameters");
                Debug.Log("mSpawnTime: " + mSpawnTime);    
            }
            
        }

        private void Update()
        {
            if (!mIsInitialized)
                return;

            mTimeAccum += Time.deltaTime;
            // While mBurstSpawn is above zero, a spawn happens every frame regardless of the
            // timer. BurstSpawn 5 fills the map over the first five frames.
            if (mTimeAccum >= mSpawnTime || mBurstSpawn > 0)
                Spawn();
        }

        private void Spawn()
        {

            if (ShowDebugMessages)
                Debug.Log("SpawnWorldMapPopulation | Spawn");

            // The prefab must carry a WorldMapPopulation component, which is read from the
            // instance below.
            GameObject instance = Instantiate(GetSpawnElement(), Vector3.zero, Quaternion.identity);
            instance.transform.parent = transform;

            WorldMapPopulation pop = instance.GetComponent<WorldMapPopulation>();

            // At this call the excluded vector is a fixed value, so any start entry that differs
            // from it is accepted at once.
            Vector3 startPosition = GetPosition(mStartPositions, new Vector3(1000f, 1000f, 1000f));
            // Passing the start as the excluded position makes the end differ from the start.
            // EndPoints must therefore hold at least one position that is not equal to it.
            Vector3 targetPosition = GetPosition(mEndPositions, startPosition);

            pop.Spawn(startPosition, targetPosition, mBurstSpawn > 0);

            // The burst flag was read before this decrement, so the last burst spawn is still
            // passed true.
            if (mBurstSpawn > 0)
                mBurstSpawn--;

            ResetRuntimeParameters();
        }

        private Vector3 GetPosition(Vector3[] positions, Vector3 excludedPosition)
        {
            if (ShowDebugMessages)
                Debug.Log("SpawnWorldMapPopulation | GetPosition");

            int count = positions.Length;
            Vector3 position = excludedPosition;
            // Redraws until the drawn position differs from excludedPosition. The integer
            // Random.Range excludes its upper bound, so every index is valid for a non-empty
            // array.
            do
            {
                position = positions[UnityEngine.Random.Range(0, count)];
            } while (position == excludedPosition);
            return position;
        }

        private GameObject GetSpawnElement()
        {
            if (ShowDebugMessages)
                Debug.Log("SpawnWorldMapPopulation | GetSpawnElement");            
            
            int count = mSpawnElements.Length;
            // Each slot is equally likely, so each prefab's chance is its Amount divided by the
            // total.
            return mSpawnElements[UnityEngine.Random.Range(0, count)];
        }
    }
}
