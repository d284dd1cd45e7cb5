using UnityEngine;

public class FloorCleanup : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Sparks are only deactivated, not destroyed. Matching is by exact name.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "spark")
        {
            other.gameObject.SetActive(false);
            print("disable it");
        }
    }
}
