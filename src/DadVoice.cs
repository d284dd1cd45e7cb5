/*
 * Plays a random voice clip when a dialogue expression change names this character. Awake
 * subscribes to the static say and expression events. It then builds a table from expression to
 * clips, loading each folder that the game controller's voice map lists for this character, and
 * OnDestroy unsubscribes.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class DadVoice : MonoBehaviour
{
    Dictionary<string, AudioClip[]> emotionDictionary;
    AudioSource source;
    Fungus.Character character;

    private Dictionary<string, string> ExpressionToAudioMap;

    void Start()
    {
        source = GetComponent<AudioSource>();
    }

    void Awake()
    {
        SubscribeToEvents();
        source = GetComponent<AudioSource>();
        character = GetComponent<Fungus.Character>();
        BuildDictionary();
    }

    void OnDestroy()
    {
        UnsubscribeFromEvents();
    }

    void BuildDictionary()
    {
        string name = character.name;

        // Each map entry pairs an expression key with a folder name under this character's voice
        // directory.
        ExpressionToAudioMap = SingletonDad<MainGameController>.Instance.VoiceMap.GetExpressionMap(character.name);

        emotionDictionary = new Dictionary<string, AudioClip[]>();
        foreach (var item in ExpressionToAudioMap)
        {
            LoadResources(name, item.Key, item.Value);
        }
    }

    void LoadResources(string character, string emotion, string folder)
    {
        // Variant characters share another character's folders: NormieDamien and DamienNoOne load
        // from Damien, and MrVega loads from Hugo, so "NormieDamien" with folder f reads
        // Audio/Voices/Damien/f.
        if (character == "NormieDamien")
        {
            character = "Damien";
        }

        if (character == "DamienNoOne")
        {
            character = "Damien";
        }

        if(character == "MrVega")
        {
            character = "Hugo";
        }

        // Resources paths take '/' on every platform, so the parts are not joined with the
        // platform's separator.
        var path = "Audio/Voices";
        path = path + "/" + character;
        path = path + "/" + folder;

        // LoadAll returns every clip in that folder, or an empty array if there are none; a
        // repeated expression replaces the earlier array.
        var resource = Resources.LoadAll<AudioClip>(path);
        if (emotionDictionary.ContainsKey(emotion))
        {
            emotionDictionary[emotion] = resource;
        }
        else
        {
            emotionDictionary.Add(emotion, resource);
        }
    }
    void Update()
    {

    }

    void SubscribeToEvents()
    {
        Fungus.Say.SayDialogEvent += SayDialogCapture;
        Fungus.ExpressionChange.OnChangedEvent += FacialExpressionChangedListener;
    }

    void UnsubscribeFromEvents()
    {
        Fungus.Say.SayDialogEvent -= SayDialogCapture;
        Fungus.ExpressionChange.OnChangedEvent -= FacialExpressionChangedListener;
    }

    void SayDialogCapture(Fungus.Character _character, string _text)
    {
        if (this == null)
            return;
    }

    void FacialExpressionChangedListener(string _character, string _expression)
    {
        // Unity's == reports a destroyed component as null, so a static event that still reaches
        // this object after destruction stops here.
        if (this == null)
            return;

        // Matches on the displayed name text, while BuildDictionary chose the clip folders by the
        // object name.
        if (_character == character.NameText)
        {
            AudioClip[] resource = null;
            bool results = emotionDictionary.TryGetValue(_expression, out resource);
            if (results)
            {
                // Empty folders produce empty arrays, which are skipped rather than indexed.
                if (resource.Length > 0)
                {

                    // The int overload excludes its upper bound, so the index stays within 0 to
                    // Length-1.
                    int clipIndex = Random.Range(0, resource.Length);

                    var clip = resource[clipIndex];
                    if (clip != null)
                    {
                        source.PlayOneShot(clip);
                    }
                }
            }


        }
    }
}
