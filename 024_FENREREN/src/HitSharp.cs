/*
 * Fades a hit effect over about 1/Speed seconds after each enable, driving the material's _Cutoff
 * and _power from timer, then deactivates its own object.
 */
using UnityEngine;

public class HitSharp : MonoBehaviour {
    private float timer;
	public float Speed = 1f;
    void OnEnable()
    {
        this.renderer.material.SetFloat("_Cutoff", 0);
        this.renderer.material.SetFloat("_power", 0);
        timer = 0;
    }

	void Update () {
        timer += Time.deltaTime * Speed;
        // At timer 0.5, _Cutoff becomes 0.3 and _power becomes 1.5.
        this.renderer.material.SetFloat("_Cutoff", 1- (timer + 0.2f));
        this.renderer.material.SetFloat("_power", (1 - Mathf.Pow(timer, 2)) * 2);
        if (timer >= 1)
        {
            this.renderer.material.SetFloat("_Cutoff", 1);
            this.renderer.material.SetFloat("_power", 0);

			gameObject.SetActive(false);
		}
	}
}
