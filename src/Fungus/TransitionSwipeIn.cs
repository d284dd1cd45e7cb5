/*
 * A command that starts the TransitionManager's swipe-in, optionally loading a scene afterwards.
 * It continues its block after a fixed 1.5-second wait.
 */
using UnityEngine;

namespace Fungus
{
    [CommandInfo("Transition",
                 "Swipe In Transition",
                 "Begin Swipe In Transition")]
    [AddComponentMenu("")]
    public class TransitionSwipeIn : Command
    {
        [Tooltip("The Dad Stat to add points to.")]
        [SerializeField] public string sceneToLoad = string.Empty;
        [SerializeField] public bool loadAfter = false;
        [SerializeField] public string blockName = "START";
        [SerializeField] public int commandIndex = 0;
        [SerializeField] public bool setGameState = true;

        public override void OnEnter()
        {
            // The strings "none", "null" and "empty" become an empty block name, giving an
            // inspector way to ask for no block. This rewrites the serialized field, so later runs
            // also see the empty name.
            if (blockName == "none" | blockName == "null" | blockName == "empty")
            {
                blockName = string.Empty;
            }

            SingletonPrefab<TransitionManager>.Instance.SwipeIn(sceneToLoad, loadAfter, blockName, commandIndex, setGameState);
            // The delay runs as a coroutine on this component. If the component is disabled or
            // destroyed before 1.5 seconds pass, Continue is not reached.
            StartCoroutine(SwipeInDelay());
        }

		private System.Collections.IEnumerator SwipeInDelay()
		{
			yield return new WaitForSeconds(1.5f);
			Continue();
		}

        public override string GetSummary()
        {    
            if (sceneToLoad != string.Empty)
            {
                return sceneToLoad;
            }

            return sceneToLoad;
        }

        public override Color GetButtonColor()
        {
            return new Color32(220, 120, 220, 255);
        }
    }
}
