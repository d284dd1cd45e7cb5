/*
 * Spawns snowflakes on a repeating coroutine while snowing is true. Update rerolls the prefab, an
 * x offset and the wait time every frame. makeSnow places the chosen prefab at its own position
 * shifted by that offset. Setting snowing false ends the loop after the current wait, and setting
 * it true again does not restart it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SnowMachine : MonoBehaviour {

    public GameObject[] snowflakes;
    private int randomFlake;
    private int randomFlake2;
    private int randomFlake3;

    public bool snowing = true;

    private float positionVariable;
    private float randomSnowInterval;


    // Use this for initialization
    void Start () {

        StartCoroutine(snowCoroutine());

    }
	
	// Update is called once per frame
	void Update () {
        randomFlake = Random.Range(0, snowflakes.Length);

        // The integer overload gives whole offsets from 0 to 12.
        positionVariable = Random.Range(0, 13);

        randomSnowInterval = Random.Range(1f, 2f);
    }

    IEnumerator snowCoroutine()
    {
        // Waits for the first Update to pick the flake, offset and interval.
        yield return null;
        while(snowing == true)
        {
            makeSnow();
            // The interval is read when each wait starts, so each gap is a fresh value between 1
            // and 2 seconds.
            yield return new WaitForSeconds(randomSnowInterval);
        }
    }

    public void makeSnow()
    {
        Instantiate(snowflakes[randomFlake], new Vector3(snowflakes[randomFlake].transform.position.x + positionVariable, snowflakes[randomFlake].transform.position.y, snowflakes[randomFlake].transform.position.z), Quaternion.identity);
    }
}
