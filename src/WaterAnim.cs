using UnityEngine;
using UnityEngine.UI;
using TMPro;

// Animate water
public class WaterAnim : MonoBehaviour {

	// Start is called before the first frame update
	void Start() {
		
	}

	// Update is called once per frame
	void Update() {
		Renderer renderer = GetComponent<Renderer>();
		// Offsets grow with elapsed time, so both maps scroll steadily, each at its own speed and
		// direction.
		renderer.material.SetTextureOffset("_MainTex", new Vector2(0.05f, 0.024f) * (Time.time));
		renderer.material.SetTextureOffset("_DetailAlbedoMap", new Vector2(0.012f, -0.03f) * (Time.time));
	}
}
