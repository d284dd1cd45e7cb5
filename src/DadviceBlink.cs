/*
 * Alternates a UI Text between its starting text and a randomly chosen, numbered tip, switching
 * every blinkRate seconds of real time. With dadviceOnly set, it never shows the starting text and
 * draws a fresh tip at each switch. Awake caches the Text, its starting text and its font size,
 * and OnEnable restarts the timer, so the elapsed-time check in Update measures from the latest
 * switch or enable. Tips are shown at three quarters of the starting font size, and the starting
 * size is restored together with the starting text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DadviceBlink : MonoBehaviour {
	/// <summary>
	/// This is filled from the same GameObject in Awake. If that object has no Text, GetComponent
	/// returns null and Awake fails on the next line.
	/// </summary>
	private Text textObj;

	/// <summary>
	/// This is read in Awake, OnEnable and Update, so changing it at runtime takes effect at the
	/// next switch.
	/// </summary>
	public bool dadviceOnly;

	//frequency of blink
	public float blinkRate = 1;
	/// <summary>
	/// This is measured with realtimeSinceStartup, which keeps advancing when Time.timeScale is 0,
	/// so switching continues while the game is paused.
	/// </summary>
	private float timeOfLastBlink;

	//stores static (not dad) text to return to after blinking
	private string originalText;

	/// <summary>
	/// The number shown with a tip is its index plus one. Inserting, removing or reordering entries
	/// changes the numbers of the tips that follow.
	/// </summary>
	private string[] dadVice = {"Don't forget to floss every day", "It's never too early to invest in a personal IRA", "Start building credit as early as possible",
		"Stand up for yourself - don't let anyone disrespect you", "Everyone needs to know how to use power tools", 
		"Don't trust anyone who likes their meat well done", "LaserDisc is clearly the superior digital video format", 
		"Drink a full glass of water in the morning to help wake up", "Don’t use metal utensils on nonstick frying pans", "If you’re parking uphill, be sure to turn your tires toward the street",
		"It’s rude to ask people about their mysterious hand tattoos", "Moving Pictures is hands down the best Rush album", 
		"Buy quality, not quantity", "Shave with the grain", "You always have time for a beer with your buds", "Always use a coat of wax after a wash",
		"Nothing can beat reading in print", "Always carry a pocket knife", "Use your hips when throwing",
		"Keep your word", "Eat a lot of broccoli", "Drinking too much water can cause water intoxication", "Take care of your health while you’re still young",
		"Always help a friend in need", "Drink plenty of water", "Exercise regularly and you’ll stay healthy!",
		"Don’t eat too close to your bedtime", "Always check the card reader at ATMs before you swipe", "Medicine is not always the best medicine",
		"Always bring a war chest", "You’re young, you have your health, now is the time to take risks", "You can’t beat the whammy bar", "The solo from Kid Charlemagne is the greatest guitar solo ever recorded",
		"Peter Weller actually has a PHD in history", "It’s called masking tape for a reason", "Trust no one", "If you press the ignition too long you’ll just flood the engine",
		"The extended cut is the only cut worth watching", "They really stepped up the production value in Episode V", "Managing debt is just part of being an adult",
		"Run through the finish line", "What you do, when you don’t have to, will determine where you’ll be when you can’t help it", "When lifting weights, use proper form and a full range of motion",
		"Gas is cheaper in the suburbs", "Do what you love and the money will come", "Do it once, do it right", "Don’t skip the corners",
		"Eat plenty of carbs the night before a big game", "If the police are driving behind you, don’t give them probable cause to pull you over", 
		"Try to drive in a way where you never have to use your brakes", "You can save bookmarks directly to your desktop", "A bird in the hand is better than a bird in the eye",
		"Pet every dog", "Have you ever read Rich Dad Poor Dad?", "Liquor before beef, you’re in the clear",
		"Go ask your mother", "If life gives you lemons, parsley, onion, and eggs… make a really nice omelet", "Practice makes permanent",
		"First is the worst, second is the best, third is the one with the hairiest chest", "Never give up, never remember", "That quirky lab assistant from NCIS just reminds me of you",
		"Whistle while you work", "Please remember to call us once in  while", "Get whatever job you want, just make sure it includes health insurance",
		"Grow your own vegetables. It’s cheaper, I think", "It’s okay if you don’t come in first, just make sure you have health insurance", "Try to exercise regularly",
		"Sleep is important! Make sure you’re getting enough", "It’s okay to cry if you’re feeling sad", "Make sure to sweep under your tent so you don’t sleep on rocks",
		"Good tire pressure is essential to optimal mileage", "The only acceptable time and place for decaf coffee is never and in the trash",
		"When changing a tire, make sure to tighten the bolts in a starfish pattern", "Anyone who tells you that a drink isn’t manly has never known heartache",
		"Call someone if you’re thinking about them. They probably want to hear from you", "If you don’t have anything nice to say, don’t say anything at all", "Don’t smoke",
		"Try not to make assumptions about people", "Don’t trust gas station egg sandwiches", "Please don’t pirate games", "It's better to be early than late",
		"Eat a balance meal everyday that includes vegetables, fruit and proteins", "Minimize eating fried foods, candy, and sweets", "Treat people better than they treat you",
		"Be generous and kind to everyone", "Always try your best at everything", "Spend less money than you make", "Pay your bills early", "Look at situations positively",
		"Always try to make others around you happy", "Smile as often as you can, it will make others around you feel more comfortable",
		"You’re never too busy or important to be kind to others"};

	/// <summary>
	/// This holds the index of the tip most recently drawn, which is also the one on screen while a
	/// tip is shown.
	/// </summary>
	private int dadViceIndex;

	//Fonts
	int fontSize;
	/// <summary>
	/// This is computed once in Awake. A later change to the Text's size by other code is not
	/// reflected in either cached size.
	/// </summary>
	int dadViceFontSize;

	private void Awake()
	{
		//Get text object
		this.textObj = this.GetComponent<Text>();
		//Save original text for later
		this.originalText = this.textObj.text;
		// Starts the first interval at wake time, so the first switch happens one blinkRate after
		// Awake.
		this.timeOfLastBlink = Time.realtimeSinceStartup;

		//Set up font sizes
		this.fontSize = this.textObj.fontSize;
		// The cast truncates, so a size of 30 gives 22.5 and becomes 22, while 32 gives exactly
		// 24.
		this.dadViceFontSize = (int)(this.fontSize*.75f);

		//Get a random dad advice
		//Get random index
		this.dadViceIndex = UnityEngine.Random.Range(0, this.dadVice.Length);

		// On an object that is active at load, OnEnable runs right after Awake and draws again.
		// The tip actually seen first is therefore the second draw.
		if (dadviceOnly) SwitchToDadvice();
	}

	private void OnEnable()
	{
		// This shows a tip as soon as the object is re-enabled, instead of leaving the text it had
		// when it was disabled.
		if (dadviceOnly) SwitchToDadvice();

		// Resetting here means time spent disabled does not count, so a full blinkRate passes
		// before the next switch.
		this.timeOfLastBlink = Time.realtimeSinceStartup;
	}

	// Update is called once per frame
	void Update () 
	{
		// Checks if it is time to blink
		if (Time.realtimeSinceStartup - this.timeOfLastBlink >= this.blinkRate)
		{
			// The current phase is inferred by comparing the shown text with the saved starting
			// text; there is no flag. If other code changes the text, the else branch puts the
			// starting text back at the next switch.
			if (this.textObj.text == this.originalText)
			{
				//Switch to dad text
				SwitchToDadvice();
			}
			else if (this.dadviceOnly)
			{
				//Switch to dad text
				SwitchToDadvice();
			}
			else
			{
				//Switch to default text
				this.textObj.text = this.originalText;
				// The starting size has to be restored together with the starting text, because
				// SwitchToDadvice shrank it.
				this.textObj.fontSize = this.fontSize;
			}

			//Update the time of the last blink
			this.timeOfLastBlink = Time.realtimeSinceStartup;
		}
	}

	/// <summary>
	/// Each call redraws the index, then writes both the text and the smaller size.
	/// </summary>
	private void SwitchToDadvice()
	{
		// The integer overload of Range excludes its upper bound, so the index runs from 0 to
		// Length minus 1. Nothing excludes the previous index, so the same tip can appear twice in
		// a row.
		this.dadViceIndex = UnityEngine.Random.Range(0, this.dadVice.Length);

		// For example, index 4 produces "Dad Tip #5: " followed by the fifth entry in the array.
		this.textObj.text = "Dad Tip #" + (this.dadViceIndex+1) + ": " + this.dadVice[this.dadViceIndex];
		this.textObj.fontSize = this.dadViceFontSize;
	}
}
