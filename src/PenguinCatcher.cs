using UnityEngine;

public class PenguinCatcher : MonoBehaviour
{
    public GameFlow gameFlow;
    public Transform [] penguinHalfwaySpots;
    public int randomSpotNumber;
    public Transform selectedSpot;




    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        //pick a random spot for the penguin to go
        randomSpotNumber = Random.Range(0,penguinHalfwaySpots.Length);

    }

    //this is where the penguin gets away
    private void OnTriggerEnter2D(Collider2D other) {

        // spawned copies get "(Clone)" added to their name, so both names count
        if (other.gameObject.name == "Penguin(Clone)" || other.gameObject.name == "Penguin")
        {
            gameFlow.penguinEscaped();


            Destroy(other.gameObject);
        }

    }

//picks a random spot and stores it
//this is for the enemy script to call
public void pickHalwaysSpot()
{
    // int Random.Range leaves out the max, so index stays 0..Length-1; an empty array gives 0 and
    // indexing throws
    randomSpotNumber = Random.Range(0,penguinHalfwaySpots.Length);
    selectedSpot = penguinHalfwaySpots[randomSpotNumber].transform;
    


}





}
