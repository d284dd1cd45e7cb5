using UnityEngine;

public class LevelBoy : MonoBehaviour {
	public string TargetScene;
	// Use this for initialization
	void Start () {
		// Loads TargetScene as soon as this object starts, replacing the open scenes.
		Application.LoadLevel(TargetScene);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
