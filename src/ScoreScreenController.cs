/*
 * Builds and animates the end-of-date score screen. Start reads the current date from the
 * MainGameController singleton, creating a fallback Damien date when none exists. It then looks up
 * the dad's presentation options built by BuildOptions, picks six joke-stat labels, turns the date
 * total into a rank letter and fills scoresMap with normalized 0–1 values. Later calls such as
 * animateBar, AnimateCountScoreUp, AnimateCountTotalScore, setBadge and shakeBadge read those
 * values through shared string keys, so Start must run before them. Once ActivateEndListener is
 * called, the next key press hands the date back to the game controller.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using TMPro;

public class ScoreScreenController : MonoBehaviour
{
    public Image RankBG;
    public Text RankLetter;
    /// <summary>
    /// Normalized date total from Start, in 0–1; CountDown later adds whole point amounts onto it.
    /// </summary>
    float totalPoints;
    float dadPoints;
    float daddyPoints;
    float supportPoints;
    float thirstyPoints;
    float coolPoints;
    float sarcasmPoints;
    float wisdomPoints;
    float dadJokePoints;
    ScoreScreenOptions so;
	public Image HeadlinePortrait;
	public Image HeadlinePortraitImage;
    public Image HeadlinePortraitShadow;
	public Image background;
	public Material backgroundMat;
	/// <summary>
	/// Keyed by the exact DadName strings used in DateInfo; a name outside the seven added in
	/// BuildOptions makes the lookup in Start throw.
	/// </summary>
	Dictionary<string, ScoreScreenOptions> optionsMap;
	[Header("Dad Portraits")]
	public Sprite BrianSprite;
	public Sprite CraigSprite;
	public Sprite DamienSprite;
	public Sprite HugoSprite;
	public Sprite JosephSprite;
	public Sprite MatSprite;
	public Sprite RobertSprite;
	Dictionary<string, Sprite> portraitMap;
	[Header("Dad Materials")]
	public Material BrianBG;
	public Material CraigBG;
	public Material DamienBG;
	public Material HugoBG;
	public Material JosephBG;
	public Material MatBG;
	public Material RobertBG;
	public Material BrianRecolor;
	public Material CraigRecolor;
	public Material DamienRecolor;
	public Material HugoRecolor;
	public Material JosephRecolor;
	public Material MatRecolor;
	public Material RobertRecolor;
    [Header("Rank Data")]
    public Color[] rankColors;
    public Image badgeBacking;
    public Image badgeFill;
    public Text badgeText;
	public Text rankText;
	/// <summary>
	/// Ordered from lowest to highest rank, so the rank index doubles as an index into rankColors,
	/// which needs at least five entries.
	/// </summary>
	string[] rankLetters = { "D", "C", "B", "A", "S" };
    /// <summary>
    /// Overwritten in Start with a value from 0 to 4.
    /// </summary>
    int rank = 2;
	[Header("Scores")]
    public Image supportScoreBar;
    public Image thirstyScoreBar;
    public Image coolScoreBar;
    public Image sarcasmScoreBar;
    public Image wisdomScoreBar;
    public Image dadJokeScoreBar;
	public Text totalScoreText;
	public Text dadScoreText;
	public Text daddyScoreText;
	public Text[] jokeScoreTexts;
	/// <summary>
	/// Shared pool for the first two joke-stat slots; Start removes each pick from a copy of the
	/// indices, so the two labels never repeat.
	/// </summary>
	string[] generalJokeStats = {
        "GRILL",
        "FISCAL RESPONSIBILITY",
        "GOOFY",
        "DAD NAP",
        "HANDY",
        "#1 DAD",
        "CARGO SHORT",
        "DAD JOKE",
        "EMBARRASSED CHILD",
        "ANGRY ABOUT WEATHER",
        "TOUGH TALK",
        "POKER BUDDY",
        "TAPED SPORTS",
        "RECLINER",
        "MANDALS",
        "FLIP-UP SUNGLASSES",
        "DAD BAND",
        "ENERGY SAVING",
        "CELLPHONE HOLSTER",
        "BABY BOOMER",
        "PROUD PARENT",
        "GUN SAFETY",
        "RESPECT",
        "POTTIE HUMOR",
        "PROTECTIVE DAD",
        "DAD SNARK",
        "FAMILY FUN",
        "GRILL DAD",
        "FAMILY VACATION",
        "RELAX DAD",
        "BONDING",
        "HANDYMAN",
        "AUTOMOTIVE CARE",
        "BOWLING",
        "WOODWORKING",
        "WORTHWHILE HOBBY",
        "SINCERITY",
        "HISTORY CHANNEL",
        "FOOD CHANNEL",
        "HOME COOKING",
        "FRIENDSHIP"
    };
	/// <summary>
	/// These three maps share their keys ("support", "dadpoints", "total" and so on); a key passed
	/// to the animate methods must exist in scoresMap and in the map that method reads.
	/// </summary>
	Dictionary<string, Image> scoreBarsMap;
	Dictionary<string, float> scoresMap;
	Dictionary<string, Text> scoreNumbersMap;

	[Header("Audio")]
	AudioSource source;
	public AudioClip digitRotate;
	public AudioClip clearTheme;
	public AudioClip dateComplete;
	public AudioClip crash;
    public AudioClip[] dadRankVoices;

	/// <summary>
	/// Set by ActivateEndListener and cleared by Update on the first key press, so the date is
	/// handed back only once.
	/// </summary>
	bool animationFinished;
    [Header("Animation Objects")]
	public rectShake titleShaker;
	public rectShake[] badgeShaker;
	DateInfo dateInfo;
    DatePoints dateScore;

	// Use this for initialization
	void Start () {
        // Clears the music left over from the date scene before the score jingles play.
        Fungus.FungusManager.Instance.MusicManager.ResetMusic();
        // Must run before optionsMap is indexed further down.
        BuildOptions ();
		scoreBarsMap = new Dictionary<string, Image> ();
		scoreBarsMap.Add ("support", supportScoreBar);
		scoreBarsMap.Add ("thirsty", thirstyScoreBar);
		scoreBarsMap.Add ("cool", coolScoreBar);
		scoreBarsMap.Add ("sarcasm", sarcasmScoreBar);
		scoreBarsMap.Add ("wisdom", wisdomScoreBar);
		scoreBarsMap.Add ("dadjoke", dadJokeScoreBar);

		scoreNumbersMap = new Dictionary<string, Text> ();
        scoreNumbersMap.Add("dadpoints", dadScoreText);
        scoreNumbersMap.Add("daddypoints", daddyScoreText);
        scoreNumbersMap.Add("total", totalScoreText);

        // Without a date in progress, a sample Damien date 3 is built so the screen still has
        // data; its totals are random within half the clamp range, e.g. between -20 and 25.
        if (SingletonDad<MainGameController>.Instance.currentGameState.currentDadDate == null)
        {
            dateInfo = new DateInfo();
            dateInfo.DadName = "Damien";
            dateInfo.dateNumber = 3;
            int clampMin = -40;
            int clampMax = 50;
            dateInfo.SetMinMaxPoints(dateInfo.DadName, clampMin, clampMax);
            DatePoints dp = dateInfo.DateScores[dateInfo.DadName];
            dp.dadPoints = 12;
            dp.daddyPoints = 6;
            dp.totalDad = Mathf.RoundToInt(UnityEngine.Random.Range(clampMin / 2f, clampMax / 2f));
            dp.totalDaddy = Mathf.RoundToInt(UnityEngine.Random.Range(clampMin / 2f, clampMax / 2f));
            
            SingletonDad<MainGameController>.Instance.currentGameState.currentDadDate = dateInfo;
        }

        dateInfo = SingletonDad<MainGameController>.Instance.currentGameState.currentDadDate;
        // Tells the game controller the date is over before any scoring is read from dateInfo.
        SingletonDad<MainGameController>.Instance.FinishDate();
        so = optionsMap[dateInfo.DadName];
        // GetComponentsInChildren also returns the Image on HeadlinePortrait itself, so the root
        // and every child image get the dad's sprite.
        Image[] tempPortraitImages = HeadlinePortrait.GetComponentsInChildren<Image>();
        foreach (Image im in tempPortraitImages)
        {
            im.sprite = so.portraitSprite;
        }
        HeadlinePortrait.rectTransform.anchoredPosition = so.portraitOffset;

        int[] jokeStatArray = new int[6];
        List<int> indicies = new List<int>(generalJokeStats.Length);
        for (int i = 0; i < generalJokeStats.Length; i++)
        {
            indicies.Add(i);
        }
        
        // Slots 0–1 come from the general pool, slots 2–3 from the dad's list 0 and slots 4–5 from
        // the list at dateNumber; jokeScoreTexts needs at least six entries, and each pool must
        // hold enough labels for its draws.
        for (int i = 0; i < jokeStatArray.Length; i++)
        {
            if (i < 2)
            {
                int randomIndex = UnityEngine.Random.Range(0, indicies.Count);
                jokeStatArray[i] = indicies[randomIndex];
                indicies.RemoveAt(randomIndex);
                jokeScoreTexts[i].text = generalJokeStats[jokeStatArray[i]];
            } else if (i < 4)
            {
                int randomIndex = UnityEngine.Random.Range(0, so.jokeStats[0].Count);
                string jokeStat = so.jokeStats[0][randomIndex];
                // Removing the pick prevents the same label twice from one list; the lists are
                // rebuilt by BuildOptions each time Start runs.
                so.jokeStats[0].RemoveAt(randomIndex);
                jokeScoreTexts[i].text = jokeStat;
            } else
            {
                // dateNumber indexes the dad's four-entry joke array, so it must be 0 to 3; with 0
                // all four dad slots draw from the same list.
                int randomIndex = UnityEngine.Random.Range(0, so.jokeStats[dateInfo.dateNumber].Count);
                string jokeStat = so.jokeStats[dateInfo.dateNumber][randomIndex];
                so.jokeStats[dateInfo.dateNumber].RemoveAt(randomIndex);
                jokeScoreTexts[i].text = jokeStat;
            }
        }

		Utils.LogStringToObjDictionary<DatePoints> (dateInfo.DateScores);
        dateScore = dateInfo.DateScores[dateInfo.DadName];
        Debug.Log(dateScore);
        Debug.Log("min " + dateScore.totalMin);
        Debug.Log("max " + dateScore.totalMax);
        Debug.Log("date total " + dateScore.GetDateTotal);
        // The date total is placed between the date's min and max as a 0–1 fraction, clamped at
        // the ends.
        totalPoints = Mathfx.clampedMap(dateScore.GetDateTotal, dateScore.totalMin, dateScore.totalMax, 0, 1);
        Debug.Log("total points " + totalPoints);
        // The fraction is stretched over rank indices 0–4; for example 0.6 becomes about 2.4,
        // which rounds to index 2, "B". Mathf.RoundToInt sends exact halves to the even integer,
        // so 2.5 also gives 2.
        float mappedRank = Mathfx.clampedMap(totalPoints, 0, 1, 0, rankLetters.Length - 1);
        Debug.Log("mapped rank " + mappedRank);
        rank = Mathf.RoundToInt(mappedRank);
        Debug.Log("rank " + rank);

        // Dad and daddy points are each shown as a share of the date's total tally.
        dadPoints = Mathfx.clampedMap(dateScore.dadPoints, 0, dateScore.GetTotalTally, 0, 1);
        Debug.Log("dadPoints: " + dadPoints);
        daddyPoints = Mathfx.clampedMap(dateScore.daddyPoints, 0, dateScore.GetTotalTally, 0, 1);
        Debug.Log("daddyPoints: " + daddyPoints);
        // The six trait bars are random and do not come from the date data.
        supportPoints = UnityEngine.Random.Range(0f, 1f);
        thirstyPoints = UnityEngine.Random.Range(0f, 1f);
        coolPoints = UnityEngine.Random.Range(0f, 1f);
        sarcasmPoints = UnityEngine.Random.Range(0f, 1f);
        wisdomPoints = UnityEngine.Random.Range(0f, 1f);
        dadJokePoints = UnityEngine.Random.Range(0f, 1f);
        scoresMap = new Dictionary<string, float>();
        scoresMap.Add("support", supportPoints);
        scoresMap.Add("thirsty", thirstyPoints);
        scoresMap.Add("cool", coolPoints);
        scoresMap.Add("sarcasm", sarcasmPoints);
        scoresMap.Add("wisdom", wisdomPoints);
        scoresMap.Add("dadjoke", dadJokePoints);
        scoresMap.Add("dadpoints", dadPoints);
        scoresMap.Add("daddypoints", daddyPoints);
        scoresMap.Add("total", totalPoints);
        // The clips depend on the rank just computed, so this has to come after it.
        LoadVoiceClips(dateInfo.DadName, rankLetters[rank]);
	}

    void LoadVoiceClips(string dadName, string rankIn)
    {
        // Resolves to a Resources folder of the form Audio/Voices/<dad>/DateEnd/<rank letter>;
        // every clip in it is loaded.
        string ap = Utils.CombinePath(new string[] {"Audio", "Voices", dadName, "DateEnd", rankIn });
        dadRankVoices = Resources.LoadAll<AudioClip>(ap);
    }

    public void PlayVoiceClip()
    {
        // Expects Start to have loaded at least one clip into dadRankVoices.
        int randomClipNumber = UnityEngine.Random.Range(0, dadRankVoices.Length);
        source.PlayOneShot(dadRankVoices[randomClipNumber]);
    }

    void Init(DateInfo newScore)
    {

    }

    /// <summary>
    /// Each dad gets four joke lists: index 0 for any date and 1–3 for the matching date number,
    /// plus a portrait offset and background and recolor materials. The dictionary keys must match
    /// DadName exactly.
    /// </summary>
    void BuildOptions()
    {
        List<string>[] brianJokes = new List<string>[4];
        brianJokes[0] = new List<string> { "RIVALRY", "BEARD", "BELLY LAUGH", "BEAR HUGS", "HAWAIIAN SHIRT", "LAWNCARE", "COMPETITION"};
        brianJokes[1] = new List<string> { "MINIGOLF", "PIRATE", "YO HO HO", "TIKI" };
        brianJokes[2] = new List<string> { "BOAT", "OUTDOORS", "CORGI", "SHIRTLESS", "TROUT", "BUGS", "CAR NAP", "FATHER/DAUGHTER TIME", "FISH", "BASS", "FISHING"  };
        brianJokes[3] = new List<string> { "WORD JUMBLE", "FERRIS WHEEL", "RACOONS", "BRIAN", "FISH BRIAN", "LOG FLUME", "CARNIVAL", "SKEE BALL", "FRIENDSHIP" };
        List<string>[] craigJokes = new List<string>[4];
        craigJokes[0] = new List<string> { "RUN", "MARINARA", "BABY", "TWINS", "SPORTS", "BRO", "DUDE" };
        craigJokes[1] = new List<string> { "THIRSTY", "COACH", "PINBALL", "CATCH", "SOFTBALL" };
        craigJokes[2] = new List<string> { "THIRSTY", "MURDER SPRINT", "JOG", "CAPYBARA", "VIVISECTION", "BRUNCH", "GRIMY", "BOUGIE", "CRANKY", "DRY HEAVE", "RUNNER'S HIGH", "TIRED", "DAD BOD", "DETECTIVE", "BROTECTIVE", "GOOD COP", "BAD COP"  };
        craigJokes[3] = new List<string> { "CAMPING", "WATERFALL", "ENCOURAGEMENT", "CANNONBALL", "SPLASH", "OUTDOORSY", "BUTT TREE", "TENT", "HIKE" };
        List<string>[] damienJokes = new List<string>[4];
        damienJokes[0] = new List<string> { "GOTH", "BAT", "VICTORIAN", "EDWARDIAN", "FANG", "OJOUSAMA", "DARKNESS" };
        damienJokes[1] = new List<string> { "AFTERNOON TEA", "POE", "BASEMENT", "AMONTILLADO" };
        damienJokes[2] = new List<string> { "CEMETERY", "ROM COM", "BLOOD", "VAMPIRE", "DOG", "HORROR" };
        damienJokes[3] = new List<string> { "MAP", "DOG", "DUCHESS", "ERNEST", "WEREWOLF", "DEATH ANXIETY" };
        List<string>[] hugoJokes = new List<string>[4];
        hugoJokes[0] = new List<string> { "HEMINGWAY", "YOUTH", "COLIN", "MUSTACHE", "TWEED", "CONFIDENCE" };
        hugoJokes[1] = new List<string> { "AQUARIUM", "FISH", "MIDDLE SCHOOL", "BRIBE", "GOOD COP", "BAD COP", "THEFT", "SEAHORSE", "WATER", "TOUCH TANK", "CHAPERONE", "CLAM CHOWDER"  };
        hugoJokes[2] = new List<string> { "CHEESE", "MANCHEGO", "TRIVIA", "HAVARTI", "BRIE", "CHEDDAR", "CHARCUTERIE", "SMART", "INTELLECTUAL"  };
        hugoJokes[3] = new List<string> { "WRESTLING", "SMARK", "TOP ROPE", "STADIUM", "FLEX", "PIN", "SPANDEX", "LUCHADOR", "SNEAK", "SUBMISSION"  };
        List<string>[] josephJokes = new List<string>[4];
        josephJokes[0] = new List<string> { "KICKFLIP", "DAD JOKE", "YOUTH", "LEADERSHIP", "PRAYER", "RELATABILITY", "COOL", "SORDID PAST"  };
        josephJokes[1] = new List<string> { "BAKING", "FATHERHOOD", "BROWNIE", "TEMPTATION", "MARY", "SALESMANSHIP" };
        josephJokes[2] = new List<string> { "DANCING", "MARGARITAS", "SALT SHAKERS", "MIXER", "CRYING", "RADIOHEAD" };
        josephJokes[3] = new List<string> { "BOAT", "WHALES", "COAST GUARD", "YACHT", "SALT SHAKERS", "RADIO"  };
        List<string>[] matJokes = new List<string>[4];
        matJokes[0] = new List<string> { "COOL", "SKA", "BAND PUNS", "GRUNGE" };
        matJokes[1] = new List<string> { "SCENE", "PIT", "CROWD SURF", "TINY BLADDER", "COFFEE", "BAKING", "AWKWARD", "MUSIC", "INDIE", "EARPLUGS", "PUNK"  };
        matJokes[2] = new List<string> { "NUG", "NUGGAGE", "520", "RECORD COLLECTING", "OREGANO"  };
        matJokes[3] = new List<string> { "GUITAR", "WITCH HOUSE", "RUDE BOYS", "OPEN MIC", "CROWD WORK", "UPBEAT", "HEALTHY"  };
        List<string>[] robertJokes = new List<string>[4];
        robertJokes[0] = new List<string> { "WHISKEY", "CRIME", "PARANOIA" };
        robertJokes[1] = new List<string> { "BAR", "WHISKEY", "MARY", "CINEMA", "WHITE WINE", "VANDALISM", "PROPERTY DAMAGE", "SILENCE", "BAD IDEAS"  };
        robertJokes[2] = new List<string> { "KNIFE", "WHITTLING", "TOM WAITS", "CRYPTIDS", "DOVER GHOST", "BLOOD", "TRUCK", "SILENCE"  };
        robertJokes[3] = new List<string> { "LIES", "GHOST TOUR", "MARY", "TOURMASTER", "REAL TALK"  };
        optionsMap = new Dictionary<string, ScoreScreenOptions>();
        optionsMap.Add("Brian", new ScoreScreenOptions(BrianSprite, new Vector2(34.9f, -60.18f), BrianBG, BrianRecolor, brianJokes));
        optionsMap.Add("Craig", new ScoreScreenOptions(CraigSprite, new Vector2(-3.65f, -121f), CraigBG, CraigRecolor, craigJokes));
        optionsMap.Add("Damien", new ScoreScreenOptions(DamienSprite, new Vector2(0, 0), DamienBG, DamienRecolor, damienJokes));
        optionsMap.Add("Hugo", new ScoreScreenOptions(HugoSprite, new Vector2(145.36f, -117.53f), HugoBG, HugoRecolor, hugoJokes));
        optionsMap.Add("Joseph", new ScoreScreenOptions(JosephSprite, new Vector2(92.9f, -38.9f), JosephBG, JosephRecolor, josephJokes));
        optionsMap.Add("Mat", new ScoreScreenOptions(MatSprite, new Vector2(-3.78f, 9f), MatBG, MatRecolor, matJokes));
        optionsMap.Add("Robert", new ScoreScreenOptions(RobertSprite, new Vector2(0, 0), RobertBG, RobertRecolor, robertJokes));

    }

    void Awake () {
		// Fetched in Awake so the source is set before Start or any sound method uses it.
		source = GetComponent<AudioSource> ();
	}

    void Update()
    {
        if (animationFinished && Input.anyKey)
        {
            // Cleared before the hand-off so that keys still held on the next frames do not finish
            // the date again.
            animationFinished = false;
            FinishDate(dateInfo);
        }
    }

	public void FinishDate(DateInfo date)
	{
		SingletonDad<MainGameController>.Instance.FinishedDateAndScoreScreen (date);
	}

	public void CountDownStart(string stat)
	{
	}

	public void animateBar(string key)
	{
		// The key must be in both scoresMap and scoreBarsMap, so only the six trait keys work
		// here.
		StartCoroutine (StretchStatBar (scoresMap [key], scoreBarsMap [key]));
	}

	public IEnumerator StretchStatBar(float amount, Image bar)
	{
		float t = 0;
		// A fuller bar grows for longer: amount 0.5 gives 1.5 s, while amount 0 gives a zero
		// duration, so the loop never runs and the bar is left unchanged.
		float duration = 3;
		duration *= amount;
		while (t < duration) {
			t += Time.deltaTime;
			float p = Mathf.Clamp01(t/duration);
			// Width runs from 194.2 when empty to 777.5 when full; amount 0.5 targets 194.2 + 0.5
			// × 583.3 = 485.85.
			float targetWidth = Mathfx.clampedMap(amount, 0, 1, 194.2f, 777.5f);
			// Each frame restarts from the fixed 194.2 width, with a quintic ease-out, so the bar
			// jumps quickly and then settles.
			float width = Mathf.Lerp(194.2f, targetWidth, Easing.Quintic.Out(p));

            bar.rectTransform.sizeDelta = new Vector2(width, bar.rectTransform.sizeDelta.y);
			yield return null;
		}
	}

	public void AnimateCountScoreUp(string key)
	{
		Debug.Log ("AnimateCountScoreUp " + key);
        Debug.Log(scoresMap[key]);
        // The 0–1 score is shown as a six-digit figure from 384 to 987654; 0.5 gives about 494019,
        // counted up over about 1.55 s.
        float mappedScore = Mathfx.clampedMap(scoresMap[key], 0, 1, 384, 987654);
        Debug.Log(mappedScore);
        // Only "dadpoints", "daddypoints" and "total" have text fields in scoreNumbersMap.
        StartCoroutine (CountUp (mappedScore, "000000", scoreNumbersMap [key], Mathfx.clampedMap(scoresMap[key], 0, 1, .1f, 3f), key));
	}

    public void AnimateCountTotalScore()
    {
        Debug.Log("AnimateCountTotalScoreUp");
        Debug.Log(scoresMap["total"]);
        Debug.Log(scoreNumbersMap["total"]);
        // The total uses a wider eight-digit range, 3849 to 98765432, and the key "total" makes
        // CountUp start the badge animation when the count ends.
        StartCoroutine(CountUp(Mathfx.clampedMap(scoresMap["total"], 0, 1, 3849, 98765432), "00000000", scoreNumbersMap["total"], Mathfx.clampedMap(scoresMap["total"], 0, 1, .1f, 3f), "total"));
    }

	public IEnumerator CountUp(float targetNumber, string decimals, Text targetText, float durationIn, string key)
	{
		float t = 0;
		float duration = durationIn;
		while (t < duration) {
			t += Time.deltaTime;
			// On the last frame p reaches 1, so the text ends on the eased value at full progress.
			float p = Mathf.Clamp01(t/duration);
			float num = Mathf.Lerp(0, targetNumber, Easing.Quintic.Out(p));
            // A MatchText on the field takes the string instead of setting the Text directly.
            MatchText mt = targetText.GetComponent<MatchText>();
            if (mt != null)
            {
                mt.setText(num.ToString(decimals));
            } else
            {
                targetText.text = num.ToString(decimals);
            }
            // A tick sound plays every frame, so longer counts produce more ticks.
            source.PlayOneShot(digitRotate);
			yield return null;
		}
		// The badge trigger fires only after the total has finished counting; any key passed as
		// "total", including through AnimateCountScoreUp, does the same.
		if (key == "total") {
			Debug.Log ("Trigger badge start");
			GetComponent<Animator> ().SetTrigger ("BadgeStart");
		}
	}

    /// <summary>
    /// Moves the integer part of stat into totalPoints one place value at a time, updating both
    /// texts and ticking each frame.
    /// </summary>
    public IEnumerator CountDown(float stat, Text scoreField)
    {
        int x = (int) stat;
        // x % 1 is always 0 for an int, so ones is just the last digit. For x = 4372: ones 2, tens
        // 70, hundreds 300, thousands 4000, taking 2 + 7 + 3 + 4 frames.
        int ones = x % 10 - (x % 1);
        int tens = x % 100 - (x % 10);
        int hundreds = x % 1000 - (x % 100);
        int thousands = x % 10000 - (x % 1000);

        for (int i = 0; i < ones; i++)
        {
			stat -= 1;
			totalPoints +=1;
            scoreField.text = stat.ToString("0000");
            totalScoreText.text = totalPoints.ToString("000000");
            source.PlayOneShot(digitRotate);
            float rest = UnityEngine.Random.Range(0.01f, 0.07f);
            yield return null;
        }
        
		for (int i = 0; i < tens; i += 10)
        {
			stat -= 10;
			totalPoints += 10;
            scoreField.text = stat.ToString("0000");
            totalScoreText.text = totalPoints.ToString("000000");
            source.PlayOneShot(digitRotate);
            float rest = UnityEngine.Random.Range(0.01f, 0.07f);
            yield return null;
        }
        
		for (int i = 0; i < hundreds; i += 100)
        {
			stat -= 100;
			totalPoints += 100;
            scoreField.text = stat.ToString("0000");
            totalScoreText.text = totalPoints.ToString("000000");
            source.PlayOneShot(digitRotate);
            float rest = UnityEngine.Random.Range(0.01f, 0.07f);
            yield return null;
        }

		// Digits above the thousands place are never moved, and a negative stat gives negative
		// parts, so no loop runs.
		for (int i = 0; i < thousands; i += 1000)
        {
			stat -= 1000;
			totalPoints += 1000;
            scoreField.text = stat.ToString("0000");
            totalScoreText.text = totalPoints.ToString("000000");
            source.PlayOneShot(digitRotate);
            float rest = UnityEngine.Random.Range(0.01f, 0.07f);
            yield return null;
        }
    }
		
	/// <summary>
	/// After this call, Update hands the date back on the next key press.
	/// </summary>
	public void ActivateEndListener() {
		animationFinished = true;
	}

	public void ShakeTitle()
	{
		titleShaker.Shake (50);
	}

	public void shakeBadge()
	{
		for (int i = 0; i < badgeShaker.Length; i++) {
			badgeShaker [i].Shake (75);
		}
		// The portrait switches to the dad's recolor material at the moment the badge lands.
		HeadlinePortraitImage.material = so.recolorMaterial;
		// SendMessage requires some component on the portrait's GameObject to have a Shake method
		// that takes the float.
		HeadlinePortraitImage.SendMessage ("Shake", 50f);
		background.material = so.bgMaterial;
		// The scroll speed is set on the background material just assigned.
		background.material.SetVector("_OffsetSpeed", new Vector4(-.01f, .01f, 0, 0));
        HeadlinePortraitShadow.material = backgroundMat;
	}

	public void setBadge()
	{
		// rank must already be set by Start and be a valid index into rankColors.
		badgeBacking.color = rankColors [rank];
		badgeFill.color = rankColors [rank];
		rankText.color = rankColors [rank];
        badgeText.text = rankLetters[rank];
	}

	public void playDateEndMusic()
	{
		// PlayOneShot lets this overlap the other sounds on the same source instead of replacing
		// them.
		source.PlayOneShot(clearTheme);
	}

	public void playDateComplete()
	{
		source.PlayOneShot(dateComplete);
	}

	public void playCrash()
	{
		source.PlayOneShot(crash);
	}
}
