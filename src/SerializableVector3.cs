using UnityEngine;
using System;

/// <summary>
/// A serializanle Vector3 for saving player game states
/// </summary>
[Serializable]
public struct SerializableVector3
{
    /// <summary>
    /// The x value 
    /// </summary>
    public float x;

    /// <summary>
    /// The y value 
    /// </summary>
    public float y;

    /// <summary>
    /// The z value 
    /// </summary>
    public float z;

    /// <summary>
    /// Constructor 
    /// </summary>
    public SerializableVector3(float rX, float rY, float rZ)
    {
        // Plain float fields so the value survives serialization; the implicit operators below
        // convert to and from Vector3.
        x = rX;
        y = rY;
        z = rZ;
    }

    /// <summary>
    /// Converts the vector to a string
    /// </summary>
    /// <returns>vector as a string</returns>
    public override string ToString()
    {
        return String.Format("[{0}, {1}, {2}]", x, y, z);
    }

    /// <summary>
    /// Conversion to/from operators
    /// </summary>
    public static implicit operator Vector3(SerializableVector3 rValue)
    {
        return new Vector3(rValue.x, rValue.y, rValue.z);
    }

    /// <summary>
    /// Lets SaveCameraState assign transform.position straight to a SerializableVector3.
    /// </summary>
    public static implicit operator SerializableVector3(Vector3 rValue)
    {
        return new SerializableVector3(rValue.x, rValue.y, rValue.z);
    }
}
