/*
 * A command that hands a scene name, block name and command index to the TransitionManager
 * singleton to load a scene.
 */
using UnityEngine;

namespace Fungus
{
    [CommandInfo("Transition",
                 "Transition Load Scene",
                 "Load New Scene")]
    [AddComponentMenu("")]
    public class TransitionLoadScene : Command
    {
        [Tooltip("The Dad Stat to add points to.")]
        [SerializeField] public string sceneToLoad = string.Empty;
        
        [SerializeField] public string blockName = string.Empty;
        [SerializeField] public int commandIndex = 0;


        public delegate void DadStat(string stat);
        public static event DadStat DadStatEvent;

        public override void OnEnter()
        {
            // OnEnter never calls Continue, so this command does not advance its own block.
            // Execution is expected to go on from blockName and commandIndex in the loaded scene.
            SingletonPrefab<TransitionManager>.Instance.LoadScene(sceneToLoad, blockName, commandIndex, true);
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
