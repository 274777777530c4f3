/*
 * TimeOffset seconds after being enabled, loads the prefab named by prefabStr and instantiates it
 * at this object's position and rotation. Then it either removes this component or, with Loop set,
 * restarts the wait.
 */
using UnityEngine;

using Dalvevio.Unity.ResourceLoading;


namespace RENSAREN.Content.TechArt
{
    class DebugSpawnObject : MonoBehaviour {
        public string prefabStr;
        public float TimeOffset;
        private float cTime;
        public bool Loop;

	    // Use this for initialization
	    void OnEnable () {
		    cTime = Time.time;
	    }

	    // Update is called once per frame
	    void Update () {
		    if(cTime + TimeOffset < Time.time) {
                Instantiate(UnityResources.Instance.Load<GameObject>(prefabStr), this.transform.position, this.transform.rotation);
			    if(!Loop) GameObject.Destroy(this); else cTime = Time.time;
		    }
	    }
    }
}
