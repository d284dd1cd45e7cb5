using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds a dad name and date number label; no behaviour here.
/// </summary>
public class ShittyLevelButton : MonoBehaviour
{
    public Text dadname;
    public Text dateNumber;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
