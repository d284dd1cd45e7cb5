using UnityEngine;

public class WoodChipCatcher : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        // Matches only clone names of the three chip prefabs; renaming them stops the cleanup.
        if (other.gameObject.name == "wood chip 1(Clone)" || other.gameObject.name== "wood chip 2(Clone)" || other.gameObject.name == "wood chip 3(Clone)")
        {
            Destroy(other.gameObject);
        }
    }
}
