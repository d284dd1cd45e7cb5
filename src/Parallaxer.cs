/*
 * Slides the object sideways against the mouse while TargetCamera is within CameraRange, giving a
 * parallax shift scaled by depth.
 */
using UnityEngine;

public class Parallaxer : MonoBehaviour {

    public GameObject TargetCamera;
    Vector3 cursor;
    float outputx;
    float locky;
    float CameraDistance;
    public float depth = 1f;
    float speed = 1000f;
    public float CameraRange = 15f;


    void Update () {
        CameraDistance = Vector3.Distance(transform.position, TargetCamera.transform.position);
        print(CameraDistance);
        if (CameraDistance <= CameraRange)
        {
            cursor = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            locky = TargetCamera.transform.position.y;
            cursor.z = transform.position.z;
            cursor.y = locky;

            // The target x mirrors the cursor about the camera, times depth. Camera at x 0, cursor
            // at x 2 and depth 1 give -2, and depth 0.5 gives -1. The y follows the camera and z
            // stays the object's own.
            outputx = TargetCamera.transform.position.x - cursor.x;
            outputx = outputx*depth;

            cursor.x = TargetCamera.transform.position.x + outputx;

            // Moves at most speed times deltaTime units per frame.
            transform.position = Vector3.MoveTowards(transform.position, cursor, (speed * Time.deltaTime));
        }
    }
}
