using UnityEngine;

public class UVScrollTexture : MonoBehaviour {
	 
	// Scroll main texture based on time
	public Vector2 ScrollSpeed;
	 
	void FixedUpdate () {
		// Offset comes from total time, not from accumulated steps, so it is the same whatever the
		// FixedUpdate rate.
		Vector2 offset = ScrollSpeed * Time.time;
		renderer.material.mainTextureOffset = new Vector2(offset.x, offset.y);
	}
}
