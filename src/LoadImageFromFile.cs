/*
 * At Start, loads the PNG that HiResScreenShots writes under Application.dataPath into this
 * object's RawImage and logs whether the file was found.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class LoadImageFromFile : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        string path = Application.dataPath + "/dreamdaddytestscreenshot.png";

        if (System.IO.File.Exists(path))
        {
            byte[] fileData = File.ReadAllBytes(path);
            // LoadImage replaces the 2x2 size with the decoded image's own dimensions.
            Texture2D tex = new Texture2D(2, 2);
            tex.LoadImage(fileData);
            this.GetComponent<RawImage>().texture = tex;

            Debug.Log("bideo bames!");
        }
        else
        {
            Debug.Log("couldn't find it!!");
        }




    }

    // Update is called once per frame
    void Update()
    {

    }
}
