/*
 * A trigger that destroys hand projectiles and spawned snowflakes when they enter it. Objects are
 * matched by their exact instantiated names, and all other objects pass through.
 */
using UnityEngine;

public class ProjectileDetect : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.name == "Projectile Hand(Clone)" || other.gameObject.name == "Projectile Hand Money(Clone)")
        {
            Destroy(other.gameObject);
        }

        // Only names ending in "(Clone)" match, so snowflake objects placed directly in the scene
        // are left alone.
        if (other.gameObject.name == "snowflake clean 1(Clone)" || other.gameObject.name == "snowflake clean 2(Clone)" || other.gameObject.name == "snowflake clean 3(Clone)" || other.gameObject.name == "snowflake clean 4(Clone)" || other.gameObject.name == "snowflake clean 5(Clone)" || other.gameObject.name == "snowflake clean 6(Clone)" || other.gameObject.name == "snowflake clean 7(Clone)")
        {
            Destroy(other.gameObject);
        }
    }
}
