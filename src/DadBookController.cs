/*
 * Builds a news feed of post objects, and switches which of three pages is visible. On Start it
 * reads posts from an XML file under StreamingAssets and then adds five fixed posts. For each post
 * it clones the `dadbookPost` prefab under `newsPageContent` and fills it through
 * `DadBookPost.SetUpPost`. `FillPosts` and `ReadXML` are two more XML readers, and `Start` does
 * not call them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml;

public class DadBookController : MonoBehaviour
{
    public GameObject newsPage;
    public GameObject eventPage;
    public GameObject gamePage;
    /// <summary>
    /// Prefab cloned once per post. It must have the child objects that `SetUpPost` looks up by
    /// path.
    /// </summary>
    public DadBookPost dadbookPost;
    public Transform newsPageContent;

    /// <summary>
    /// Path relative to StreamingAssets, which a build copies as it is, read directly from disk
    /// rather than through Resources.
    /// </summary>
    private string xmlPath = "DadBook/test.xml";

    // Use this for initialization
    void Start()
    {
        // The XML posts are added before the fixed posts, so they come first in the feed's sibling
        // order.
        FillPosts2();

        AddPost("Donald Badboy", "Cannery Row", "I hate bugs");
        AddPost("Ronald McDonald", "Scotland", "Love my new chicken sandy");
        AddPost("John Cuckington", "Tiki Tiki Tiki Tiki Room", "I had too much punch!");
        AddPost("Rick McGurk", "Cannery Row", "Wow there sure are a lot of bugs around here. I don't really mind them but someone should fix this.");
        AddPost("Donald Badboy", "Cannery Row", "Please send help");


    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Shows exactly one page for "news", "events" or "games". Any other string leaves every page
    /// as it was.
    /// </summary>
    public void NavigateToNewSection(string location)
    {
        Debug.Log("Navigating to New view");
        if (location == "news")
        {
            newsPage.SetActive(true);
            eventPage.SetActive(false);
            gamePage.SetActive(false);
        }
        else if (location == "events")
        {
            newsPage.SetActive(false);
            eventPage.SetActive(true);
            gamePage.SetActive(false);
        }
        else if (location == "games")
        {
            newsPage.SetActive(false);
            eventPage.SetActive(false);
            gamePage.SetActive(true);
        }


    }

    /// <summary>
    /// An empty `picture`, or a null one from a missing XML attribute, makes the post hide its
    /// image.
    /// </summary>
    void AddPost(string name, string location, string body, string picture="")
    {
        DadBookPost post = Instantiate(dadbookPost);
        // Assigning `parent` keeps the clone's world scale, so the next line resets its local
        // scale to one under the feed content.
        post.transform.parent = newsPageContent;
        post.transform.localScale = Vector3.one;

        post.SetUpPost(name, location, body, picture);
    }

    /// <summary>
    /// Streams the XML once from start to end. Each `post` start element becomes one feed post, and
    /// every node type it meets is logged.
    /// </summary>
    public void FillPosts2()
    {
        XmlReaderSettings settings = new XmlReaderSettings();
        using XmlReader reader = XmlReader.Create(Application.streamingAssetsPath + "/" + xmlPath, settings);

        while (reader.Read())
        {
            switch (reader.NodeType)
            {
                case XmlNodeType.Element:
                    
                    if(reader.IsStartElement("post")) {
                        //read attributes
                        string name = reader["by"];
                        string location = reader["location"];
                        string picture = reader["image"];
                        // The `by`, `location` and `image` attributes map to the post's name,
                        // location and picture. An attribute that is absent reads as null.
                        string likes = reader["likes"];
                        //go into text node and read value
                        reader.Read();

                        // The `Read()` call above moved the reader to the node after the start
                        // tag, so `Value` here is the post's body text.
                        string text = reader.Value;
                        AddPost(name, location, text, picture);
                    }

                    // This log runs after that inner `Read()`. For a post it prints the name of
                    // the text node, not "post". The text node is already consumed, so the Text
                    // case below never logs a post body.
                    Debug.LogFormat("ELEMENT:<{0}>", reader.Name);
                    break;
                case XmlNodeType.Text:
                    Debug.LogFormat("TEXT: "+reader.Value);
                    break;
                case XmlNodeType.ProcessingInstruction:
                    Debug.LogFormat("<?{0} {1}?>", reader.Name, reader.Value);
                    break;
                case XmlNodeType.EndElement:
                    Debug.LogFormat("END</{0}>", reader.Name);
                    break;
            }
        }
    }
    /// <summary>
    /// Reads the same file a second way, adding a post for each `post` start element with the fixed
    /// location "Location".
    /// </summary>
    public void FillPosts()
    {
        using XmlReader reader = XmlReader.Create(Application.streamingAssetsPath + "/" + xmlPath);
        
        while (reader.Read())
        {
            if (reader.IsStartElement())
            {
                string elementType = reader.Name;
                switch (elementType)
                {
                    case "post":

                        Debug.Log(reader.Value);
                        AddPost(reader["by"], "Location", reader.Value);
                        break;
                    default:
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Reads a fixed project-relative file rather than StreamingAssets. It logs the `character` and
    /// `text` attributes of each `Say` element and skips `block` elements.
    /// </summary>
    public void ReadXML()
    {
        using XmlReader reader = XmlReader.Create("Assets/FungusExamples/Compiler/testMe.xml");

        while (reader.Read())
        {
            if (reader.IsStartElement())
            {
                //return only when you have START tag  
                switch (reader.Name)
                {
                    case "block":
                        break;
                    case "Say":
                        Debug.Log("say: " + reader["character"] + " text: " + reader["text"]); //read attributes
                        break;
                }
            }
        }
    }
}
