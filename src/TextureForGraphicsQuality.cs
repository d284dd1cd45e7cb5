using UnityEngine;
using UnityEngine.UI;

public class TextureForGraphicsQuality : MonoBehaviour {

    private RawImage img;

    public RenderTexture[] sizes;
    
	// Use this for initialization
	void Awake () {
        img = GetComponent<RawImage>();
        resize(); 
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void resize()
    {
        // sizes needs one entry per quality level, indexed by level. A shorter array throws here.
        img.texture = sizes[QualitySettings.GetQualityLevel()];
        img.texture = sizes[QualitySettings.GetQualityLevel()];
    }
}
