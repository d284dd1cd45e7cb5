using UnityEngine;

public class GraphicsSettingsResize : MonoBehaviour {
	public Camera renderCamera;
	public RenderTexture[] sizes;
	// Use this for initialization
	void Awake () {
		resize ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// The quality level is used as an index, so sizes needs one texture per quality level or this
	/// throws.
	/// </summary>
	void resize(){
		renderCamera.targetTexture = sizes[QualitySettings.GetQualityLevel()];

		//go to an array and pull from that for each index
		//index current quality level
		renderCamera.targetTexture = sizes[QualitySettings.GetQualityLevel()];

	}
}
