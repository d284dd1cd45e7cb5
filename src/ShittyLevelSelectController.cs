/*
 * Runs a level-select screen made of a grid of dad thumbnails, a profile page with bio, hearts and
 * quiz answers, and the step that starts a date. Start builds the bio table and caches the date
 * history. goToProfile records the chosen thumbnail, expands it, broadcasts a shrink to the others
 * and fills the profile. closeProfile reverses those steps and also runs on the Cancel button.
 * MessageDad reads currentDad, so it needs a profile to be open. After a level load, a save can be
 * deferred to the end of the frame, depending on the game state's autoSave flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class ShittyLevelSelectController : MonoBehaviour {

    public ShittyLevelButton buttonPrefab;

    public Transform buttonLocation;

    DateHistory dateHistory;

    [Header("sections")]
    public Animator profilePage;
    public GameObject thumbs;

    [Header("navigation")]
    [SerializeField]
    GameObject thumbsDefaultSelect;
    GameObject profileDefaultSelect;

    [SerializeField]
    ModalMenu finalDatePrompt;

    // PROFILE PAGE

    Dictionary<string, DadBio> dadBios;

    /// <summary>
    /// answers must hold at least as many entries as profileAnswers has text fields. Every bio
    /// built below has eight.
    /// </summary>
    public struct DadBio {
        public string name;
        public string fullName;
        public string bio;
        public string[] answers;
    }

    [Header("profile info")]
    public HeartsMonitor hearts;
    public ScrollRect profileScroll;

    public MatchText profileName;
    public Text profileBio;
    public Text[] profileAnswers;

    /// <summary>
    /// Null whenever no profile is open, and closeProfile uses that as its guard.
    /// </summary>
    DadThumbnailBehavior currentDad;

    // Start is called before the first frame update
    void Start()
    {
        setupDadBios();
        dateHistory = MainGameController.Instance.currentGameState.dateHistory;
    }

    protected virtual void OnLevelWasLoaded(int level) {
        // The save runs one frame-end later, and only when the current game state's autoSave flag
        // is false.
        if (!MainGameController.Instance.currentGameState.autoSave) {
            StartCoroutine(autoSaveEOF());
        }
    }

    private void Update() {
        // closeProfile does nothing when no profile is open, so extra Cancel presses are harmless.
        if (Input.GetButtonUp("Cancel")) {
            closeProfile();
        }
    }

    IEnumerator autoSaveEOF() {
        yield return new WaitForEndOfFrame();
        DadbookAutoSave();
    }

    void DadbookAutoSave() {
        MainGameController.Instance.Save(true);
    }

    public void MessageDad(bool prompt) {
        // The count comes fresh from the game state, not from the cached dateHistory. Example: if
        // it returns 3 and prompt is true, the finalDatePrompt modal opens instead of a date. Any
        // other count, or prompt false, starts the date at once.
        int dateNumber = MainGameController.Instance.currentGameState.dateHistory.CalculateDatesForDad(currentDad.dadName);
        if (dateNumber == 3 && prompt != false) {
            finalDatePrompt.gameObject.SetActive(true);
        } else {
            MainGameController.Instance.StartNewDate(currentDad.dadName);
        }
    }

    void MessageSidequest() {

    }

    public void goToProfile(DadThumbnailBehavior thumb) {

        currentDad = thumb;

        thumb.setExpand(true);
        // BroadcastMessage calls the named method on every component of thumbs and its children,
        // passing the dad name so receivers can tell the chosen one apart.
        thumbs.BroadcastMessage("shrinkIfNotDad", currentDad.dadName);
        profilePage.gameObject.SetActive(true);

        hearts.SetHearts(thumb.dadName);
        // The thumbnail's dadName must match a dictionary key exactly, including case, or
        // KeyNotFoundException is thrown.
        profileBio.text = dadBios[thumb.dadName].bio;
        profileName.setText(dadBios[thumb.dadName].fullName);

        // A value of 1 scrolls the profile back to the top each time it opens.
        profileScroll.verticalNormalizedPosition = 1.0f;

        // The loop runs over the text fields, not over the answers. More than eight fields would
        // index past the end of an answers array, and fewer leaves the later answers unshown.
        for(int i = 0; i < profileAnswers.Length; i ++) {
            profileAnswers[i].text = dadBios[thumb.dadName].answers[i];
        }

        thumbsDefaultSelect.SetActive(false);
    }

    public void closeProfile() {
        if(currentDad != null) {
            currentDad.setExpand(false);
            thumbs.BroadcastMessage("growIfNotDad", currentDad.dadName);
            // Fires a trigger rather than calling SetActive(false), unlike the direct activation
            // in goToProfile.
            profilePage.SetTrigger("Close");
            // Cleared last so the guard above skips any repeat call.
            currentDad = null;

            thumbsDefaultSelect.SetActive(true);
        }        
    }

// PROFILE TEMP
    void setupDadBios() {
        // Each local DadBio below assigns all four fields before it is added, because C# requires
        // definite assignment of a local struct before it is passed on.
        dadBios = new Dictionary<string, DadBio>();

        DadBio craig;
        craig.name = "Craig";
        craig.fullName = "Craig Cahn";
        craig.bio = "Dad of three, business entrepreneur, and fitness enthusiast. Juggling work, family, and fitness is a tough gig, but someone’s gotta do it!";
        craig.answers = new string[8];
        craig.answers[0] = "Get one last, good cardio session in";
        craig.answers[1] = "A box of energy bars";
        craig.answers[2] = "a sub six-minute mile";
        craig.answers[3] = "beer pong world champion";
        craig.answers[4] = "Buddy cop movies forever";
        craig.answers[5] = "scaling a huge, dangerous mountain for fun";
        craig.answers[6] = "an extra tube of energy gel";
        craig.answers[7] = "My mile time used to be so good. What happened. Have I peaked?";

        DadBio mat;
        mat.name = "Mat";
        mat.fullName = "Mat Sella";
        mat.bio = "Avid music enthusiast, passionate coffee drinker. You can find me most days selling bean juice over at the Coffee Spoon or hanging out at the park with my amazing daughter. Hit me up about 80s No-wave music.";
        mat.answers = new string[8];
        mat.answers[0] = "Perfect my cold brew setup. One drip at a time, baby";
        mat.answers[1] = "fine tunes to pass the days away";
        mat.answers[2] = "multi-instrumentalism";
        mat.answers[3] = "a barista, weirdly enough";
        mat.answers[4] = "shit with subtitles";
        mat.answers[5] = "we go to the animal shelter and seriously consider adopting a cat";
        mat.answers[6] = "my headphones. Both in-ear and over-ear, just in case";
        mat.answers[7] = "Where did writing commas into song titles come from and where did it go? Did we all just agree that it’s a bad idea?";

        DadBio brian;
        brian.name = "Brian";
        brian.fullName = "Brian Harding";
        brian.bio = "Hey! I’m Brian! I spend most of my days hanging out with my awesome daughter and thinking up new ways to grill things. If you like fishing then we’ll get along!";
        brian.answers = new string[8];
        brian.answers[0] = "See just how slowly I can cook a piece of brisket";
        brian.answers[1] = "my fishing pole";
        brian.answers[2] = "a keen understanding of steak cuts";
        brian.answers[3] = "fireman";
        brian.answers[4] = "romantic comedies";
        brian.answers[5] = "deck-building";
        brian.answers[6] = "my portable fishing pole";
        brian.answers[7] = "how my daughter is smarter than I am";

        DadBio robert;
        robert.name = "Robert";
        robert.fullName = "Robert Small";
        robert.bio = "when the internet gains sentience and decides to destroy us all you know it’ll use this information against us, right";
        robert.answers = new string[8];
        robert.answers[0] = "make a deal in an alleyway. Have it go badly. Who’s the cop? Was it giacomo? I trusted giacomo";
        robert.answers[1] = "gun";
        robert.answers[2] = "don’t talk to me";
        robert.answers[3] = "grifter";
        robert.answers[4] = "italian neo-realism";
        robert.answers[5] = "grave robbing";
        robert.answers[6] = "at least four knives";
        robert.answers[7] = "you ever really look into a rabid animals eyes";

        DadBio damien;
        damien.name = "Damien";
        damien.fullName = "Damien Bloodmarch";
        damien.bio = "How do you do? I have finally decided to join this “Information Superhighway.” I’m not entirely sure how this works, but I will try my best to understand. I love long strolls through graveyards and spending time with my son. If you would ever like to chat about the latest in Victorian fashion, the inevitability of our own demise, or black cats, please send me a letter!";
        damien.answers = new string[8];
        damien.answers[0] = "Listen to true crime podcasts while I taxidermy my newest specimens";
        damien.answers[1] = "a coffin";
        damien.answers[2] = "pronouncing “bosom” correctly";
        damien.answers[3] = "a bat";
        damien.answers[4] = "foreign arthouse horror";
        damien.answers[5] = "It’s night. We are at an industrial darkwave club in Berlin. The music drums to the beat of our hearts";
        damien.answers[6] = "an upside-down cross";
        damien.answers[7] = "mortality salience";

        DadBio hugo;
        hugo.name = "Hugo";
        hugo.fullName = "Hugo Vega";
        hugo.bio = "Middle school teacher. High school teacher. Writer of scholarly articles on 18th century literature for various esteemed publications. If you’re on here to tell me that my son put a cherry bomb in your trash, I know and I’m sorry.";
        hugo.answers = new string[8];
        hugo.answers[0] = "Brew some strong tea and paint my miniatures";
        hugo.answers[1] = "A Remembrance of Things Past by Marcel Proust";
        hugo.answers[2] = "Muscles";
        hugo.answers[3] = "Movie star";
        hugo.answers[4] = "Documentaries on art history";
        hugo.answers[5] = "Each of us read a different book on opposite sides of the couch in comfortable silence";
        hugo.answers[6] = "My glasses. Actually i forget them at home a lot";
        hugo.answers[7] = "I worry that people who are against e-readers are more in love with the idea of books than actually reading them";

        DadBio joseph;
        joseph.name = "Joseph";
        joseph.fullName = "Joseph Christiansen";
        joseph.bio = "Voted Maple Bay’s #1 Youth Minister for five years running. Living in my hometown with my beautiful wife and our four amazing kids. If I’m not in church you can catch me out on the open water, setting sail on the seas of adventure! I love playing guitar and crushing my kids at Candy Land.";
        joseph.answers = new string[8];
        joseph.answers[0] = "Lead the community in a fun mixer";
        joseph.answers[1] = "My six string";
        joseph.answers[2] = "My loving wife";
        joseph.answers[3] = "Ship captain";
        joseph.answers[4] = "Feel-good movies";
        joseph.answers[5] = "Lovely night on the town with my wife";
        joseph.answers[6] = "The good book";
        joseph.answers[7] = "How I can be a better man, husband, and father";

        // These keys must equal each thumbnail's dadName. Add throws on a duplicate key, so
        // calling this method twice on the same dictionary would fail.
        dadBios.Add("Craig", craig);
        dadBios.Add("Mat", mat);
        dadBios.Add("Brian", brian);
        dadBios.Add("Robert", robert);
        dadBios.Add("Damien", damien);
        dadBios.Add("Hugo", hugo);
        dadBios.Add("Joseph", joseph);
    }
}
