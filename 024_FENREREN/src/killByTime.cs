using UnityEngine;

public class killByTime : MonoBehaviour {

    public float killtime;
    private float timer;
    public Transform particle;

    void OnEnable () {
        // Resets the deadline on each re-enable, so a pooled object gets its full lifetime again.
        timer = Time.time + killtime;
    }

    // Use this for initialization
    void Start () {
        timer = Time.time + killtime;
    }
	
    
	// Update is called once per frame
	void Update () {
        if(Time.time >= timer)
        {
            if(particle != null)
                particle.particleSystem.Play();

            // Disables rather than destroys, which lets the object be reused.
            gameObject.SetActive(false);
        }
	}
}
