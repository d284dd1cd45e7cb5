/*
 * Component holding two positions and a settable flag, with empty overridable Start and Update
 * hooks.
 */
using UnityEngine;

public class LinkedSpawnedObject : MonoBehaviour 
{
	public Vector3 In;
	public Vector3 Out;
    public bool InOutSetup { get; set; }
	
	protected virtual void Start()
	{

	}
	
	protected virtual void Update () 
	{

	}
}
