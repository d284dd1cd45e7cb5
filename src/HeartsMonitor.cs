/*
 * Shows one heart per past date with a dad, using the current game state's date history captured
 * in Awake.
 */
using UnityEngine;

public class HeartsMonitor : MonoBehaviour
{
    private DateHistory dateHistory;

    public GameObject[] hearts;

    // Use this for initialization
    void Awake ()
    {
        dateHistory = MainGameController.Instance.currentGameState.dateHistory;
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void SetHearts(string dadName)
    {
        // Subtracting one turns the next-date number into the past-date count. With 2 past dates,
        // hearts 0 and 1 show and the rest hide; counts beyond the array light them all.
        int number = dateHistory.CalculateDatesForDad(dadName) - 1;
        for (int i = 0; i < hearts.Length; i++)
        {
            if(i < number)
            {
                hearts[i].SetActive(true);
            }
            else
            {
                hearts[i].SetActive(false);
            }
        }
    }
}
