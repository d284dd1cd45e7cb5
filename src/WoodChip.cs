using UnityEngine;

/// <summary>
/// Each spawned chip gets an upward impulse of 5 and a random sideways one of -5 to 6.
/// </summary>
public class WoodChip : MonoBehaviour
{

    Rigidbody chipRigid;

    float sway;

	// Use this for initialization
	void Start ()
    {
        sway = UnityEngine.Random.Range(-5f, 6f);
        chipRigid = gameObject.GetComponent<Rigidbody>();
        chipRigid.AddForce(new Vector3(sway, 5, 0), ForceMode.Impulse);

	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
