/*
 * Cycles random trending topics through three text fields. Start fills the topic list and
 * schedules LaunchProjectile to run after 2 seconds and then every 3 seconds. Each call picks one
 * field and one topic at random.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrendingBox : MonoBehaviour
{
    public Text headline1;
    public Text headline2;
    public Text headline3;

    public string[] headlines;

    // Start is called before the first frame update
    void Start()
    {
        headlines = new string[] {
            "Burgers",
            "Being a Dad",
            "Puns",
            "Tom Clancey",
            "Dan Brown",
            "Tan Pants",
            "Van Halen",
            "Golfing",
            "Frolfing",
            "Building Things",
            "World War Z",
            "NCIS",
            "What is Gina cooking?"
        };

        // InvokeRepeating finds the method by its string name, so renaming LaunchProjectile
        // silently stops the updates.
        InvokeRepeating("LaunchProjectile", 2.0f, 3.0f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void LaunchProjectile() {
        // Integer Random.Range excludes the maximum, so this gives 1, 2 or 3 and each field is
        // equally likely.
        int which = Random.Range(1, 4);
        // Gives an index from 0 to Length - 1. Nothing prevents the same topic from appearing in
        // two fields.
        int v = Random.Range(0, headlines.Length);

        if (which == 1) {
            headline1.text = headlines[v];
        } else if (which == 2) {
            headline2.text = headlines[v];
        } else {
            headline3.text = headlines[v];
        }
    }
}
