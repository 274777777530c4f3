/*
 * Spawns EffectPrefab as a child of the stored spawn point when Weapon is assigned, and otherwise
 * at spawnPointPosition in world space with no rotation.
 */
using UnityEngine;

namespace RENSAREN.Content
{
    public class VisualEffectsTest : MonoBehaviour 
    {
		public GameObject EffectPrefab;
		public  Vector3 spawnPointPosition;
		public GameObject Weapon;
		private Transform spawnPoint { get; set; }

		public void SetSpawnPointTransform(Transform t)
		{
			spawnPoint  =t;
		}
		public Transform  GetSpawnPointTransform()
		{
			return spawnPoint;
		}
	
		public void BuildObject()
		{
			if (Weapon !=null)
			{

				// Passing false keeps the prefab's local offsets relative to spawnPoint.
				Object.Instantiate(EffectPrefab, spawnPoint.transform,false);
			}else{
				Object.Instantiate(EffectPrefab, spawnPointPosition,Quaternion.identity );
			}
		}
 

    }
}
