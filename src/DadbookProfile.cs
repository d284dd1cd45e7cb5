using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds references for a profile page; this class sets none of them itself.
/// </summary>
public class DadbookProfile : MonoBehaviour
{
    public Image profilePic;

    public Text aboutSection;
    public Text profileName;

    public Image[] photos;

    public DadBookPost[] timeline;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
