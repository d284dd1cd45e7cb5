/*
 * Plays one minigolf hole at a time: a club sweeps between two angles while a power meter drains,
 * and a button press or timeout launches the ball along the club's flattened direction. Start
 * gathers the holes under "playingfield" and Setup activates one hole and resets the ball, club,
 * camera, timers and effects. Update runs a warm-up banner first, then calls UpdateGolf each
 * frame. UpdateGolf caps the ball's speed on a decaying curve, follows it with the camera, and
 * when the outro ends advances Level and runs the first matching Transitions rule. HoleTrigger and
 * GolfPitTrigger call BallEnter and BallPit when a collider named "ball" enters them; these share
 * the _outro and _ballEnter flags with UpdateGolf.
 */
using UnityEngine;
using System.Collections.Generic;
using Fungus;

public class GolfGame : MonoBehaviour
{
	/// <summary>
	/// Half-width of the club sweep in degrees about the up axis. Start builds Left and Right from
	/// -Angles and +Angles, so 60 gives a 120-degree arc.
	/// </summary>
	public float Angles = 60.0f;
	public float MaxForce = 100.0f;
	public float BallMass = 0.1f;
	public float PuttRotSpeed = 1.0f;
	public float PuttMinSlowSpeed = 0.1f;

	public float CameraFollowDist = 5.0f;
	public float CameraFollowSpeed = 10.0f;
	public float CameraFollowDampenInTime = 0.2f;

	public float WarmUpTime = 1.0f;
	public float OutroTime = 1.0f;
	/// <summary>
	/// Seconds of aiming per hole. After this time the shot fires by itself at minimum power.
	/// </summary>
	public float PuttTime = 5.0f;
	/// <summary>
	/// Seconds over which the speed cap decays to PuttMinSlowSpeed. Late putts lose part of this
	/// time through _rollTimeOff.
	/// </summary>
	public float RollTime = 5.0f;

	public Flowchart FlowChart;
	public GameObject Ball;
	public GameObject Club;
	public GameObject GolfCamera;
	public GameObject Goal;
	public LineRenderer Lines;

	public GameObject Bonk;
	public GameObject WinFX;
	public GameObject BadFX;
	public GameObject BoneMill;
	public GameObject BoneMill2;

	public AudioSource _begin;

	public AudioSource _wooshClip;
	public AudioSource _puttSmack;
	public AudioSource _ballSmack;
	public AudioSource _sparkleMagic;
	public AudioSource _poof;
	public AudioSource _tickTock1;
	public AudioSource _tickTock2;
	public AudioSource _skulllaugh;
	public AudioSource _pit;

	public List<AudioSource> _winAnnounce;
	public List<AudioSource> _loseAnnounce;

	public MatchText BannerText;
	public MatchText HoleNumText;
	/// <summary>
	/// The value of _holeInOnes when the previous hole ended. Comparing it with the current count
	/// tells the transition rules whether the hole just finished was scored or missed.
	/// </summary>
	public int LastPoints = 0;

	public int Level;

	/// <summary>
	/// One rule checked after each hole. SwipeInScene takes precedence over FlowChartBlock, and an
	/// entry with both empty only stops the scan.
	/// </summary>
	[System.Serializable] public struct TransitionSelect
	{
		public string SwipeInScene;
		public string FlowChartBlock;
		public int AfterGolfHole;
		public int AboveOrEqualScore;
		public int LessScore;
		public bool OnScore;
		public bool OnMiss;
	};

	/// <summary>
	/// Scanned in order after each hole, and only the first matching entry runs.
	/// </summary>
	public TransitionSelect[] Transitions;

	private Transform _clubPower;
	private Quaternion Left;
	private Quaternion Right;
	private bool _paused = false;
	/// <summary>
	/// Static, so the count outlives a scene reload. It is reset only while aiming on hole index 0.
	/// </summary>
	private static int _holeInOnes = 0;
	private Vector3 _lastVel = new Vector3();
	/// <summary>
	/// _angleInterp stays within 0..1 as the blend between Left and Right. _angleFlip is +1 or -1
	/// and sets the direction of travel.
	/// </summary>
	private float _angleInterp = 0.5f;
	private float _angleFlip = 1.0f;
	private Vector3 _ballStart;

	/// <summary>
	/// Setup starts this at minus the extra warm-up, so the first hole waits longer before play
	/// begins.
	/// </summary>
	private float _levelWarmUpTime = 0;
	private bool _levelStart = false;

	private float _levelTime = 0.0f;
	private bool _puttActivated = false;
	private float _puttTime = 0.0f;
	/// <summary>
	/// Seconds taken off RollTime because the putt was taken late, which shortens the roll.
	/// </summary>
	private float _rollTimeOff = 0.0f;
	private bool _outro = false;
	private float _outroTime = 0.0f;

	private Vector3 _camStartPos;
	private Quaternion _camStartRot;

	private bool _timerTickFlip = true;
	/// <summary>
	/// Set only by BallEnter. It chooses the SCORE or MISS banner and turns on the pull toward
	/// "holegoal".
	/// </summary>
	private bool _ballEnter = false;
	private float _timerTick = 0.0f;

	private Rigidbody _ballRigidBody;
	private ParticleSystem _bonk;
	private ParticleSystem _winFX;
	private ParticleSystem _badFX;

	/// <summary>
	/// Holds the club position, the first raycast hit, and a short stub along the reflected
	/// direction.
	/// </summary>
	Vector3[] _linePos = new Vector3[3];
	List<GameObject> _holes = new List<GameObject>(20);

	// Use this for initialization
	void Start ()
	{
		Left = Quaternion.AngleAxis(-Angles, Vector3.up);
		Right = Quaternion.AngleAxis(Angles, Vector3.up);

		_ballRigidBody = Ball.GetComponent<Rigidbody>();

		_ballStart = Ball.transform.position;

		_camStartRot = GolfCamera.transform.rotation;
		_camStartPos = GolfCamera.transform.position;

		// Child whose local z scale serves as the power meter.
		_clubPower = Club.transform.FindChild("power");

		_bonk = Bonk.GetComponent<ParticleSystem>();
		_winFX = WinFX.GetComponent<ParticleSystem>();
		_badFX = BadFX.GetComponent<ParticleSystem>();
		
		if(_winFX)
		{
			_winFX.GetComponent<Renderer>().sortingLayerName = "Foreground";
		}

		if(_bonk)
		{
			_bonk.GetComponent<Renderer>().sortingLayerName = "Foreground";
		}

		if(_badFX)
		{
			_badFX.GetComponent<Renderer>().sortingLayerName = "Foreground";
		}

		// Just get all the existing holes.
		var fieldParent = GameObject.Find("playingfield").transform;
		// Hole order follows child order, and Level is an index into _holes.
		int childCount = fieldParent.childCount;
		for(int i = 0; i < childCount; i++)
		{
			var hole = fieldParent.GetChild(i).gameObject;

			if(hole.name.Contains("hole"))
			{
				_holes.Add(hole);
			}
		}

		// Adds one second of warm-up before the first hole.
		Setup(0, false, 1.0f);
	}
	
	private void Setup()
	{
		Setup(Level);
	}
	
	/// <summary>
	/// Resets every per-hole state. The next hole is set up while the pause carries over, so a
	/// running transition can resume play later.
	/// </summary>
	public void Setup(int level, bool pause = false, float extraWarmupTime = 0.0f)
	{
		BannerText.gameObject.SetActive( false );
		HoleNumText.gameObject.SetActive( false );
		
		// Levels past the end clamp to the last hole. For example, with 18 holes, level 20 becomes
		// 17.
		Level = (level >= _holes.Count)? (_holes.Count-1) : level;
		
		_paused = pause;
	
		foreach(var hole in _holes)
		{
			hole.SetActive(false);
		}
		
		var holeObj = _holes[Level];
		holeObj.SetActive(true);
		
		_outro = false;
		_outroTime = 0.0f;

		_levelTime = 0.0f;
		_levelStart = false;
		
		_levelWarmUpTime = -extraWarmupTime;

		_puttActivated = false;
		_puttTime = 0.0f;
		_rollTimeOff = 0.0f;
		
		// Angle interp
		_angleFlip = Mathf.Sign(Random.Range(-1.0f, 1.0f));
		// The sweep starts at the end it is heading toward, so the first UpdateGolf frame reflects
		// it and it turns back. For example, a flip of +1 starts at Right and moves toward Left.
		_angleInterp = _angleFlip > 0.0f ? 1.0f : 0.0f;
		
		_ballRigidBody.Sleep();
		
		Ball.transform.position = _ballStart;
		
		Club.transform.rotation = Quaternion.Lerp(Left, Right, _angleInterp);
			
		Club.SetActive(true);

		GolfCamera.transform.position = _camStartPos;
		GolfCamera.transform.rotation = _camStartRot;

		Ball.SetActive(true);
		
		_timerTick = 0.0f;
		_lastVel = new Vector3();
		
		var ballTrail = Ball.GetComponent<TrailRenderer>();
		if(ballTrail != null)
		{
			ballTrail.Clear();
		}
		
		if(_winFX != null)
		{
			// Simulating at time zero with restart clears particles left over from the previous
			// hole.
			_winFX.Simulate(0.0f, true, true);
		}

		if(_bonk != null)
		{
			_bonk.Simulate(0.0f, true, true);
		}

		if(_badFX != null)
		{
			_badFX.Simulate(0.0f, true, true);
		}
	
		// Reset power indicator,
		var cp = Club.transform.localScale;
		// The club shows full length and the power bar starts empty, then eases up in UpdateGolf.
		cp.z = 1.0f;
		Club.transform.localScale = cp;

		cp = _clubPower.localScale;
		cp.z = 0.0f;
		_clubPower.localScale = cp;
		
		Lines.gameObject.SetActive(false);
		
		HoleNumText.setText("HOLE " + (Level+1));

		// Enable/Disable special level stuff
		_ballRigidBody.detectCollisions = true;
		_ballEnter = false;
		
		if(Level == 17)
		{
			// Hole index 17 keeps its "redeye" child hidden until BallEnter shows it.
			var end = _holes[Level].transform.FindChild("redeye");
			
			end.gameObject.SetActive(false);
		}
			
		if(Level == 0)
		{
			_begin.Play();
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if(Level == 17)
		{
			// The hole 17 animations run even while paused, because they come before the pause
			// check.
			var mouth = _holes[Level].transform.FindChild("mouth");

			if(mouth != null)
			{
				mouth = mouth.GetChild(0);
				if(mouth != null)
				{
					var startPos = mouth.transform.localPosition;
				
					startPos.z = Mathf.Sin(Time.timeSinceLevelLoad) * 0.0005f;
				
					mouth.transform.localPosition = startPos;
				}
			}
			
			if(BoneMill != null)
			{
				BoneMill.transform.RotateAround(BoneMill.transform.position, new Vector3(0.0f, 0.0f, 1.0f), Time.deltaTime * 20.0f);
			}
			
			if(BoneMill2 != null)
			{
				BoneMill2.transform.RotateAround(BoneMill2.transform.position, new Vector3(0.0f, 0.0f, 1.0f), Time.deltaTime * 20.0f);
			}
		}
		
		// Both banners are hidden every frame and re-enabled by whichever phase draws them, so a
		// paused game shows neither.
		BannerText.gameObject.SetActive( false );
		HoleNumText.gameObject.SetActive( false );
		
		if(_paused)
		{
			return;
		}
	
		if(_levelStart == true)
		{
			UpdateGolf();
		}
		else
		{
			_ballRigidBody.Sleep();
			
			// With an extra warm-up of 1 and a WarmUpTime of 1, the counter runs from -1 past 1,
			// which takes about two seconds.
			if(_levelWarmUpTime > WarmUpTime)
			{
				_levelStart = true;
			}
			else
			{
				_levelWarmUpTime += Time.deltaTime;
			}
			
			// A negative counter clamps the scale to 0, so the banner stays invisible during the
			// extra time, then grows to full size within 0.25 s.
			var ip = Mathf.Clamp01(_levelWarmUpTime * 4);
			
			BannerText.gameObject.SetActive( true );
			BannerText.gameObject.transform.localScale = new Vector3(ip, ip, ip);
			
			// READY shows for the first third of WarmUpTime, then GOLF. With a WarmUpTime of 1,
			// the switch happens at about 0.33 s.
			if(_levelWarmUpTime < WarmUpTime * 0.3333f)
			{
				BannerText.setText("READY!");
			}
			else
			{
				BannerText.setText("GOLF!");
			}
		}
	}
	
	private void UpdateGolf()
	{
		if(Level==0 && !_puttActivated)
		{
			// The hole-in-one count is cleared each frame before the putt on hole index 0.
			_holeInOnes = 0;
		}
		
		_levelTime += Time.deltaTime;
		
		_angleInterp += Time.deltaTime * PuttRotSpeed * _angleFlip;
		if(_angleInterp > 1.0f)
		{
			// Overshoot is reflected back. For example, 0.98 + 0.05 = 1.03 becomes 0.97 and the
			// direction turns negative.
			_angleInterp = 2.0f - _angleInterp;
			_angleFlip = -1.0f;
		}
		else if (_angleInterp < 0.0f)
		{
			_angleInterp = -_angleInterp;
			_angleFlip = 1.0f;
		}
		
		var rot = Quaternion.Lerp(Left, Right, _angleInterp);
		Club.transform.rotation = rot;
		
		var rb = _ballRigidBody;
		rb.mass = BallMass;
		rb.maxAngularVelocity = 100000.0f;

		// Drag is zero because speed decay is applied by hand in the putt branch.
		rb.drag = 0.0f;
		rb.angularDrag = 0.0f;
		
		// Stays 0 for the first half of PuttTime, then rises to 1 at PuttTime. With a PuttTime of
		// 5 at 3.75 s, (1 - 0.75) * 2 = 0.5, so the value is 0.5.
		var clubPowerProg = 1.0f - Mathf.Clamp01((1.0f-_levelTime/PuttTime)*2);
		// Maps that value to power 1 - (p² + p) / 2. At p = 0.5 this gives 0.625, and at p = 1 it
		// gives 0, so power drops faster near the end.
		clubPowerProg = 1.0f - ((clubPowerProg * clubPowerProg + clubPowerProg)*0.5f);

		var clubPower = _clubPower.localScale;
		// The meter eases toward the target at about 10 per second instead of jumping.
		clubPower.z = Mathf.Lerp(clubPower.z, clubPowerProg, Mathf.Clamp01(Time.deltaTime*10));
		_clubPower.localScale = clubPower;
		
		var outOfTime = _levelTime > PuttTime;

		var playerStartPutt = Input.GetButtonDown("MainAction") || Input.GetButtonDown("Fire1") || outOfTime;

		// only update if no force has been applied yet
		if(_puttActivated == false)
		{
			// draw the club trajectory
			var forward = Club.transform.TransformDirection(Vector3.forward);
			var startPos = Club.transform.position;

			var ray = new Ray(startPos, forward * 200);
			_linePos[0] = startPos;
			RaycastHit hit;
			Physics.Raycast(ray, out hit);
			_linePos[1] = hit.point;

			// determine the reflection of the raycast hit normal
			var refVec = Vector3.Reflect(forward, hit.normal);

			var newStartPos = hit.point;

			// shoot a ray from the reflection to see where it goes
			ray = new Ray(newStartPos, refVec * 200);
			RaycastHit hit2;
			Physics.Raycast(ray, out hit2);
			_linePos[2] = newStartPos + refVec * 2;

			Lines.SetPositions(_linePos);

			Lines.gameObject.SetActive(true);

			_timerTick += Time.deltaTime;

			// The tick alternates between two clips every half second. Subtracting 0.5 keeps the
			// remainder, so the rhythm does not drift.
			if(_timerTick >= 0.5f)
			{
				if(_timerTickFlip)
				{
					PlayFX(_tickTock1, Club.transform.position);
				}
				else
				{
					PlayFX(_tickTock2, Club.transform.position);
				}

				_timerTickFlip = !_timerTickFlip;

				_timerTick -= 0.5f;
			}

			if(playerStartPutt == true)
			{
				_puttActivated = true;
				// calculate force to be applied to the ball
				forward.y = 0.0f; forward.Normalize();
				// The club direction is flattened onto the ground. Force is MaxForce times power
				// with a floor of 0.05, so 100 * 0.625 = 62.5, while a timeout gives 5.
				forward *= MaxForce * Mathf.Max(clubPowerProg,0.05f);
				
				if(Level == 17)
				{
					// Shots on hole index 17 are 1.5 times stronger.
					forward *= 1.5f;
				}

				rb.AddForce(forward);

				// A timeout shot plays only a half-volume woosh, with no bonk or smack.
				if(!outOfTime)
				{
					PlayBonk(_ballRigidBody.transform.position);
					PlayFX(_wooshClip, rb.position, clubPowerProg*.8f+.2f);
					PlayFX(_puttSmack, rb.position, clubPowerProg*.5f+.5f);
				}
				else
				{
					PlayFX(_wooshClip, rb.position, 0.5f);
				}
				
				// Late putts lose roll time. For example, a putt at 3.75 of 5 s with a RollTime of
				// 5 gives 0.75 * 5 * 0.5 = 1.875 s.
				_rollTimeOff += _levelTime / PuttTime * RollTime * 0.5f;

				Club.SetActive(false);
				
				// disable putt and the line renderer
				Lines.gameObject.SetActive(false);
			}
		}

		if(_puttActivated == true)
		{
			_puttTime += Time.deltaTime;
			// The camera's follow rate ramps from 0 to full over CameraFollowDampenInTime. The
			// tiny addend keeps a setting of zero from dividing by zero.
			var ctime = Time.deltaTime * Mathf.Min(_puttTime / (CameraFollowDampenInTime+0.00001f), 1.0f);

			var t = Mathf.Clamp(1.0f - (_puttTime+_rollTimeOff) / RollTime, 0.0f, 1.0f);

			var speed = rb.velocity.magnitude;
			// The cap is t² * 50 + PuttMinSlowSpeed and can only lower the speed. For example, t =
			// 0.5 gives 12.6 with a minimum of 0.1.
			speed = Mathf.Min((t * t) * 50.0f + PuttMinSlowSpeed, speed);
			rb.velocity = rb.velocity.normalized * speed;

			if(Level == 16)
			{
				// Hole index 16 adds a steady push of 5 units per second squared along +z.
				rb.velocity += new Vector3(0.0f, 0.0f, 5.0f) * Time.deltaTime;
			}

			// When the roll time runs out and no outro has started yet, the hole counts as a miss.
			if( (t<0.001f) & !_outro)
			{
				_outro = true;
				
				PlayBad(rb.position);
				PlayBonk(rb.position);
				
				Ball.SetActive(false);
				PlayFX(_poof, rb.position);
				
				if(Level == 17)
				{
					PlayFX(_skulllaugh, rb.position);					
				}
				else
				{
					PlayFX(_loseAnnounce[Random.Range(0, _loseAnnounce.Count)], rb.position);					
				}
			}
			
			var camPos = GolfCamera.transform.position;
			var ballPos = Ball.transform.position;

			var cam2Ball = camPos-ballPos;
			cam2Ball.y = 0.0f;
			var camDist = cam2Ball.magnitude;
			// The camera keeps CameraFollowDist of horizontal distance from the ball and stays at
			// its own height.
			cam2Ball = cam2Ball / camDist;
			cam2Ball *= CameraFollowDist;

			var camTarget = cam2Ball + ballPos;
			camTarget.y = camPos.y;

			var camMove = camTarget - camPos;

			var mag = camMove.magnitude;
			// Limiting the move to unit length means each frame moves at most CameraFollowSpeed *
			// 0.5 * ctime.
			if(mag>1.0f)
				camMove /= mag;

			if(Level == 17)
			{
				ctime *= 0.25f;
			}

			camMove = camMove * CameraFollowSpeed * 0.5f * ctime;
			
			GolfCamera.transform.position += camMove;
			// The look target blends from straight ahead toward the ball, so the camera turns
			// gradually.
			GolfCamera.transform.LookAt(Vector3.Lerp(GolfCamera.transform.position + GolfCamera.transform.forward,  ballPos, ctime * 0.5f));
			
			// If ball has entered the hole, force the ball going towards the goal
			if(_ballEnter == true)
			{
				var holeGoal = _holes[Level].transform.FindChild("holegoal");
				var toGoal = holeGoal.position - rb.transform.position;
				var height = toGoal.y;
				
				// With y forced to -1, the ball accelerates toward the goal and downward. While it
				// is more than 1 unit above the goal, its vertical velocity is dropped.
				toGoal.y = -1.0f;
				
				rb.velocity += toGoal * 50.0f * Time.deltaTime;
				
				if(height > 1.0f)
				{
					var flatVel = rb.velocity;
					flatVel.y = 0.0f;
					rb.velocity = flatVel;
				}
				
				// The position is integrated by hand because collisions are off and the body is
				// put to sleep.
				rb.position += rb.velocity * Time.deltaTime;
				
				rb.detectCollisions = false;
				rb.Sleep();
				
				if(Level == 17)
				{
					Ball.SetActive(false);
				}
			}
			
			var lastVel = _lastVel;
			var vel = rb.velocity;
		
		    lastVel.x *= vel.x;
			lastVel.z *= vel.z;
			// A component product goes negative when that axis reverses, as in a wall bounce. For
			// example, 2 * -1 = -2 is below -1, so a bonk plays.
			if(lastVel.x < -1.0f ||lastVel.z < -1.0f )
			{
				PlayBonk(rb.position);
			}
			
			// A product of -20 gives a smack at full volume (20 * 0.05 = 1), and weaker reversals
			// play quieter.
			float velMagnitude = Mathf.Clamp01(-Mathf.Min(lastVel.x, lastVel.z) * .01f);
			if(velMagnitude > 0.001f)
			{
				PlayFX(_ballSmack, rb.position,
					Mathf.Clamp01(-Mathf.Min(lastVel.x, lastVel.z) * .05f),
					Random.Range(0.9f, 1.1f));
			}
			
			_lastVel = _ballRigidBody.velocity;
		}
		else
		{
			// Before the putt, the ball is held asleep.
			rb.Sleep();
		}
		
		if(_outro == true)
		{
			_outroTime += Time.deltaTime;
			
			var _op = _outroTime / OutroTime;
			var ctime = Mathf.Clamp01(1.0f-_op);
			
			// The ball slows linearly to a stop over OutroTime.
			rb.velocity = rb.velocity * ctime;

			BannerText.gameObject.SetActive( true );

			var _ip = Mathf.Clamp01(_outroTime * 4);
			BannerText.gameObject.transform.localScale = new Vector3(_ip, _ip, _ip);
			
			if(_ballEnter == true)
			{
				BannerText.setText("SCORE!");
			}
			else
			{
				BannerText.setText("MISS!");
			}
				
			if(_outroTime > OutroTime)
			{
				++Level;

				for(int i=0; i<Transitions.Length; ++i)
				{
					// Level already points at the next hole here, so AfterGolfHole is compared
					// with the number of holes finished. OnScore matches when the count rose on
					// this hole, and OnMiss matches when it did not.
					if( (Transitions[i].AfterGolfHole == Level &&
						 _holeInOnes >= Transitions[i].AboveOrEqualScore)
						|| (Transitions[i].OnScore == true && _holeInOnes > LastPoints)
						|| (Transitions[i].OnMiss == true && _holeInOnes == LastPoints))
					{
						SteamManager.SetAchievementProgress("ACHIEVEMENT_GOLF_SCORE", "STAT_GOLF_SCORE", _holeInOnes, 18);

						if(Transitions[i].SwipeInScene != string.Empty)
						{
							_paused = true;
							SingletonPrefab<TransitionManager>.Instance.SwipeIn(Transitions[i].SwipeInScene, true, Transitions[i].FlowChartBlock);
						}
						else if(Transitions[i].FlowChartBlock != string.Empty)
						{
							_paused = true;
							FlowChart.ExecuteBlock(Transitions[i].FlowChartBlock);
						}
						break;
					}
				}

				LastPoints = _holeInOnes;

				// Last Level?
				if(Level < _holes.Count) 
				{
					Setup(Level, _paused);
				}
			}
		}
		else
		{
			HoleNumText.gameObject.SetActive( true );
			
			// The hole number grows to full size over the first 0.25 s of play.
			var _ip = Mathf.Clamp01(_levelTime * 4);
			HoleNumText.gameObject.transform.localScale = new Vector3(_ip, _ip, _ip);
		}
	}

	/// <summary>
	/// Null sources are skipped. Each call moves the source and restarts it, which cuts off any
	/// sound it was still playing.
	/// </summary>
	private void PlayFX(AudioSource sfx, Vector3 pos, float volume = 1.0f, float pitch = 1.0f)
	{
		if(sfx == null)
		{
			return;
		}

		sfx.transform.position = pos;
		sfx.volume = volume;
		sfx.pitch = pitch;
		sfx.Play();
	}
	
	/// <summary>
	/// Moves the burst to pos and restarts it from the beginning.
	/// </summary>
	private void PlayBonk(Vector3 pos, float emission = 100.0f)
	{
		
		if(_bonk != null)
		{
			_bonk.transform.position = pos;
			_bonk.Simulate(0.0f, true, true);
			_bonk.Play();
		}
	}
	
	private void PlayBad(Vector3 pos, float emission = 100.0f)
	{
		
		if(_badFX != null)
		{
			_badFX.transform.position = pos;
			_badFX.Simulate(0.0f, true, true);
			_badFX.Play();
		}
	}
	
	private void PlayWin(Vector3 pos)
	{
		
		if(_winFX != null)
		{
			_winFX.transform.position = pos;
			_winFX.Simulate(0.0f, true, true);
			_winFX.Play();
		}
	}

	private void EndGolf()
	{
		SingletonPrefab<TransitionManager>.Instance.SwipeIn("ShittyLevelSelect", true);
	}
	
	/// <summary>
	/// Before any outro, this scores the hole and starts the outro. If an outro is already running,
	/// the ball is instead pushed horizontally away from the goal, scaled by its speed.
	/// </summary>
	public void BallEnter()
	{
		if(_outro)
		{
			var holeGoal = _holes[Level].transform.FindChild("holegoal");
			var toGoal = holeGoal.position - _ballRigidBody.transform.position;
			toGoal.y = 0.0f;
			
			_ballRigidBody.velocity += -toGoal * _ballRigidBody.velocity.magnitude;
		}
		else
		{
			var holeGoal = _holes[Level].transform.FindChild("holegoal");
			PlayWin(holeGoal.position);
			
			_holeInOnes+=1;

			_ballEnter = true;
			_outro = true;
			
			if(Level == 17)
			{
				// On hole index 17, the hidden "redeye" child is revealed and a laugh replaces the
				// win announcer.
				var yay = _holes[Level].transform.FindChild("redeye");
				
				yay.gameObject.SetActive(true);
				PlayFX(_skulllaugh, Ball.transform.position);
			}
			else
			{
				PlayFX(_winAnnounce[Random.Range(0, _winAnnounce.Count)], _ballRigidBody.position);
			}

			PlayFX(_sparkleMagic, _ballRigidBody.position);
		}
	}
	
	/// <summary>
	/// Starts a miss outro without setting _ballEnter. Because _outro is now set, the roll-timeout
	/// miss cannot fire a second time.
	/// </summary>
	public void BallPit()
	{
		_outro = true;
		
		PlayFX(_pit, Ball.transform.position);
		Ball.SetActive(false);
	}
}
