using UnityEngine;
using System;

/// <summary>
/// A serializanle Quaternion for saving player game states
/// </summary>
[Serializable]
public struct SerializableQuaternion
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
    /// The w value 
    /// </summary>
    public float w;

    /// <summary>
    /// Constructor 
    /// </summary>
    public SerializableQuaternion(float rX, float rY, float rZ, float rW)
    {
        // Components are copied in x, y, z, w order, the same order as Unity's Quaternion
        // constructor, so a round trip keeps the rotation.
        x = rX;
        y = rY;
        z = rZ;
        w = rW;
    }

    /// <summary>
    /// Converts the quaternion to.a string
    /// </summary>
    /// <returns>quaternion as a string</returns>
    public override string ToString()
    {
        return String.Format("[{0}, {1}, {2}, {3}]", x, y, z, w);
    }

    /// <summary>
    /// Conversion to/from operators
    /// </summary>
    public static implicit operator Quaternion(SerializableQuaternion rValue)
    {
        return new Quaternion(rValue.x, rValue.y, rValue.z, rValue.w);
    }

    /// <summary>
    /// The implicit conversions let FungusGameState assign a transform.rotation directly and give
    /// it back to PanToPosition without a cast.
    /// </summary>
    public static implicit operator SerializableQuaternion(Quaternion rValue)
    {
        return new SerializableQuaternion(rValue.x, rValue.y, rValue.z, rValue.w);
    }
}
