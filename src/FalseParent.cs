using UnityEngine;

//Lock another element to its transform (Does not function as parent)
[ExecuteInEditMode]
public class FalseParent : MonoBehaviour
{
    public RectTransform parent;
    public RectTransform child;

    public bool matchRotation;
    public bool matchSize;
    public bool matchPosition;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Both references must be set or Update throws each frame.
        if (matchRotation && child.rotation != parent.rotation)
        {
            child.rotation = parent.rotation;
        }

        if (matchSize && child.sizeDelta != parent.sizeDelta)
        {
            child.sizeDelta = parent.sizeDelta;
        }

        // World position, so the child follows even under a different hierarchy.
        if (matchPosition && child.position != parent.position)
        {
            child.position = parent.position;
        }
    }
}
