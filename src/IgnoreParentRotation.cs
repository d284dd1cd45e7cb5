using UnityEngine;

[ExecuteInEditMode]
public class IgnoreParentRotation : MonoBehaviour
{
    public RectTransform rect;

    // Use this for initialization
    void Start ()
    {
        RectTransform rt = rect.GetComponent<RectTransform>();
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Runs every frame, in edit mode too. It pins rect 10 units below its parent's position
        // and never touches rotation.
        rect.position = new Vector3(rect.parent.position.x,rect.parent.position.y - 10, rect.parent.position.z);
	}
}
