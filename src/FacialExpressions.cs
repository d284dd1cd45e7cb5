/*
 * Overlays a Fungus character's portrait with face layers: an expression image, a blink image and,
 * when both mouth sprites are assigned, a mouth image. Awake loads the character's sprites from
 * Resources into a dictionary keyed by sprite name. The character's first portrait-changed event
 * creates the layers and starts the blink loop, and each such event re-fits them. Expression
 * events swap the face sprite and stop or restart blinking and mouth motion for listed
 * expressions, while say events run a mouth loop sized by word count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Fungus;
using System;
using UnityEngine.UI;

public class FacialExpressions : MonoBehaviour
{
	public Stage stage;

	/// <summary>
	/// Finds the first Stage in the scene only when none is assigned, and caches it in the
	/// serialized field.
	/// </summary>
	private Stage StageInstance
	{
		get
		{
			if (stage == null)
			{
				stage = GameObject.FindObjectOfType<Stage>();
			}
			return stage;
		}
	}

	public Sprite sourceImage;
	public Sprite fullBlinkSprite;
	public Sprite halfBlinkSprite;
	public Sprite blank;
	/// <summary>
	/// Awake sets this before OnEnable subscribes, so whether say events are heard depends on both
	/// mouth sprites being assigned.
	/// </summary>
	private bool useMouths = false;
	public Sprite mouth1;
	public Sprite mouth2;
	/// <summary>
	/// Updated only when a matching sprite is shown; the say listener checks it against
	/// RestrictedMouths.
	/// </summary>
	public string currentExpression;

	// Expression
	private GameObject expressionObj;
	private Image expressionImage;
	private string defaultExpression = "neutral";

	// Blinking
	private GameObject blinkObj;
	private Image blinkImage;
	private Coroutine blinkCoroutine;
	private bool isBlinking = false;

	// Mouth
	private GameObject mouthObj;
	private Image mouthImage;
	private Coroutine mouthCoroutine;
	private bool isMouthing = false;

	// Custom
	private Character character;
	private Dictionary<string, Sprite> expressionDictionary = new Dictionary<string, Sprite>();
	/// <summary>
	/// Expression names are matched exactly with Array.IndexOf; a null or empty array turns that
	/// check off.
	/// </summary>
	public string[] RestrictedBlinks;
	public string[] RestrictedMouths;

	// Prevent creating the expression objects more than once
	private bool created = false;

	// MonoBehaviour functions

	void Start()
	{
		if (mouth1 != null && mouth2 != null)
		{
			useMouths = true;
		}

		character = GetComponent<Character>();
		stage = StageInstance;
	}

	protected virtual void Awake()
	{
		if (mouth1 != null && mouth2 != null)
		{
			useMouths = true;
		}

		character = GetComponent<Character>();
		LoadResources(character.name);
	}

	void OnEnable()
	{
		SubscribeToEvents();
	}

	void OnDisable()
	{
		// Handlers are removed on both disable and destroy so the static events stop calling this
		// component.
		UnsubscribeFromEvents();
	}

	void OnDestroy()
	{
		UnsubscribeFromEvents();
	}

	void Update(){}

	// Expression functions

	private void LoadResources(string _characterName)
	{
		// A character named "You" gets no sprites, so its dictionary stays empty.
		if (_characterName != string.Empty && _characterName != "You")
		{
			expressionDictionary = new Dictionary<string, Sprite>();
			// Sprites come from the Resources path built from Image, FacialExpressions and the
			// character name.
			string spritePath = Utils.CombinePath(new string[]{"Image", "FacialExpressions", _characterName});
			Sprite[] t_spriteObjects;
			t_spriteObjects = Resources.LoadAll<Sprite>(spritePath);

			foreach (Sprite _spriteObject in t_spriteObjects)
			{
				// Dictionary.Add throws on a duplicate key, so two sprites sharing a name in that
				// folder stop the load.
				expressionDictionary.Add(_spriteObject.name, _spriteObject);
			}
		}
	}

	public virtual void CreateExpressionObject()
	{
		expressionObj = new GameObject(character.name + "_Face", 
			typeof(RectTransform), 
			typeof(CanvasRenderer), 
			typeof(Image));

		expressionImage = expressionObj.GetComponent<Image>();
		if (expressionDictionary.ContainsKey(defaultExpression))
		{
			expressionImage.sprite = expressionDictionary[defaultExpression];
		}

		expressionImage.preserveAspect = true;
		expressionImage.color = Color.white;

		CreateBlinkObject();
		if (useMouths){
			CreateMouthObject();
		}

		// Started last because BootstrapBlink does nothing until the blink object and image exist.
		BootstrapBlink();
	}

	private void CreateBlinkObject()
	{
		blinkObj = new GameObject(character.name + "_blink", 
			typeof(RectTransform), 
			typeof(CanvasRenderer), 
			typeof(Image));

		blinkImage = blinkObj.GetComponent<Image>();
		blinkImage.sprite = blank;

		blinkImage.preserveAspect = true;
		blinkImage.color = Color.white;
	}

	private void CreateMouthObject()
	{
		mouthObj = new GameObject(character.name + "_mouth", 
			typeof(RectTransform), 
			typeof(CanvasRenderer), 
			typeof(Image));

		mouthImage = mouthObj.GetComponent<Image>();
		mouthImage.sprite = blank;

		mouthImage.preserveAspect = true;
		mouthImage.color = Color.white;
	}

	protected virtual void UpdateObjects()
	{
		if (expressionObj != null) 
		{
			// The face follows the portrait image, while blink and mouth are parented under the
			// face so they move with it.
			UpdateRects(expressionObj, character.State.portraitImage.rectTransform);
			UpdateRects(blinkObj, expressionObj.transform);

			if (useMouths){
				UpdateRects(mouthObj, expressionObj.transform);
			}
		}
	}

	protected void UpdateRects(GameObject obj, Transform t)
	{
		if (obj != null)
		{
			// The object goes to the portrait canvas first so the portrait's rect layout is
			// applied in that space, then it is reparented under t keeping its world position.
			obj.transform.SetParent(StageInstance.PortraitCanvas.transform, true);
			RectTransform objRect = obj.GetComponent<RectTransform>();
			PortraitController.SetRectTransform(objRect, character.State.portraitImage.rectTransform);
			obj.transform.SetParent(t, true);
		}
	}

	// Blink animation
	private IEnumerator BlinkAnimation()
	{
		// One blink lasts 0.11 s, then a random 0.5 to 3 s pause; the loop restarts itself and
		// stores the new coroutine so a later StopCoroutine halts the live link.
		isBlinking = true;
		blinkImage.sprite = fullBlinkSprite;
		yield return new WaitForSeconds(0.06f);
		blinkImage.sprite = halfBlinkSprite;
		yield return new WaitForSeconds(0.05f);
		blinkImage.sprite = blank;

		float delay = UnityEngine.Random.Range(0.5f, 3f);
		yield return new WaitForSeconds(delay);

		blinkCoroutine = StartCoroutine(BlinkAnimation());
	}

	// Mouth animation
	private IEnumerator MouthAnimation(int callsLeft){
		// Each call plays a fixed 0.9 s sequence ending on blank, then chains with one fewer call,
		// so n gives n cycles and 0 does nothing.
		if (callsLeft > 0)
		{
			mouthImage.sprite = mouth1;
			yield return new WaitForSeconds(0.1f);
			mouthImage.sprite = mouth2;
			yield return new WaitForSeconds(0.1f);
			mouthImage.sprite = blank;
			yield return new WaitForSeconds(0.1f);

			mouthImage.sprite = mouth1;
			yield return new WaitForSeconds(0.1f);
			mouthImage.sprite = blank;
			yield return new WaitForSeconds(0.1f);
			mouthImage.sprite = mouth2;
			yield return new WaitForSeconds(0.1f);
			mouthImage.sprite = mouth1;
			yield return new WaitForSeconds(0.1f);
			mouthImage.sprite = blank;
			yield return new WaitForSeconds(0.2f);

			callsLeft--;
			mouthCoroutine = StartCoroutine(MouthAnimation(callsLeft));
		}
	}

	// Listeners
	private void SubscribeToEvents()
	{
		Portrait.PortraitChangedEvent += PortraitChangedListener;
		ExpressionChange.OnChangedEvent += FacialExpressionChangedListener;

		if (useMouths){Say.SayDialogEvent += SayDialogListener;}
	}

	private void UnsubscribeFromEvents()
	{
		Portrait.PortraitChangedEvent -= PortraitChangedListener;
		ExpressionChange.OnChangedEvent -= FacialExpressionChangedListener;

		if (useMouths){Say.SayDialogEvent -= SayDialogListener;}
	}

	private void PortraitChangedListener(PortraitOptions o)
	{
		if (o != null && o.character != null)
		{
			if (character == null)
			{
				character = GetComponent<Character>();
			}

			// If this character's portrait changed
			if (o.character.name == character.name)
			{
				// Face layers are built on this character's first portrait change and re-fitted on
				// every one after.
				if (!created)
				{
					CreateExpressionObject();
					created = true;
				}
				UpdateObjects();
			}
		}
	}

	private void FacialExpressionChangedListener(string _character, string _expression)
	{
		if (_character == character.name)
		{
			// An unknown expression, or one arriving before the layers exist, leaves the sprite
			// and currentExpression unchanged, but the blink and mouth checks below still run.
			Sprite expSprite;

			// Change expression
			if (expressionDictionary.TryGetValue(_expression, out expSprite))
			{
				if (expressionImage != null)
				{
					expressionImage.sprite = expSprite;
					currentExpression = _expression;
				}
			}

			// Restrict blinks on these expressions
			if (RestrictedBlinks != null && RestrictedBlinks.Length > 0)
			{
				int val = Array.IndexOf(RestrictedBlinks, _expression);
				// A listed expression stops blinking; moving to an unlisted one restarts the loop
				// only if it was stopped.
				if (val > -1)
				{
					if (blinkCoroutine != null)
					{
						StopCoroutine(blinkCoroutine);
					}
					isBlinking = false;
				}
				else if (!isBlinking)
				{
					BootstrapBlink();
				}
			}

			if (RestrictedMouths != null && RestrictedMouths.Length > 0)
			{
				int val = Array.IndexOf(RestrictedMouths, _expression);
				if (val > -1)
				{
					if (mouthCoroutine != null)
					{
						StopCoroutine(mouthCoroutine);
						isMouthing = false;
					}
				}
			}
		}
	}

	private void BootstrapBlink()
	{
		if (blinkObj != null && blinkImage)
		{
			blinkCoroutine = StartCoroutine(BlinkAnimation());
		}
	}

	private void SayDialogListener(Character _character, string _text)
	{
		if (_character != null && _character.name == character.name)
		{
			// One mouth cycle per four words by integer division: 11 words give 2 cycles (about
			// 1.8 s), fewer than 4 give none. Double spaces add empty entries to the count.
			string[] words = _text.Split(' ');
			int wordCount = words.Length;
			int mouthMoves = wordCount / 4;
			Debug.Log("WORD AMOUNT: " + words.Length);
			Debug.Log("MOUTH MOVES: " + mouthMoves);

			Debug.Log("current expression : " + currentExpression);

			// A new line replaces the chain still running from the last one.
			if (mouthCoroutine != null)
			{
				StopCoroutine(mouthCoroutine);
			}

			if (RestrictedMouths != null && RestrictedMouths.Length > 0)
			{
				int val = Array.IndexOf(RestrictedMouths, currentExpression);
				Debug.Log("MOUTH TEST : " + val);
				if (val > -1)
				{
					if (mouthCoroutine != null)
					{
						StopCoroutine(mouthCoroutine);
					}
					isMouthing = false;
				} else {
					mouthCoroutine = StartCoroutine(MouthAnimation(mouthMoves));
				}

			}
			else
			{
				mouthCoroutine = StartCoroutine(MouthAnimation(mouthMoves));
			}
		}
		else {
			// A line from another character, or with no character, stops this mouth and returns it
			// to blank.
			if (mouthCoroutine != null)
			{
				StopCoroutine(mouthCoroutine);
			}

			if (mouthImage != null && blank != null)
			{
				mouthImage.sprite = blank;
			}
		}
	}
}
