/*
 * Runs a match-three board of fish, driven almost entirely from Update. Start lays out a Width by
 * Height grid of clickable boxes. Each frame, Update removes caught fish, drops fish down into
 * gaps, spawns new fish above the board, animates every fish toward its box, reads clicks to swap
 * two neighbours and, once nothing moves, scores runs of three or more. FishAssignedBox is the
 * grid the rules read, while Fishies lists every live fish for animation; SetFishBox, SpawnFish
 * and RemoveFish keep the two in step. A Fungus Flowchart runs the intro, hint and exit blocks,
 * and StartGame or SpecialEasyFishSetUp has to set introDone before the banner and countdown run.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Fungus;

public class Fishing3 : MonoBehaviour 
{
    // Props
    public Flowchart FlowChart;
    /// <summary>
    /// Flowchart block run when the countdown reaches zero outside easy mode.
    /// </summary>
    public string ExitFlowchartBlock;
	public GameObject BoxFab;
	public GameObject HighLightFab;
	/// <summary>
	/// Arrow children of HighLightFab, found by name in Start and shown only toward boxes that
	/// exist next to the picked one.
	/// </summary>
	private GameObject HighLightFabL;
	private GameObject HighLightFabR;
	private GameObject HighLightFabU;
	private GameObject HighLightFabD;
	public GameObject PickerObj;
	/// <summary>
	/// Board size in boxes; each box spans 1/Width by 1/Height of the board's unit square in local
	/// space.
	/// </summary>
	public int Width = 5;
	public int Height = 5;
    public Camera Camera;
	public ParticleSystem Bubbles;
    public ParticleSystem Win;
	public AudioSource Splash;
    public AudioSource BigSplash;
    public AudioSource SplashSwim;
    public AudioSource Slap;
    public AudioSource Bad;
    public AudioSource Rod;
    public AudioSource EndSFX;
    public AudioSource MatchThatFish;
    public List<AudioSource> MatchedSFX;
    public List<AudioSource> FailSFX;
    public List<AudioSource> RainbowSFX;
    /// <summary>
    /// Counter that plays the RainbowSFX entries in turn, wrapping with modulo.
    /// </summary>
    int rainbows;
	public Texture2D CursorTex;
	/// <summary>
	/// Master volume multiplied into every PlaySFX call.
	/// </summary>
	public float Volume = 0.5f;
    /// <summary>
    /// Camera position captured in Start; the shake offsets from it and snaps back to it.
    /// </summary>
    Vector3 originalCamPos = new Vector3();

    public MatchText BannerText;
    public MatchText ScoreText;
    public MatchText TimeText;
    /// <summary>
    /// Seconds of play, counted from two seconds after StartGame, once the banner has finished.
    /// </summary>
    public float GameTime;

    [System.Serializable]
	public struct FishTypes
    {
        /// <summary>
        /// Prefab cloned for every fish of this type.
        /// </summary>
        public GameObject Visual;
		public string Name;
		/// <summary>
		/// Flowchart block names that Splain runs in rotation for this type.
		/// </summary>
		public string Mansplain1;
		public string Mansplain2;
		public string Mansplain3;
		/// <summary>
		/// Which of the three blocks Splain runs next; FishTypes is a struct, so Splain must write
		/// its changed copy back into FishTypeData.
		/// </summary>
		public int SplainIdx { get;set; }
	}
	/// <summary>
	/// Order matters: types below Count - SpecialCount are ordinary and can spawn at random and
	/// match, types from there up never count in MatchCount, the type at Count - SpecialCount
	/// clears a row or column, and the drop pass never moves a fish of the last type.
	/// </summary>
	public List<FishTypes> FishTypeData;

	enum FishState
	{
		/// <summary>
		/// Static rests in its box and is the only settled state; Moving glides to its box, Matched
		/// flies to the picker, Fished waits for removal at the start of the next Update.
		/// </summary>
		Static,
		Moving,
		Matched,
		Fished
	};

	class Fish
	{
		public GameObject Obj;
		/// <summary>
		/// Index into FishTypeData.
		/// </summary>
		public int FishType;
		public FishState State;
		/// <summary>
		/// Box the fish belongs to: both its slot in FishAssignedBox and the position it moves
		/// toward.
		/// </summary>
		public int TargetX;
		public int TargetY;
		/// <summary>
		/// Squash amount from 1 down to 0; it drains in a quarter second at Speed 1.
		/// </summary>
		public float Squeeze;
		public Vector2 Accel;
		/// <summary>
		/// Random 0 to 1 per fish; it widens the idle rock from 8 up to 12 degrees.
		/// </summary>
		public float RandOff;
		/// <summary>
		/// Phase of the rocking sine, advanced every frame.
		/// </summary>
		public float RotTime;
		public float TimeSinceMatched;
        /// <summary>
        /// Set on a fish matched in a run of four or more at the last swap's destination; removing
        /// it spawns a clearing fish in its box.
        /// </summary>
        public bool MakeSpecial;
	}

	/// <summary>
	/// Local scale of one box, from RescaledVis.
	/// </summary>
	Vector3 BoxScale;
	/// <summary>
	/// Every live fish in no set order; the animation loop and the random bubbles walk this list.
	/// </summary>
	List<Fish> Fishies = new List<Fish>(100);
	/// <summary>
	/// Flat Width*Height grid addressed through Index; null means the box is empty and will be
	/// filled by a drop or a spawn.
	/// </summary>
	List<Fish> FishAssignedBox = new List<Fish>(100);
	/// <summary>
	/// Box objects by [col][row]; input compares the raycast hit against their transforms.
	/// </summary>
	GameObject[][] BoxFabs;
    /// <summary>
    /// Per column, the highest occupied row after the drop pass, used as the height offset for new
    /// fish.
    /// </summary>
    List<int> _heightIdx = new List<int>(10);

    /// <summary>
    /// Number of types at the end of FishTypeData kept out of random spawns and matching.
    /// </summary>
    public int SpecialCount = 1;

    /// <summary>
    /// Seconds input stays locked after Splain.
    /// </summary>
    public float punishTime = 0.5f;
    public string SpecialEasyModeBlockExit;
    /// <summary>
    /// Starts far above punishTime so the first click is never locked out.
    /// </summary>
    float punishCurrentTime = 1000.0f;
	void Start()
	{
        // Keeps the timer, banner and score hidden until the countdown starts.
        originalCamPos = Camera.transform.position;
        TimeText.gameObject.SetActive(false);
        BannerText.gameObject.SetActive(false);
        ScoreText.transform.parent.gameObject.SetActive(false);
        BoxScale = RescaledVis();
		// Jagged array of Width columns, each Height boxes tall.
		BoxFabs = new GameObject[Width][];
		for (int i = 0; i < Width; ++i)
			BoxFabs[i] = new GameObject[Height];

		for (int x = 0; x < Width; ++x)
        {
            _heightIdx.Add(0);
            for (int y = 0; y < Height; ++y)
            {
                // Every box is a clone of BoxFab at its grid position, and each one adds a null
                // slot so FishAssignedBox ends with Width*Height entries.
                GameObject box = Instantiate(BoxFab);
                BoxFabs[x][y] = box;
                box.SetActive(true);
                box.transform.parent = gameObject.transform;
                box.transform.localPosition = GetPos(x, y);
                FishAssignedBox.Add(null);
            }
        }
        // All four children named l, r, u and d must exist under HighLightFab, since .gameObject
        // is read at once.
        HighLightFabL = HighLightFab.transform.FindChild("l").gameObject;
        HighLightFabR = HighLightFab.transform.FindChild("r").gameObject;
        HighLightFabU = HighLightFab.transform.FindChild("u").gameObject;
        HighLightFabD = HighLightFab.transform.FindChild("d").gameObject;
    }
    Transform PlayFX(ParticleSystem ps, Vector3 pos)
    {
        return PlayFX(ps, pos, Vector3.one);
    }
    /// <summary>
    /// Instantiates a copy so effects can overlap; returns the copy's transform, or null when no
    /// system is given.
    /// </summary>
    Transform PlayFX(ParticleSystem ps, Vector3 pos, Vector3 scale)
    {
        if (ps != null)
        {
            ps = Instantiate(ps);
			ps.transform.position = pos;
			ps.transform.localScale = scale;
            ps.Play();
            return ps.transform;
        }
        return null;
    }
    /// <summary>
    /// Moves the shared source to pos and restarts it, so calling it again on the same source cuts
    /// off the earlier sound; volume 0.5 with Volume 0.5 plays at 0.25.
    /// </summary>
    void PlaySFX(AudioSource sfx, Vector3 pos, float volume = 1.0f, float pitch = 1.0f)
    {
        if (sfx == null)
            return;

        sfx.transform.position = pos;
        sfx.volume = volume * Volume;
        sfx.pitch = pitch;
        sfx.Play();
    }
	Vector3 RescaledVis()
	{
		return new Vector3(1.0f/Width, 1.0f/Height, 0.0f);
	}

	/// <summary>
	/// Centres the board on the local origin at z -2: with Width 5, col 0 sits at x -0.4 and col 4
	/// at x 0.4. Rows of Height or more land above the board, which SpawnFish relies on.
	/// </summary>
	Vector3 GetPos (int col, int row)
	{
		Vector3 scale = new Vector3(1.0f/Width, 1.0f/Height, 0.0f);
		Vector3 start = new Vector3(-0.5f, -0.5f, -2.0f) + new Vector3(scale.x, scale.y, 0.0f) * 0.5f;
		return start + Vector3.Scale(new Vector3(col, row, 0.0f), scale);
	}

	/// <summary>
	/// Undoes the custom, confined cursor set during the banner.
	/// </summary>
	void OnDestroy()
	{
        Cursor.SetCursor(null, new Vector2(), CursorMode.Auto); 
        Cursor.lockState = CursorLockMode.None;
    }

	/// <summary>
	/// Wraps an index into the ordinary types: with 6 types and SpecialCount 1, 5 becomes 0 and 7
	/// becomes 2.
	/// </summary>
	int CycleFishType(int idx)
	{
		while (idx >= FishTypeData.Count - SpecialCount)
			idx -= FishTypeData.Count - SpecialCount;
		return idx;
	}
    /// <summary>
    /// Reset by StartGame; the banner steps and the countdown are measured from it.
    /// </summary>
    float _levelTime;
    bool introDone;
    bool introStarted;
    int _score;
    float _scoreTime;
    int _combo;
    bool _easyMode;
	/// <summary>
	/// Restarts the clock so the banner runs from the beginning and Update enters its play phase.
	/// </summary>
	public void StartGame()
	{
        _levelTime = 0.0f;
        introDone = true;
        PlaySFX(MatchThatFish, Vector3.zero);
    }

    void Update ()
    {
        _levelTime += Time.deltaTime;
        bool started = false;
        // The Intro block runs once, on the first frame.
        if (!introStarted)
        {
            introStarted = true;
            FlowChart.ExecuteBlock("Intro");
        }
        else if (introDone)
        {
            // The banner shows MATCH for half a second, THAT for half a second and FISH for one
            // second; play starts at two seconds.
            if (_levelTime < 0.5f)
            {
                BannerText.gameObject.SetActive(true);
                BannerText.setText("MATCH!");
            }
            else if (_levelTime < 1.0f)
            {
                BannerText.gameObject.SetActive(true);
                BannerText.setText("THAT!");
            }
            else if (_levelTime < 2.0f)
            {
                BannerText.gameObject.SetActive(true);
                BannerText.setText("FISH!");
                // Hotspot at the texture centre; the cursor is confined to the window while
                // playing.
                Cursor.SetCursor(CursorTex, new Vector2(CursorTex.width / 2, CursorTex.height / 2), CursorMode.Auto);
                Cursor.lockState = CursorLockMode.Confined;
            }
            else
            {
                // started gates player input further down this frame.
                started = true;
                BannerText.gameObject.SetActive(false);
                TimeText.gameObject.SetActive(true);
                ScoreText.transform.parent.gameObject.SetActive(true);
                ScoreText.setText(_score.ToString());
                // A match sets _scoreTime to 1, giving size 50, and at Speed 1 it shrinks back to
                // 40 in a quarter second.
                ScoreText.sourceText.fontSize = 40 + (int)(_scoreTime * 10);
                _scoreTime -= Time.deltaTime * Speed * 4.0f;
                if (_scoreTime < 0f)
                    _scoreTime = 0f;

                // With GameTime 60 and _levelTime 32 there are 30 seconds left, shown as 0:30;
                // 75.4 seconds shows as 1:15.
                float timeLeft = GameTime - (_levelTime - 2.0f);
                if (timeLeft > 0.0f)
                {
                    int mins = (int)(timeLeft / 60.0f);
                    int secs = (int)(timeLeft % 60.0f);
                    TimeText.setText(mins + ":" + secs.ToString("00"));
                }
                else if (_gameActive)
                {
                    // Runs once, because _gameActive is cleared below, which also stops input and
                    // matching.
                    Cursor.SetCursor(null, new Vector2(), CursorMode.Auto);
                    Cursor.lockState = CursorLockMode.None;
                    PlaySFX(EndSFX, Camera.main.transform.position);
                    SteamManager.SetAchievementProgress("ACHIEVEMENT_FISHING", "STAT_FISHING_SCORE", _score, 2000, false);

                    // end game
                    if (_easyMode)
                    {
                        FlowChart.ExecuteBlock(SpecialEasyModeBlockExit);
                    }
                    else
                    {
                        FlowChart.ExecuteBlock(ExitFlowchartBlock);
                    }
                    _gameActive = false;
                }
            }
        }
        // Removes one Fished fish per scan and rescans, because RemoveFish takes it out of Fishies
        // mid-loop; anyMatched becomes true only after a scan finds none.
        bool anyMatched = false;
        // fish that have been matched and made it to the top can be removed
        while (!anyMatched)
        {
            anyMatched = true;
            for (int i = 0; i < Fishies.Count; ++i)
            {
                Fish fish = Fishies[i];
                if (fish.State == FishState.Fished)
                {
                    int x = fish.TargetX;
                    int y = fish.TargetY;
                    RemoveFish(fish);
                    // The clearing fish spawns in the same box, starting Height rows higher, and
                    // its type's hint plays.
                    if (fish.MakeSpecial)
                    {
                        SpawnFish(x, y, Height, FishTypeData.Count - SpecialCount);
                        Splain(FishTypeData.Count - SpecialCount);
                    }
                    anyMatched = false;
                    break;
                }
            }
        }

        // all boxes need to be filled, or consume all boxes above this one
        for (int row = 0; row < Height; ++row)
        {
            // Drop pass, going up from row 0 so lower gaps fill first.
            for (int col = 0; col < Width; ++col)
            {
                if (GetFishBox(col, row) == null)
                {
                    // An empty box takes the nearest fish above it, passing over last-type fish,
                    // which stay where they are.
                    for (int shiftRow = row + 1; shiftRow < Height; ++shiftRow)
                    {
                        Fish fish = GetFishBox(col, shiftRow);
                        if (fish != null && fish.FishType != FishTypeData.Count - 1)
                        {
                            // SetFishBox empties the old slot, so the gap moves up and a later row
                            // of this pass fills it.
                            SetFishBox(fish, col, row);
                            Fish newFish = GetFishBox(col, row);
                            PlayFX(Bubbles, newFish.Obj.transform.position);
                            break;
                        }
                    }
                }
                // Ends as the highest occupied row in the column; a column with no fish keeps its
                // previous value.
                if (GetFishBox(col, row) != null)
                    _heightIdx[col] = row;
            }
        }

        // spawn new fish
        bool spawnedFish = false;
        // Remaining empty boxes get new fish: the last type in easy mode, otherwise a random type
        // starting above the column's stack.
        for (int row = 0; row < Height; ++row)
        {
            for (int col = 0; col < Width; ++col)
            {
                if (GetFishBox(col, row) == null)
                {
                    spawnedFish = true;
                    if (_easyMode)
                        SpawnFish(col, row, Height, FishTypeData.Count - 1);
                    else
                        SpawnFish(col, row, _heightIdx[col]);
                }
            }
        }
        if (spawnedFish)
        {
            PlaySFX(SplashSwim, transform.position, 1.0f, 0.8f);
            PlaySFX(BigSplash, transform.position, 0.5f, 1.0f);
            // Any spawn restarts the camera shake.
            shakeCurTime = 0.0f;
        }
        if (shakeCurTime < shakeTime)
        {
            shakeCurTime += Time.deltaTime;
            // Shake strength falls from 0.2 to 0 over shakeTime; halfway through, each axis moves
            // by up to 0.1.
            float blend = (1.0f - shakeCurTime / shakeTime);
            blend *= 0.2f;
            Vector3 shakeVec = new Vector3(UnityEngine.Random.Range(-1.0f, 1.0f), UnityEngine.Random.Range(-1.0f, 1.0f), UnityEngine.Random.Range(-1.0f, 1.0f)) * blend;
            Camera.transform.position = originalCamPos + shakeVec;
        }
        else
        {
            Camera.transform.position = originalCamPos;
        }

        // random bubbles
        _randomBubbleTime -= Time.deltaTime * Speed;
        // The countdown runs in Speed-scaled seconds and is reset to a random 0.5 to 2 seconds.
        if (_randomBubbleTime < 0.0f)
        {
            Fish fish = Fishies[UnityEngine.Random.Range(0, Fishies.Count)];
            // While a fish is picked, it gets the bubbles instead of a random one.
            if (PickerActive) fish = GetFishBox(Picker_1_X, Picker_1_Y);
            fish.Squeeze = 0.5f;
            // Pushed back 2 in z; the animation loop eases it forward again.
            fish.Obj.transform.position += new Vector3(0.0f, 0.0f, 2.0f);
            PlayFX(Bubbles, new Vector3(0.0f, 0.0f, -10) + fish.Obj.transform.position + Vector3.Scale(fish.Obj.transform.localScale, new Vector3(-1.0f, 1.0f, 0.0f)));
            PlaySFX(Splash, fish.Obj.transform.position, UnityEngine.Random.Range(0.1f, 0.2f), UnityEngine.Random.Range(0.8f, 1.2f));
            _randomBubbleTime = UnityEngine.Random.Range(0.5f, 2.0f);
        }

        // find if any fish are matching at intermediate position, don't allow player to switch
        bool anyMoving = false;
        // Animation loop; it also works out anyMoving, which blocks input and matching.
        for (int i = 0; i < Fishies.Count; ++i)
        {
            Fish fish = Fishies[i];
            Vector3 targetPos = GetPos(fish.TargetX, fish.TargetY);
            Vector3 targetScale = new Vector3(1.0f, 1.0f, 1.0f);
            if (PickerActive)
            {
                // The picked fish and its four neighbours come 10 units forward; every other fish
                // shrinks by 10%.
                if (Mathf.Abs(Picker_1_X - fish.TargetX) + Mathf.Abs(Picker_1_Y - fish.TargetY) <= 1)
                {
                    targetPos.z -= 10.0f;
                }
                else
                {
                    targetScale *= 0.9f;
                }
            }
            if (fish.State == FishState.Matched)
            {
                targetPos = PickerObj.transform.localPosition;
            }
            Vector3 at = fish.Obj.transform.localPosition;
            // z closes a deltaTime*Speed*10 share of its gap each frame, while x and y move at
            // 2*Speed units per second, so a fish crosses the one-unit board in half a second;
            // matched fish move four times faster. The step is capped at the remaining distance so
            // fish land exactly.
            float zdiff = targetPos.z - at.z;
            zdiff *= Time.deltaTime * Speed * 10.0f;
            at.z += zdiff;
            Vector3 diff = (targetPos - at);
            float dist = diff.magnitude;
            Vector3 move = diff.normalized;
            float frameSpeed = Time.deltaTime * Speed * 2.0f;
            if (fish.State == FishState.Matched) frameSpeed *= 4.0f;
            if (dist < frameSpeed)
            {
                frameSpeed = dist;
            }
            Vector3 delta = move * frameSpeed;
            fish.Obj.transform.localPosition = at + delta;
            targetScale = Vector3.Scale(targetScale, BoxScale);
            if (fish.Squeeze > 0.0f)
            {
                fish.Squeeze -= Time.deltaTime * 4.0f * Speed;
                // Squeeze 1 gives scale 1.3 wide by 0.7 tall.
                targetScale = Vector3.Scale(targetScale, new Vector3(1.0f + fish.Squeeze * 0.3f, 1.0f - fish.Squeeze * 0.3f, 1.0f));
            }
            else
            {
                fish.Squeeze = 0.0f;
                if (frameSpeed > 0.01f)
                {
                    // Without squeeze a moving fish stretches along its path: purely sideways
                    // gives 1.2 wide by 0.8 tall.
                    float xAbs = Mathf.Abs(move.x) * 0.2f;
                    float yAbs = Mathf.Abs(move.y) * 0.2f;
                    targetScale = Vector3.Scale(targetScale, new Vector3(1.0f + xAbs - yAbs, 1.0f - xAbs + yAbs, 1.0f));
                }
            }
            if (fish.State == FishState.Moving)
            {
                // Landing makes the fish Static, with a slap, a squash and bubbles.
                if (dist < 0.001f)
                {
                    fish.State = FishState.Static;
                    PlaySFX(Slap, fish.Obj.transform.position, 0.5f, UnityEngine.Random.Range(0.9f, 1.1f));
                    fish.Squeeze = 1.0f;
                    PlayFX(Bubbles, fish.Obj.transform.position);
                }
                else
                {
                    fish.Accel = delta;
                }
            }
            if (fish.State == FishState.Matched)
            {
                fish.TimeSinceMatched += Time.deltaTime;
                // After half a second in flight the fish becomes Fished; easy mode runs its exit
                // block right away.
                if (fish.TimeSinceMatched > 0.5f)
                {
                    fish.State = FishState.Fished;
                    if (_easyMode)
                        FlowChart.ExecuteBlock(SpecialEasyModeBlockExit);
                }
                // The shake keeps restarting while any fish is in flight.
                shakeCurTime = 0.0f;
            }
            if (fish.State != FishState.Static)
            {
                anyMoving = true;
            }
            // The scale eases toward its target by deltaTime*8 each frame.
            fish.Obj.transform.localScale = Vector3.Lerp(fish.Obj.transform.localScale, targetScale, Time.deltaTime * 8.0f);

            // wobbleBlend goes from 1 to 3: being picked and moving each add 1, scaling both the
            // rock speed and its angle, so a picked fish rocks twice as fast and twice as wide.
            float wobbleBlend = 1.0f;
            if (PickerActive && Picker_1_X == fish.TargetX && Picker_1_Y == fish.TargetY) wobbleBlend++;
            wobbleBlend += fish.State == FishState.Moving ? 1.0f : 0.0f;

            float rot = fish.RotTime + Time.deltaTime * 5.0f * wobbleBlend * Speed;
            fish.RotTime = rot;
            float angle = Mathf.Sin(rot) * (8.0f + fish.RandOff * 4.0f) * wobbleBlend;
            fish.Obj.transform.localRotation = Quaternion.AngleAxis(angle, new Vector3(0.0f, 0.0f, 1.0f));
        }

        // While a Flowchart block runs, input is skipped; the skip clears only once it is idle and
        // no key is held, so the click that ends a dialogue does not also pick a fish.
        bool ready = FlowChart.SelectedBlock == null || FlowChart.SelectedBlock.State == ExecutionState.Idle;
        if (!ready)
            _skipInput = true;
        if (ready && _skipInput && !Input.anyKey)
            _skipInput = false;

        // punish becomes true once punishTime has passed since the last Splain; until then input
        // is locked.
        punishCurrentTime += Time.deltaTime;
        bool punish = punishCurrentTime > punishTime;

        // user input if not moving
        if (punish && started && !anyMoving && !wasMoved && _gameActive)
        {
            // Input counts only after the banner, with every fish Static, the last swap resolved
            // and the game still running.
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit rayHit;
            if (Physics.Raycast(ray, out rayHit))
            {
                Transform hit = rayHit.transform;
                for (int x = 0; x < Width; ++x)
                {
                    for (int y = 0; y < Height; ++y)
                    {
                        if (BoxFabs[x][y].transform == hit)
                        {
                            // GetButton reads a held button; _skipInput, set by a swap, stops the
                            // same hold from acting again.
                            if ((Input.GetButton("MainAction") || Input.GetButton("Fire1")) && !_skipInput)
                            {
                                if (!PickerActive)
                                {
                                    // First pick.
                                    PlaySFX(Slap, GetFishBox(x, y).Obj.transform.position, UnityEngine.Random.Range(0.4f, 0.5f), UnityEngine.Random.Range(0.9f, 1.1f));
                                    PickerActive = true;
                                    Picker_1_X = x;
                                    Picker_1_Y = y;
                                    lastPickX = Picker_1_X;
                                    lastPickY = Picker_1_Y;
                                }
                                else
                                {
                                    Picker_2_X = x;
                                    Picker_2_Y = y;
                                    lastPickX = Picker_2_X;
                                    lastPickY = Picker_2_Y;
                                    // A second click that is not next to the first, such as (1,1)
                                    // then (3,1), or the same box again, becomes the new first
                                    // pick.
                                    if (Mathf.Abs(Picker_1_X - Picker_2_X) + Mathf.Abs(Picker_1_Y - Picker_2_Y) > 1 ||
                                       (Picker_1_X == Picker_2_X && Picker_1_Y == Picker_2_Y))
                                    {
                                        Picker_1_X = x;
                                        Picker_1_Y = y;
                                        lastPickX = Picker_1_X;
                                        lastPickY = Picker_1_Y;
                                    }
                                    else
                                    {
                                        // Swap: slots and targets are exchanged at once and both
                                        // fish glide over; wasMoved holds input off until the
                                        // match pass checks this swap.
                                        PickerActive = false;
                                        Fish fish1 = GetFishBox(Picker_1_X, Picker_1_Y);
                                        Fish fish2 = GetFishBox(Picker_2_X, Picker_2_Y);
                                        fish1.State = FishState.Moving;
                                        fish1.TargetX = Picker_2_X;
                                        fish1.TargetY = Picker_2_Y;
                                        FishAssignedBox[Index(Picker_2_X, Picker_2_Y)] = fish1;

                                        fish2.State = FishState.Moving;
                                        fish2.TargetX = Picker_1_X;
                                        fish2.TargetY = Picker_1_Y;
                                        FishAssignedBox[Index(Picker_1_X, Picker_1_Y)] = fish2;
                                        anyMoving = true;
                                        wasMoved = true;
                                        _skipInput = true;
                                        PlaySFX(BigSplash, fish2.Obj.transform.position, 0.5f, 1.2f);
                                    }
                                }
                            }
                            else
                            {
                                // Hovering squashes a fish once each time the cursor reaches a new
                                // box.
                                if (lastHighlightX != x || lastHighlightY != y)
                                {
                                    lastHighlightX = x;
                                    lastHighlightY = y;
                                    GetFishBox(x, y).Squeeze = 1.0f;
                                }
                            }
                        }
                    }
                }
            }
        }
        // The picker follows the mouse, or snaps 2 in front of the picked box while a pick is
        // active.
        Vector3 pickerPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        if (PickerActive)
        {
            pickerPos = BoxFabs[lastPickX][lastPickY].transform.position + new Vector3(0, 0, -2);
            HighLightFab.transform.position = BoxFabs[lastPickX][lastPickY].transform.position + new Vector3(0, 0, -11);
            HighLightFab.SetActive(true);
            // Only the arrows that point at a box on the board are shown.
            HighLightFabL.gameObject.SetActive(lastPickX > 0);
            HighLightFabR.gameObject.SetActive(lastPickX < Width - 1);
            HighLightFabU.gameObject.SetActive(lastPickY < Height - 1);
            HighLightFabD.gameObject.SetActive(lastPickY > 0);
            // The arrows pulse once a second between 0.9 and 1.1 from the box centre.
            float arrowMove = Mathf.Sin(Time.time * Mathf.PI * 2.0f);
            HighLightFabR.transform.localPosition = new Vector3(arrowMove * 0.1f + 1.0f, 0.0f, 0.0f);
            HighLightFabL.transform.localPosition = new Vector3(-(arrowMove * 0.1f + 1.0f), 0.0f, 0.0f);
            HighLightFabU.transform.localPosition = new Vector3(0.0f, arrowMove * 0.1f + 1.0f, 0.0f);
            HighLightFabD.transform.localPosition = new Vector3(0.0f, -(arrowMove * 0.1f + 1.0f), 0.0f);
        }
        else
        {
            HighLightFab.SetActive(false);
        }
        float wobbleAmount = 0.2f;
        // Picker sway; the y term dips by up to 0.2 box heights.
        float wobble = Mathf.Sin(Time.time * 8.0f * Speed) * wobbleAmount;
        PickerObj.transform.localRotation = Quaternion.AngleAxis(wobble, new Vector3(0.0f, 1.0f, 1.0f));
        pickerPos.x += wobble * BoxScale.x;
        pickerPos.y += Mathf.Abs(wobble) * BoxScale.y - BoxScale.y * wobbleAmount;
        PickerObj.transform.position = Vector3.Lerp(PickerObj.transform.position, pickerPos, Time.deltaTime * 8.0f * Speed);

        // find matched fish in rows and columns
        if (!anyMoving && _gameActive)
        {
            // Match pass, run only when every fish is Static.
            bool matchedAnything = false;
            int matches = 0;
            bool needSpecial = false;
            for (int x = 0; x < Width; ++x)
            {
                for (int y = 0; y < Height; ++y)
                {
                    Fish fish = GetFishBox(x, y);

                    int count = MatchCount(x, y);
                    // A run of three or more in a five-box window always covers its centre, so
                    // each fish in a run marks itself; a fish in both a row and a column run
                    // counts once.
                    if (count >= 3)
                    {
                        // Picker_2 still holds the last swap destination; a run of four or more
                        // through it marks that fish to become a clearing fish.
                        if (count >= 4 && Picker_2_X == x && Picker_2_Y == y)
                        {
                            fish.MakeSpecial = true;
                            needSpecial = true;
                        }
                        ++matches;
                        fish.State = FishState.Matched;
                        PlayFX(Bubbles, fish.Obj.transform.position);
                        PlayFX(Win, fish.Obj.transform.position);
                        matchedAnything = true;
                    }
                }
            }
            // If the fish moved into Picker_2 is the clearing type, the whole line is caught, with
            // each fish counted, itself included.
            if (wasMoved)
            {
                Fish fish1 = GetFishBox(Picker_2_X, Picker_2_Y);
                if (fish1.FishType == FishTypeData.Count - SpecialCount)
                {
                    matchedAnything = true;
                    // A sideways swap clears the row; a vertical one clears the column.
                    if (Mathf.Abs(Picker_1_X - Picker_2_X) >= 1)
                    {
                        for (int x = 0; x < Width; ++x)
                        {
                            Fish fish = GetFishBox(x, fish1.TargetY);
                            ++matches;
                            fish.State = FishState.Matched;
                            PlayFX(Bubbles, fish.Obj.transform.position);
                        }
                    }
                    else
                    {
                        for (int y = 0; y < Height; ++y)
                        {
                            Fish fish = GetFishBox(fish1.TargetX, y);
                            ++matches;
                            fish.State = FishState.Matched;
                            PlayFX(Bubbles, fish.Obj.transform.position);
                        }
                    }
                }
            }
            if (matchedAnything)
            {
                PlaySFX(BigSplash, transform.position, 0.5f, 1.5f);
                PlaySFX(Rod, PickerObj.transform.position, 0.3f, UnityEngine.Random.Range(0.9f, 1.1f));
                PlaySFX(Splash, PickerObj.transform.position, 1.0f, UnityEngine.Random.Range(0.9f, 1.1f));
                if (needSpecial)
                {
                    // Rainbow sounds play in order rather than at random.
                    PlaySFX(RainbowSFX[rainbows++ % RainbowSFX.Count], Camera.main.transform.position);
                }
                else
                {
                    PlaySFX(MatchedSFX[UnityEngine.Random.Range(0, MatchedSFX.Count)], PickerObj.transform.position, 1.0f, UnityEngine.Random.Range(0.98f, 1.05f));
                }
                // Points are matches*(1+_combo)*10: three fish with combo 0 give 30, and the same
                // three on the next cascade give 60.
                _score += (matches + matches * _combo) * 10;
                _scoreTime = 1.0f;
                // Each pass that matches, including cascades after a refill, raises the combo.
                _combo++;
                wasMoved = false;
            }
            else
            {
                // A pass with no match resets the combo.
                _combo = 0;
            }

            // whoops
            if (!matchedAnything && wasMoved)
            {
                // On a failed swap the fish stay swapped; the hint for the type moved into
                // Picker_2 plays and input locks for punishTime.
                Fish fish1 = GetFishBox(Picker_2_X, Picker_2_Y);
                Splain(fish1.FishType);
                PlaySFX(Bad, fish1.Obj.transform.position, 1.0f, 1.0f);
                wasMoved = false;
            }
        }
    }

    /// <summary>
    /// Runs Mansplain1, 2 or 3 for SplainIdx 0, 1 or 2. At 3 it runs Mansplain1 and resets the
    /// index, so it goes 1, 2, 3, 1, 2, 3.
    /// </summary>
    void Splain(int fishType)
	{
        FishTypes fishData = FishTypeData[fishType];
        int id = fishData.SplainIdx;
		string block = fishData.Mansplain1;
		if (id == 1)
			block = fishData.Mansplain2;
		else if (id == 2)
			block = fishData.Mansplain3;
		else if (id > 2)
			fishData.SplainIdx = 0;
        FlowChart.ExecuteBlock(block);
		fishData.SplainIdx++;
        // Writes the struct copy back so the advanced index is kept.
        FishTypeData[fishType] = fishData;
		punishCurrentTime = 0.0f;
    }

	/// <summary>
	/// Row-major: with Width 5, box (2,3) is slot 17.
	/// </summary>
	int Index(int col, int row)
	{
		return col + row * Width;
	}

	int ClampCol(int col)
	{
		if (col < 0) return 0;
		if (col >= Width) return Width - 1;
		return col;
	}

	int ClampRow(int row)
	{
		if (row < 0) return 0;
		if (row >= Height) return Height - 1;
		return row;
	}

	Fish GetFishBox(int col, int row)
	{
		return FishAssignedBox[Index(col, row)];
	}

	/// <summary>
	/// The old slot is cleared only if it still holds this fish, since after a swap it may already
	/// belong to the other fish.
	/// </summary>
	void SetFishBox(Fish fish, int col, int row)
	{
		if (GetFishBox(fish.TargetX, fish.TargetY) == fish)
			FishAssignedBox[Index(fish.TargetX, fish.TargetY)] = null;
		fish.TargetX = col;
		fish.TargetY = row;
		FishAssignedBox[Index(col, row)] = fish;
	}

	/// <summary>
	/// Counts vertically, within col: the longest run of same-type fish among rows row-2 to row+2,
	/// clamped to the board. With types A, A, A, B, C around a centre A, it returns 3.
	/// </summary>
	int MatchCountRow(int col, int row, bool setMatched = false)
	{
		// look up and down
		Fish fish = GetFishBox(col, row);
		// Empty boxes and types at or above Count - SpecialCount never match.
		if (fish == null) return 0;
		int type = fish.FishType;
		if (type >= FishTypeData.Count - SpecialCount) return 0;
		int maxFi = 0;
		int fi = 0;

		// At row 0 the window is rows 0 to 2.
		int rowStart = ClampRow(row-2);
		int rowEnd = ClampRow(row+2);
		fi = 0;
		for (int z = rowStart; z <= rowEnd; ++z)
		{
			Fish otherFish = GetFishBox(col, z);
			if (otherFish != null && type == otherFish.FishType)
			{
				fi++;
				if (fi > maxFi) maxFi = fi;
			}
			else
			{
				fi = 0;
			}
		}
		return maxFi;
	}

	/// <summary>
	/// Counts the longest horizontal run within two columns.
	/// </summary>
	int MatchCountCol(int col, int row, bool setMatched = false)
	{
		// look left and right
		Fish fish = GetFishBox(col, row);
		// Same skips as the vertical count.
		if (fish == null) return 0;
		int type = fish.FishType;
		if (type >= FishTypeData.Count - SpecialCount) return 0;
		// At col 0 the window is cols 0 to 2.
		int colStart = ClampCol(col-2);
		int colEnd = ClampCol(col+2);
		int maxFi = 0;
		int fi = 0;
		for (int z = colStart; z <= colEnd; ++z)
		{
			Fish otherFish = GetFishBox(z, row);
			if (otherFish != null && type == otherFish.FishType)
			{
				fi++;
				if (fi > maxFi) maxFi = fi;
			}
			else
			{
				fi = 0;
			}
		}
		return maxFi;
	}

	/// <summary>
	/// Takes the longer direction only; the two runs of an L shape are not added.
	/// </summary>
	int MatchCount(int col, int row, bool setMatched = false)
	{
		int count = MatchCountCol(col, row, setMatched);
		int countRow = MatchCountRow(col, row, setMatched);
		return count > countRow ? count : countRow;
	}

    /// <summary>
    /// The upper bound is exclusive, so only ordinary types come out.
    /// </summary>
    int RandomFishType()
    {
        return UnityEngine.Random.Range(0, FishTypeData.Count - SpecialCount);
    }

	/// <summary>
	/// Clears the slot, drops the fish from Fishies and destroys its object; TargetX and TargetY
	/// are kept, so Update can still read them.
	/// </summary>
	void RemoveFish(Fish fish)
	{
		FishAssignedBox[Index(fish.TargetX, fish.TargetY)] = null;
		Fishies.Remove(fish);
		Destroy(fish.Obj);
		fish.Obj = null;
        fish.State = FishState.Fished;
	}

	/// <summary>
	/// Creates a fish bound to a box, random unless special is given, placed above the board so it
	/// falls in.
	/// </summary>
	Fish SpawnFish(int targetCol, int targetRow, int heightOffset = 0, int special = -1)
	{
		Fish fish = new Fish();
		fish.TargetX = targetCol;
		fish.TargetY = targetRow;
		fish.State = FishState.Moving;
		fish.Squeeze = 1.0f;
		fish.FishType = RandomFishType();
        if (special >= 0)
            fish.FishType = special;
        fish.RandOff = UnityEngine.Random.Range(0.0f, 1.0f);
		fish.RotTime = UnityEngine.Random.Range(0.0f, 10.0f);
        fish.TimeSinceMatched = 0.0f;
        Fishies.Add(fish);
		// Registering first lets MatchCount see the new fish.
		SetFishBox(fish, targetCol, targetRow);
        // Tries up to Count times, moving to the next ordinary type while the fish would start in
        // a run of three.
        for (int i = 0; i < FishTypeData.Count; ++i)
		{
            // no matches allowed
            if (MatchCount(targetCol, targetRow) >= 3)
            {
                fish.FishType = CycleFishType(fish.FishType + 1);
            }
            else
                break;
		}

		GameObject obj = Instantiate(FishTypeData[fish.FishType].Visual);
        obj.SetActive(true);
		obj.transform.parent = gameObject.transform;
		// Starts Height - heightOffset rows above its box and again raised by targetRow plus a
		// small random amount: with Height 5, row 3 and offset 2, it starts at GetPos row 6 plus
		// about 0.6, at local y 1.4.
		Vector3 pos = GetPos(targetCol, Height + targetRow - heightOffset);
        pos.y += BoxScale.y * (targetRow + UnityEngine.Random.Range(0.0f, 0.1f));
        obj.transform.localPosition = pos;
		fish.Obj = obj;

		// The bubbles are parented to the fish so they travel with it.
		Transform t = PlayFX(Bubbles, obj.transform.position);
		t.transform.parent = obj.transform;

        return fish;
    }
	 
	/// <summary>
	/// Set while input must wait for the button to be released.
	/// </summary>
	bool _skipInput;
	float shakeCurTime;
	float shakeTime = 0.2f;
	/// <summary>
	/// True between the first and second click.
	/// </summary>
	bool PickerActive;
	int Picker_1_X;
	int Picker_1_Y;
	/// <summary>
	/// Kept after the swap; the match pass reads it.
	/// </summary>
	int Picker_2_X;
	int Picker_2_Y;
    /// <summary>
    /// Box that the highlight and the picker snap to.
    /// </summary>
    int lastPickX;
    int lastPickY;
	/// <summary>
	/// Box the cursor last hovered.
	/// </summary>
	int lastHighlightX;
	int lastHighlightY;
    /// <summary>
    /// Multiplies most animation and timer rates.
    /// </summary>
    public float Speed = 1.0f;
    /// <summary>
    /// Set by a swap and cleared by the next match pass.
    /// </summary>
    bool wasMoved;
    /// <summary>
    /// Cleared when time runs out, ending input and matching.
    /// </summary>
    bool _gameActive = true;
    float _randomBubbleTime = 1.0f;
    /// <summary>
    /// Skips the intro, switches to easy mode and rebuilds the board from scratch.
    /// </summary>
    public void SpecialEasyFishSetUp()
    {
        introStarted = true;
        introDone = true;
        _easyMode = true;
        // Empties the board; RemoveFish shrinks Fishies each time.
        while (Fishies.Count > 0)
        {
            Fish fish = Fishies[0];
            if (fish != null)
                RemoveFish(fish);
        }
        // On a 5x5 board, type 0 goes to (2,1), (1,2) and (3,2); swapping (2,1) with (2,2) lines
        // up row 2.
        int middleRow = Height / 2;
        int leftRow = middleRow - 1;
        int middleCol = Width / 2;
        for (int row = 0; row < Height; row++)
        {
            for (int col = 0; col < Width; col++)
            {
                if ((leftRow == row && middleCol == col) ||(middleRow == row && (middleCol== col + 1 || middleCol == col - 1)))
                {
                    // Every other box gets the last type, which the drop pass never moves.
                    SpawnFish(col, row, 0, 0);
                }
                else
                    SpawnFish(col, row, 0, FishTypeData.Count - 1);
            }
        }
        PlaySFX(SplashSwim, transform.position, 1.0f, 0.8f);
        PlaySFX(BigSplash, transform.position, 0.5f, 1.0f);
    }
}
