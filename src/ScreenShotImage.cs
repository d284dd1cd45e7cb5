/*
 * Saves a screenshot whenever the configured key is pressed, named from the current local time and
 * scaled by superSize.
 */
using UnityEngine;

public class ScreenShotImage : MonoBehaviour {

    [SerializeField] int superSize = 1;
    [SerializeField] string key = "s";

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(key))
        {
            
            var timestamp = System.DateTime.Now.ToString("MM-dd-yyyy H.mm.ss");
            var filename = "ScreenshotFolder/" + timestamp + ".png";
            // A superSize of 2 doubles the saved resolution.
            Application.CaptureScreenshot(filename, superSize);
            Debug.Log("screenshot saved as " + filename);
        }
	}
}
