/*
 * Plays particle and sound effects on a character's portrait when dialogue scripts award points or
 * emit stats. Awake subscribes to static events from the point and stat commands, and OnDestroy
 * removes the same handlers. Start builds a profile that maps each stat name to one of four roles,
 * and it swaps the particle prefab fields for inactive copies under the stage canvas. Point events
 * for this character, and stat events while it is on stage, both end in the Play methods. These
 * move every effect to the portrait and start one timed coroutine per effect.
 */
using Fungus;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class DadStatListener : MonoBehaviour {
    private float SupportUp;
    private float SlutUp;

    [Header ("Dating Profile")]
    public DadStat DadPoints;
    public DadStat DaddyPoints;
    public DadStat MomPoints;
    public DadStat MommyPoints;

    [Header("Effects Settings")]
    public AudioClip goodSFX;
    public AudioClip daddySFX;
    public AudioClip badSFX;
    public ParticleSystem GoodDaddyParticles;
    public ParticleSystem BadDaddyParticles;
    public ParticleSystem ThirstyParticles;
    public ParticleSystem EggplantParticles;

    public Transform canvas;

    AudioSource source;
    Character character;

    /// <summary>
    /// Maps each of six stat names to "Dad", "Daddy", "Mom" or "Mommy", or to an empty string when
    /// no role points at it; CheckDadProfile switches on the value.
    /// </summary>
    private Dictionary<string, string> DadDatingProfile;
    /// <summary>
    /// True when this character is NormieDamien: point events named "Damien" then also reach it,
    /// and its effects play without sound.
    /// </summary>
    private bool IsNormieDamien;
    // The latest burst started on each particle object; only that one hides the object when it ends.
    private Dictionary<ParticleSystem, int> lastBurst = new Dictionary<ParticleSystem, int>();
    /// <summary>
    /// Counter that gives each PlayParticles run a unique, increasing id.
    /// </summary>
    private int bursts;
    // Use this for initialization
    void Start () {
        // Falls back to the first Canvas under the scene's Stage when none is assigned in the
        // inspector.
        if (canvas == null)
        {
            var stage = FindObjectOfType<Stage>();
            if (stage != null)
            {
                canvas = stage.GetComponentInChildren<Canvas>().transform;
                

            }
        }

        // The prefabs are switched off before cloning, so each clone below also starts inactive;
        // PlayParticles turns a clone on only for a burst.
        GoodDaddyParticles.gameObject.SetActive(false);
        BadDaddyParticles.gameObject.SetActive(false);
        ThirstyParticles.gameObject.SetActive(false);
        EggplantParticles.gameObject.SetActive(false);


        // All six stat keys start empty, so CheckDadProfile finds a key for each of them even when
        // no role is assigned to it.
        DadDatingProfile = new Dictionary<string, string>();

        DadDatingProfile.Add("Support", string.Empty);
        DadDatingProfile.Add("Thirsty", string.Empty);
        DadDatingProfile.Add("Cool", string.Empty);
        DadDatingProfile.Add("Sarcasm", string.Empty);
        DadDatingProfile.Add("Wisdom", string.Empty);
        DadDatingProfile.Add("DadJoke", string.Empty);

        SetUpDatingProfile(
            DadPoints, 
            DaddyPoints, 
            MomPoints, 
            MommyPoints
        );

        // From here on the fields hold the scene copies parented to the canvas, with world
        // position kept, so every later call moves and toggles the clones rather than the assets.
        GoodDaddyParticles = Instantiate<ParticleSystem>(GoodDaddyParticles);
        GoodDaddyParticles.transform.SetParent(canvas, true);
        GoodDaddyParticles.transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);

        BadDaddyParticles = Instantiate<ParticleSystem>(BadDaddyParticles);
        BadDaddyParticles.transform.SetParent(canvas, true);
        BadDaddyParticles.transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);

        ThirstyParticles = Instantiate<ParticleSystem>(ThirstyParticles);
        ThirstyParticles.transform.SetParent(canvas, true);
        ThirstyParticles.transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);

        EggplantParticles = Instantiate<ParticleSystem>(EggplantParticles);
        EggplantParticles.transform.SetParent(canvas, true);
        EggplantParticles.transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);

        // Relies on Awake having set character, since Unity runs Awake before Start.
        IsNormieDamien = "NormieDamien" == character.name;
    }

    /// <summary>
    /// Writes each role into the entry named by its stat's "G" format string. A later line wins if
    /// two roles name the same stat: with Dad and Mom both on Wisdom, Wisdom maps to "Mom".
    /// </summary>
    void SetUpDatingProfile(DadStat _dadPoints, DadStat _daddyPoints, DadStat _momPoints, DadStat _mommyPoints)
    {
        DadDatingProfile[_dadPoints.ToString("G")] = "Dad";
        DadDatingProfile[_daddyPoints.ToString("G")] = "Daddy";
        DadDatingProfile[_momPoints.ToString("G")] = "Mom";
        DadDatingProfile[_mommyPoints.ToString("G")] = "Mommy";
    }

    void Update () {

	}

    void Awake()
    {
        // The events are static, so OnDestroy must remove these same handlers or the events would
        // keep calling a destroyed component.
        SubscribeToEvents();
        source = GetComponent<AudioSource>();
        character = GetComponent<Character>();
    }

    void OnDestroy()
    {
        UnsubscribeFromEvents();
    }

    void SubscribeToEvents()
    {
        EmitDadStat.DadStatEvent += GetStats;

        AddDad.DadPointsEvent += DadPointsListener;
        AddDaddy.DadPointsEvent += DadPointsListener;
        AddBad.DadPointsEvent += DadPointsListener;
        AddBaddy.DadPointsEvent += DadPointsListener;
        AddNad.DadPointsEvent += DadPointsListener;
    }

    void UnsubscribeFromEvents()
    {
        EmitDadStat.DadStatEvent -= GetStats;

        AddDad.DadPointsEvent -= DadPointsListener;
        AddDaddy.DadPointsEvent -= DadPointsListener;
        AddBad.DadPointsEvent -= DadPointsListener;
        AddBaddy.DadPointsEvent -= DadPointsListener;
        AddNad.DadPointsEvent -= DadPointsListener;
    }

    void DadPointsListener(string name, string pointType, int points)
    {

        // Without a portrait there is nowhere to place the effects, so the event is dropped.
        if (character.State == null || character.State.portraitImage == null)
        {
            Debug.Log("Dad point FX can't play cause the portrait wasn't set");
            return;
        }

        // Power grows with the size of the award in either sign and saturates at 20 points: 10 or
        // -10 gives 0.5, and 25 gives 1.
        float power = Mathf.Clamp01(Mathf.Abs((float)points) * 0.05f);
        bool forNormieDamien = (IsNormieDamien && name == "Damien");
        
        if (character.name == name || forNormieDamien) 
        {
            // Only these four types play anything; any other point type for this character is
            // ignored.
            if (pointType == "Bad" || pointType == "Baddy")
            {
                PlayBad(power);
            }
            else if (pointType == "Dad")
            { 
                PlayDadPoints(power);
            }
            else if (pointType == "Daddy")
            {
                PlayDaddyPoints(power);
            }
        }
    }

    bool MoveParticleSystems()
    {
        Debug.Log("Moving Particles");

        if( character.State == null || character.State.portraitImage == null)
        {
            return false;
        }

        // Keeps the portrait's local x and z but sets y to 0, so all four effects line up
        // horizontally with the portrait at the same height.
        Vector3 pos = character.State.portraitImage.rectTransform.localPosition;
        Vector3 newPos = new Vector3(pos.x, 0, pos.z);

        GoodDaddyParticles.transform.localPosition = newPos;
        ThirstyParticles.transform.localPosition = newPos;
        EggplantParticles.transform.localPosition = newPos;
        BadDaddyParticles.transform.localPosition = newPos;

        return true;
    }

    void PlayDaddyPoints(float power = 1f)
    {
        if (!MoveParticleSystems())
            return;

        // Daddy effects run at three quarters of the power, so 0.5 becomes 0.375 for the emission
        // rate.
        power *= .75f;

        StartCoroutine(PlayParticles(GoodDaddyParticles, power, 1.0f, 2.0f));
        StartCoroutine(PlayParticles(ThirstyParticles, power, .75f, 2.0f));
        StartCoroutine(PlayParticles(EggplantParticles, power, .75f, 2.0f));

        if (daddySFX != null & !IsNormieDamien)
        {
            source.PlayOneShot(daddySFX);
        }
    }

    void PlayDadPoints(float power = 1f)
    {
        if (!MoveParticleSystems())
            return;

        StartCoroutine(PlayParticles(GoodDaddyParticles, power, 1.0f, 2.0f));

        if (!IsNormieDamien)
        {
            source.PlayOneShot(goodSFX);
        }
    }

    void PlayBad(float power = 1.0f)
    {
        if (!MoveParticleSystems())
            return;

        // Size grows with power here: power 0.5 gives powerScale 1.0 and power 1 gives 1.25, which
        // PlayParticles turns into scales of 2.25 and 2.625.
        StartCoroutine(PlayParticles(BadDaddyParticles, power, (power*0.5f)+0.75f, 2.0f));

        if (!IsNormieDamien)
        {
            source.PlayOneShot(badSFX);
        }
    }

    IEnumerator PlayParticles(ParticleSystem _particles, float power = 1f, float powerScale = 1f, float time = 2)
    {
        yield return new WaitForEndOfFrame();

        // Turns the size factor into a uniform scale that replaces the 2.5 set in Start: 1.0 gives
        // 2.25, and 0.75 gives 1.875.
        float scale = powerScale * 1.5f + .75f;
        _particles.gameObject.transform.localScale = new Vector3(scale, scale, scale);

        // Disabling first means that an object left active by an earlier, still-running burst is
        // enabled again from off for this one.
        _particles.gameObject.SetActive(false);
        _particles.gameObject.SetActive(true);
        // Records this run as the newest on this object; assigning through the indexer adds the
        // key on first use.
        int burst = lastBurst[_particles] = ++bursts;
        var emission = _particles.emission;
        {

            var rate = emission.rateOverTime;
            rate.constant = 1;
            {
                // Emission follows power: power 0.5 gives 2.5, so 12.5 to 25 particles per second,
                // and power 0 still gives 2.5 to 5.
                var newRate = .5f+power*4;
                rate.constantMax = 10f * newRate;
                rate.constantMin = rate.constantMax * 0.5f;
                emission.rateOverTime = rate;
           
                yield return new WaitForSeconds(time);

            }
        }
        yield return new WaitForEndOfFrame();

        // If a newer burst started on this object while this one waited, that burst owns the
        // object and hides it when it ends; for example, run 3 leaves the object on when lastBurst
        // already holds 4.
        if (lastBurst[_particles] == burst)
            _particles.gameObject.SetActive(false);
    }

    bool OnStage()
    {
        // Being on stage needs a state whose position name does not contain "OS", with the
        // onScreen flag set; a null anywhere along the way counts as off stage.
        return character != null && character.State != null && character.State.position != null && !character.State.position.name.Contains("OS") && character.State.onScreen;

    }

    void CheckDadProfile(string stat)
    {
        // Throws KeyNotFoundException for a stat outside the six keys added in Start; keys left
        // empty match no case and play nothing.
        switch (DadDatingProfile[stat])
        {
            case "Dad":
                PlayDadPoints(1);
                break;

            case "Daddy":
                PlayDaddyPoints(1);
                break;

            case "Mom":
                // The Mom and Mommy roles both use the bad effect, at full power.
                PlayBad(1);
                break;

            case "Mommy":
                PlayBad(1);
                break;
        }
    }

    void GetStats(string stat)
    {
        bool onStage = OnStage();

        if (onStage)
        {
            CheckDadProfile(stat);
        }
    }

}
