/*
 * Reads the dadsona skin tone from the current game state at start and applies it as the color of
 * the skinTone0 material.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

// custom skin
public class customCharSkinController : MonoBehaviour
{
    public Material skinTone0;
    public Material playerSkinTone;
    public int playerSkinToneNumber;


    void Start()
    {
        Color dadsonaSkinTone = SingletonDad<MainGameController>.Instance.currentGameState.dadsona.GetSkinTone();

        // Changes the material itself, so every renderer sharing skinTone0 shows this tone.
        skinTone0.color = dadsonaSkinTone;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
