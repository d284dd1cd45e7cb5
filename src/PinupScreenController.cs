/*
 * Runs the pinup screen for the dad romanced in the current session. Awake builds a map from name
 * to sprite and material, reads the "RomancedDad" Fungus string to pick currentDad and records
 * that pinup as unlocked in the global save. Start then shows the matching sprite. The other
 * public methods set the background, play a hit sound, fade the music, let one keypress advance
 * the Animator and leave for the main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Fungus;

public class PinupScreenController : MonoBehaviour {

    public string currentDad;

    private Dictionary<string, DadPinup> pinupMap;

    [Header("Dad Pinups")]
    public Sprite BrianSprite;
    public Sprite CraigSprite;
    public Sprite DamienSprite;
    public Sprite HugoSprite;
    public Sprite JosephSprite;
    public Sprite MatSprite;
    public Sprite RobertSprite;

    [Header("Dad Materials")]
    public Material BrianBG;
    public Material CraigBG;
    public Material DamienBG;
    public Material HugoBG;
    public Material JosephBG;
    public Material MatBG;
    public Material RobertBG;

    [Header("Audio")]
    public AudioClip hitSFX;

    [Header("Scene Objects")]
    public Image background;
    public Image pinup;
    public AudioSource audio;

    bool canContinue;

    void Awake()
    {
        this.pinupMap = new Dictionary<string, DadPinup>();
        
        // Keys have to match the "RomancedDad" Fungus string exactly; any other name, such as
        // "Amanda", is shown as "Mat" below.
        this.pinupMap.Add("Brian", new DadPinup("Brian", this.BrianSprite, this.BrianBG));
        this.pinupMap.Add("Craig", new DadPinup("Craig", this.CraigSprite, this.CraigBG));
        this.pinupMap.Add("Damien", new DadPinup("Damien", this.DamienSprite, this.DamienBG));
        this.pinupMap.Add("Hugo", new DadPinup("Hugo", this.HugoSprite, this.HugoBG));
        this.pinupMap.Add("Joseph", new DadPinup("Joseph", this.JosephSprite, this.JosephBG));
        this.pinupMap.Add("Mat", new DadPinup("Mat", this.MatSprite, this.MatBG));
        this.pinupMap.Add("Robert", new DadPinup("Robert", this.RobertSprite, this.RobertBG));

        //Romanced Dad
        if (SingletonDad<MainGameController>.Instance.currentGameState == null)
        {
            // With no session state, or no RomancedDad variable or one not in the map, the screen
            // shows "Mat".
            currentDad = "Mat";
        }
        else if(!SingletonDad<MainGameController>.Instance.currentGameState.stringFungusVars.ContainsKey("RomancedDad")
            || !this.pinupMap.ContainsKey(SingletonDad<MainGameController>.Instance.currentGameState.stringFungusVars["RomancedDad"]))
        {
            currentDad = "Mat";
        }
        else
        {
            currentDad = SingletonDad<MainGameController>.Instance.currentGameState.stringFungusVars["RomancedDad"];
        }
        
        //Unlock this pinup

        if (!SingletonDad<MainGameController>.Instance.GlobalSave.PortraitsUnlocked.Contains(currentDad))
        {
            SingletonDad<MainGameController>.Instance.GlobalSave.PortraitsUnlocked.Add(currentDad);
            SingletonDad<MainGameController>.Instance.SaveGlobalSave();
        }
        
    }

    void Start () {
        this.Init(currentDad);
    }

    /// <summary>
    /// dadIn must be a map key, or the lookup throws KeyNotFoundException. Start passes the value
    /// Awake chose, which is always a key.
    /// </summary>
    public void Init(string dadIn)
    {
        this.currentDad = dadIn;

        this.pinup.sprite = this.pinupMap[this.currentDad].pinup;
    }

    void Update()
    {
        // anyKeyDown is true only on the frame a key goes down, and canContinue is cleared at
        // once, so each AllowContinue lets exactly one press fire "Next".
        if (canContinue && Input.anyKeyDown)
        {
            GetComponent<Animator>().SetTrigger("Next");
            canContinue = false;
        }
    }

    public void setBackground()
    {
        // Shows the current dad's material and sets its _OffsetSpeed to (-0.01, 0.01).
        this.background.material = pinupMap[this.currentDad].bgMaterial;
        this.background.material.SetVector("_OffsetSpeed", new Vector4(-.01f, 0.01f, 0, 0));
    }

    public void AllowContinue()
    {
        canContinue = true;
    }

    public void PlayHit()
    {
        this.audio.PlayOneShot(this.hitSFX);
    }

    public void FadeMusicOut()
    {
        // Fades the music volume to 0 over 3 seconds, with no completion callback.
        FungusManager.Instance.MusicManager.SetAudioVolume(0f, 3f, null);
    }

    public void ExitScene()
    {
        // Resets Fungus music before swiping to "MainMenu".
        FungusManager.Instance.MusicManager.ResetMusic();
        SingletonPrefab<TransitionManager>.Instance.SwipeIn("MainMenu", true, string.Empty, 0, true);
    }

}

/// <summary>
/// Plain holder pairing a dad's name with that dad's pinup sprite and background material.
/// </summary>
public class DadPinup
{
    public Sprite pinup;
    public Material bgMaterial;
    public string name;

    public DadPinup(string nameIn, Sprite pinupIn, Material matIn)
    {
        this.pinup = pinupIn;
        this.bgMaterial = matIn;
        this.name = nameIn;
    }
}
