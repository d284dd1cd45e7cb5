/*
 * Drives the character-creation screen. It stores the typed first and last names, swaps part
 * options, spreads a skin colour to every skin part, and opens or closes each section's picker,
 * while Tab switches keyboard focus between the two name fields. Pressing save starts a coroutine
 * that waits through a screen transition, packs the parts, clothes and names into a Dadsona and a
 * new GameState aimed at the "NewHouse" scene, saves it through MainGameController and then loads
 * that scene. BuildDadsona is where empty names get their defaults, so it has to run before the
 * names are copied into the GameState.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using System.Xml.Serialization;
using Fungus;

public class BuildADadController : MonoBehaviour
{
        #region Variables


        public Animator canvasAnimator;
        /// <summary>
        /// The live layers of the figure; MatchSkinTone scans them and Dadsona captures them in
        /// this array order.
        /// </summary>
        public Part[] parts;
        public Clothes clothes;
        public RenderTexture DadFace;
        /// <summary>
        /// Stays null until the name field calls ChangeName; BuildDadsona replaces null or empty
        /// with "Dad".
        /// </summary>
        string dadName;
        string dadLastName;
        /// <summary>
        /// Start requires an active object named "ScreenShotFrame" in the scene, because
        /// GameObject.Find only returns active objects; it is hidden straight away.
        /// </summary>
        GameObject screenshotFrame;

        public DadsonaPortrait portrait; // Assigned in editor.
        public InputField firstNameInput;
        public InputField lastNameInput;

        /// <summary>
        /// Its parity picks the field Tab moves to: 0 sends focus to the last name, 1 sends it back
        /// to the first name, 2 to the last name again, and so on.
        /// </summary>
        public int tabCount;

        #endregion


        #region Methods

        // Use this for initialization

        void Start()
        {
            // Fungus game state needs to be turned off for this prefab to behave correctly
            FungusManager.Instance.CameraManager.enabled = false;

            screenshotFrame = GameObject.Find("ScreenShotFrame");
            screenshotFrame.SetActive(false);
        }

        public void TabToInput(InputField inputField)
		{

        }

        // Update is called once per frame.
        // I wanted to fucking ditch uGUI but the TextMesh stuff for inputfields wouldn't line the position of the 
        // cursor up with the highlighter correctly for some reason. 

        public void Update()
        {
            if (Input.GetKeyDown(KeyCode.Tab))
            {
                {
                    

                        if (tabCount % 2 == 0)
                    {
                        EventSystem.current.SetSelectedGameObject(lastNameInput.gameObject, null);
                        // Selecting only highlights the field; the synthetic left click also
                        // activates it, so typing goes straight into it.
                        lastNameInput.OnPointerClick(new PointerEventData(EventSystem.current));

                    }
                    else
                    {
                        EventSystem.current.SetSelectedGameObject(firstNameInput.gameObject, null);
                        firstNameInput.OnPointerClick(new PointerEventData(EventSystem.current));
                    }
                    tabCount += 1;

                }
            }
        }

        /// <summary>
        /// Copies the given part's main colour onto every other part whose type is flagged as skin;
        /// the source part is skipped because it already has that colour.
        /// </summary>
        public void MatchSkinTone(Part part)
        {
                foreach (Part p in parts)
                {
                    if (p != part)
                    if (p.partType.isSkin)
                    {
                        p.SetMainColor(part.mainColor);
                    }
                }
            }
		

        /// <summary>
        /// Opening activates the picker before its animator is told to open, while closing leaves
        /// the object active and only clears "Open", so the close animation can still play.
        /// </summary>
        public void ChangeSection(PartSectionTab tab)
        {
            if (tab.toggle.isOn)
            {
                tab.partPicker.gameObject.SetActive(true);
            }
            tab.partPicker.GetComponent<Animator>().SetBool("Open", tab.toggle.isOn);
        }

		public void ChangeName(string newName)
		{
            dadName = newName;
        }

        public void ChangeLastName(string newName)
        {
            dadLastName = newName;
        }

        public void ChangeItem(int myIndex, Part[] myArray)
        {
            // Wraps the index, e.g. 7 with 3 items gives 1. The array must not be empty, and C#
            // remainder keeps the sign, so the index is expected to be non-negative.
            int index = myIndex % myArray.Length;
            foreach (Part p in myArray)
            {
                p.gameObject.SetActive(false);
            }
            Part target = myArray[index];
            target.gameObject.SetActive(true);
        }


        //######  B.A.D SAVING AND DESERIALIZING METHODS HERE #####//

        public Dadsona BuildDadsona()
        {

            Debug.Log("Built Dadsona");
            // Defaults are written back into the fields, so the GameState built after this call
            // sees "Dad" and "McDad" too.
            if (dadName == null | dadName == string.Empty)
            {
                dadName = "Dad";
            }
            if (dadLastName == null | dadLastName == string.Empty)
            {
                dadLastName = "McDad";
            }
            return new Dadsona(parts, clothes, dadName, dadLastName);
        }


        /// <summary>
        /// Timeline: 0.4 s, then the end of the frame, swipe toward the intro, 1.5 s, build and
        /// save, another 1.5 s, then load "NewHouse".
        /// </summary>
        IEnumerator CreateThumbnail()
		{
            yield return new WaitForSeconds(0.4f);
            yield return new WaitForEndOfFrame();

			SingletonPrefab<TransitionManager>.Instance.SwipeIn("IntroPart2", false, "START");
            yield return new WaitForSeconds(1.5f);
            byte[] thumbnailBytes = null;

            Dadsona myDad = BuildDadsona();
            GameState savedGame = new GameState(dadName, dadLastName, myDad, thumbnailBytes);


			// The new save starts at date 2 of the "Intro" entry, in the "NewHouse" scene.
			savedGame.currentDadDate = new DateInfo();
            savedGame.currentDadDate.DadName = "Intro";
            savedGame.currentDadDate.dateNumber = 2;
            savedGame.currentDadDate.sceneName = "NewHouse";
            MainGameController mgc = SingletonDad<MainGameController>.Instance;
            mgc.currentGameState = savedGame;
            mgc.Save();

            yield return new WaitForSeconds(1.5f);
            SingletonPrefab<TransitionManager>.Instance.LoadScene("NewHouse", "START");
        }

		public void NameThatDad()
		{
            canvasAnimator.SetTrigger("NameDad");
		}
        public void BackToEditor()
        {
            canvasAnimator.SetTrigger("ToEditor");
        }

        public void SaveMeDaddy(Button b)
		{
            // Disabling the button stops a second press from starting another coroutine and saving
            // twice.
            b.enabled = false;
            SteamManager.IncrementStat("STAT_DADS");
            SingletonPrefab<TransitionManager>.Instance.SwipeIn(string.Empty, false, string.Empty);
            StartCoroutine(CreateThumbnail());
        }



        #endregion


    }
