/*
 * Fills one feed post's name, location and body texts, and either shows a meme sprite or hides the
 * picture object. It finds its UI parts by child path, so the prefab must contain
 * `TopPostBar/Name`, `TopPostBar/Location`, `Panel/BodyText` and `PostPicture`.
 */
using UnityEngine;
using UnityEngine.UI;


public class DadBookPost : MonoBehaviour
{
    public Text postName;
    public Text postLocation;
    public Text postText;
    public Image postImage;
    public Image postAvatar;

	// Use this for initialization
	void Start () {
        // Each child path must exist, or `Find` returns null and `GetComponent` throws.
        postName = gameObject.transform.Find("TopPostBar/Name").GetComponent<Text>();
        postLocation = gameObject.transform.Find("TopPostBar/Location").GetComponent<Text>();
        postText = gameObject.transform.Find("Panel/BodyText").GetComponent<Text>();
        postImage = gameObject.transform.Find("PostPicture").GetComponent<Image>();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void SetUpPost(string name, string location, string body, string picture = "")
    {
        // The lookups are repeated here because `AddPost` calls this right after `Instantiate`,
        // before this object's `Start` has run.
        postName = gameObject.transform.Find("TopPostBar/Name").GetComponent<Text>();
        postLocation = gameObject.transform.Find("TopPostBar/Location").GetComponent<Text>();
        postText = gameObject.transform.Find("Panel/BodyText").GetComponent<Text>();
        postImage = gameObject.transform.Find("PostPicture").GetComponent<Image>();

        postName.text = name;
        postLocation.text = location;
        postText.text = body;

        // An empty or missing (null) picture hides the image object; any other value loads a
        // sprite from Resources under Image/DadBook/Memes.
        if (!string.IsNullOrEmpty(picture))
        {
            string path = Utils.CombinePath("Image", "DadBook", "Memes", picture);
            Sprite memeImage = Resources.Load<Sprite>(path);
            
            postImage.sprite = memeImage;
            // Sets the tint to white, so the loaded sprite shows in its own colours.
            postImage.color = Color.white;
        }
        else
        {
            postImage.gameObject.SetActive(false);
        }
    }
}
