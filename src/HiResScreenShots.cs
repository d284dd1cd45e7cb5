/*
 * Renders a camera into a temporary RenderTexture and encodes it as PNG. LateUpdate does this for
 * this object's camera when "k" is pressed or TakeHiResShot was called, and writes the file under
 * Application.dataPath. TakeThumbnailScreenshot does the same with the main camera and returns the
 * bytes instead.
 */
using System.IO;
using UnityEngine;

public class HiResScreenShots : MonoBehaviour 
{

	private Camera camera;

	//the render texture directly to screen isn't big enough so we'll need to do this workaround
	//this had twice the res both these multipliers - they've yielded ok results, but not that great
	public int resWidth = 480; 
	public int resHeight = 270; 

	private bool takeHiResShot = false;

	public static string ScreenShotName(int width, int height) 
	{

		// The format string has no placeholders, so the width, height and time arguments leave the
		// path unchanged and every shot goes to the same file.
		return string.Format(Application.dataPath + "/dreamdaddytestscreenshot.png",
			Application.dataPath, 
			width, height, 
			System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
	}


	void Awake()
	{
		camera = GetComponent<Camera>();
	}

	public void TakeHiResShot() 
	{
		takeHiResShot = true;
	}


	void LateUpdate() 
	{
		// The OR keeps a request from TakeHiResShot alive until this LateUpdate handles it.
		takeHiResShot |= Input.GetKeyDown("k");
		if (takeHiResShot)
		{
			float screenshot_grab_time = Time.realtimeSinceStartup;

			RenderTexture rt = new RenderTexture(resWidth, resHeight, 24);


			camera.targetTexture = rt;
			Texture2D screenShot = new Texture2D(resWidth, resHeight, TextureFormat.RGB24, false);
			camera.Render();
			// ReadPixels reads from the active render target, so rt must be active first. Clearing
			// targetTexture afterwards returns the camera to the screen.
			RenderTexture.active = rt;
			screenShot.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
			camera.targetTexture = null;
			RenderTexture.active = null;
			Destroy(rt);
			byte[] bytes = screenShot.EncodeToPNG();
			Destroy(screenShot);
			string filename = ScreenShotName(resWidth, resHeight);
			File.WriteAllBytes(filename, bytes);
			Debug.Log(string.Format("Took screenshot to: {0}", filename));


			takeHiResShot = false;

			Debug.Log("took " + (Time.realtimeSinceStartup - screenshot_grab_time) + " seconds");
			
		}
	}

	/// <summary>
	/// These locals hide the resWidth and resHeight fields, so thumbnails are always 480x270
	/// whatever the inspector says.
	/// </summary>
	public byte[] TakeThumbnailScreenshot()
	{
		int resWidth = 480;
		int resHeight = 270;

		RenderTexture rt = new RenderTexture(resWidth, resHeight, 24);
		Camera.main.targetTexture = rt;
		Texture2D screenShot = new Texture2D(resWidth, resHeight, TextureFormat.RGB24, false);
		Camera.main.Render();
		RenderTexture.active = rt;
		screenShot.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
		Camera.main.targetTexture = null;
		RenderTexture.active = null;
		Destroy(rt);
		byte[] bytes = screenShot.EncodeToPNG();
		Destroy(screenShot);

		return bytes;
	}
}
